using System;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using NUnit.Framework;

namespace App.Core.Tests
{
	[TestFixture]
	public class NetTests
	{
		private StandIn net;
		private MainForm main;

		[TestFixtureSetUp]
		public void StartStandIn()
		{
			// The server reports a version above the program's own, so the update check finds a
			// newer one.
			this.net = StandIn.CodePlusNet("9.9.9.9");
		}

		[TestFixtureTearDown]
		public void StopStandIn()
		{
			this.net.Dispose();
		}

		[SetUp]
		public void SetUp()
		{
			Home.Clean();
			// Clean has just removed the config, so this key is written into a fresh default
			// config each time.
			Home.Set("InternetServicesUri", "127.0.0.1:" + this.net.Port);
			Ui.Start();
			this.main = Home.OpenMain();
		}

		[TearDown]
		public void TearDown()
		{
			Ui.Stop();
		}

		private string Register(string password)
		{
			// A unique name per call, because every test registers users on the one shared server.
			string name = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
			UserRegistrationForm form = this.RegistrationForm(name);
			Ui.Click(form, "btnCheckUser");
			// WaitFor pumps until the check button is enabled again, which is the sign the name
			// check has finished.
			Assert.IsTrue(Ui.WaitFor(delegate { return Ui.Get<Button>(form, "btnCheckUser").Enabled; }));
			Assert.AreEqual("检查通过，请继续注册！", Ui.Get<StatusBarPanel>(this.main, "sbpStatus").Text);
			Ui.Get<TextBox>(form, "txtPassWord").Text = password;
			Ui.Get<TextBox>(form, "txtRePwd").Text = password;
			Ui.Click(form, "btnRegUser");
			// A successful registration hides the form. WaitFor gives up after 20 seconds, and the
			// assertion then fails.
			Assert.IsTrue(Ui.WaitFor(delegate { return !form.Visible; }));
			return name;
		}

		private UserRegistrationForm RegistrationForm(string name)
		{
			UserRegistrationForm form = new UserRegistrationForm();
			// The form reports its status text and login state to this main form.
			form.mainForm = this.main;
			form.Show();
			Ui.Get<TextBox>(form, "txtUserName").Text = name;
			Ui.Get<TextBox>(form, "txtTrueName").Text = "张三";
			Ui.Get<TextBox>(form, "txtQQ").Text = "12345";
			return form;
		}

		private LoginForm LogIn(string name, string password)
		{
			LoginForm form = new LoginForm();
			form.mainForm = this.main;
			// The login form is never shown: clicking its button runs the handler directly, and
			// results are read from Ui messages and the main form.
			Ui.Get<TextBox>(form, "txtUserName").Text = name;
			Ui.Get<TextBox>(form, "txtPassWord").Text = password;
			Ui.Click(form, "btnLogin");
			return form;
		}

		[Test]
		public void UpdateCheckFindsTheNewerVersion()
		{
			// The handler is private and called directly; Ui captures the text of its message box.
			Ui.Call(this.main, "CheckNewVersion");
			StringAssert.StartsWith("发现新的CodePlus版本：9.9.9.9", Ui.LastMessage);
			Home.Set("InternetServicesUri", "127.0.0.1:1");
			Ui.Call(this.main, "CheckNewVersion");
			Assert.AreEqual("网络连接不正常，不能检查更新，请检查网络配置。", Ui.LastMessage);
		}

		[Test]
		public void AboutDialogCheckOnTheLatestVersion()
		{
			// A second server reports exactly the program's own version, which gives the
			// up-to-date case.
			using (StandIn same = StandIn.CodePlusNet(this.main.ProductVersion))
			{
				Home.Set("InternetServicesUri", "127.0.0.1:" + same.Port);
				UpdateForm form = new UpdateForm();
				form.mainForm = this.main;
				Ui.Call(form, "CheckForUpdatesFunction");
				Assert.AreEqual("您现在使用的版本即是最新版本!", Ui.LastMessage);
				Home.Set("InternetServicesUri", "127.0.0.1:1");
				Ui.Call(form, "CheckForUpdatesFunction");
				Assert.AreEqual("网络连接不正常，不能检查更新，请检查网络配置。", Ui.LastMessage);
			}
		}

		[Test]
		public void CustomProxyIsUsedAndTestedFromTheSettings()
		{
			using (StandIn proxy = StandIn.TinyProxy())
			{
				// .NET sends no loopback address through a proxy: reach the stand-in by this machine's name.
				Home.Set("InternetServicesUri", System.Net.Dns.GetHostName() + ":" + this.net.Port);
				// Stops following the system internet settings and points the custom proxy at
				// tinyproxy. The first call then succeeds through the proxy, and the call with
				// port 1 fails with WebException.
				Home.Set("SameAsInternetSettings", "false");
				Home.Set("EnableCustomProxy", "true");
				Home.Set("Proxy", "127.0.0.1");
				Home.Set("ProxyPort", proxy.Port.ToString());
				Assert.AreEqual("9.9.9.9", new App.UpdateService.CodePlusService().GetLastVersion());
				Home.Set("ProxyPort", "1");
				Assert.Throws<WebException>(delegate { new App.UpdateService.CodePlusService().GetLastVersion(); });

				SettingsForm form = new SettingsForm();
				form.mainForm = this.main;
				Ui.Get<TextBox>(form, "txtProxyIP").Text = "127.0.0.1";
				// A non-numeric port is refused with a message.
				Ui.Get<TextBox>(form, "txtProxyPort").Text = "abc";
				Ui.Click(form, "btnTest");
				Assert.AreEqual("端口必须是数字", Ui.LastMessage);
				Ui.Get<TextBox>(form, "txtProxyPort").Text = proxy.Port.ToString();
				// TestProxy is called directly, first with the proxy's real port and then with
				// port 1.
				Ui.Call(form, "TestProxy");
				Assert.AreEqual("该代理能成功连接CodePlus.Net服务！", Ui.LastMessage);
				Ui.Get<TextBox>(form, "txtProxyPort").Text = "1";
				Ui.Call(form, "TestProxy");
				StringAssert.StartsWith("该代理不能连接CodePlus.Net服务！", Ui.LastMessage);
			}
		}

		[Test]
		public void CatalogWithAWrongCheckIsRefused()
		{
			// The service refuses these arguments, and the refusal surfaces as
			// SoapHeaderException.
			Assert.Throws<SoapHeaderException>(delegate { new App.UpdateService.CodePlusService().GetCodeCatalog("Public", "00000000000000000000000000000000", "123456"); });
		}

		[Test]
		public void RegistrationLogsTheNewUserInAndRefusesTheSameName()
		{
			string name = this.Register("secret");
			StringAssert.StartsWith("成功创建用户！", Ui.LastMessage);
			// A successful registration also logs the new user in and keeps the password on the
			// main form.
			Assert.IsTrue(this.main.IsLoggedIn);
			Assert.AreEqual("当前用户：" + name, Ui.Get<StatusBarPanel>(this.main, "sbpUserInfo").Text);
			Assert.AreEqual("secret", this.main.loginPassword);

			UserRegistrationForm again = this.RegistrationForm(name);
			// The server refuses a second registration with the same name; the button is enabled
			// again once its answer arrives.
			Ui.Click(again, "btnRegUser");
			Assert.IsTrue(Ui.WaitFor(delegate { return Ui.Get<Button>(again, "btnRegUser").Enabled; }));
			Assert.AreEqual("已经存在该用户名，请选择其他试试！", Ui.LastMessage);
		}

		[Test]
		public void NameCheckWithoutTheNetworkCanBeRetried()
		{
			Home.Set("InternetServicesUri", "127.0.0.1:1");
			UserRegistrationForm form = this.RegistrationForm("someone");
			// Answer = 1 clicks the second button of the first error box, which retries the check.
			// The retry's box gets the first button, so two identical messages end the test.
			Ui.Answer = 1;
			Ui.Click(form, "btnCheckUser");
			Assert.IsTrue(Ui.WaitFor(delegate { return Ui.Messages.Count == 2 && Ui.Get<Button>(form, "btnCheckUser").Enabled; }));
			Assert.AreEqual("网络连接不正常，不能验证用户名，请检查网络配置。", Ui.Messages[0]);
			Assert.AreEqual(Ui.Messages[0], Ui.Messages[1]);
		}

		[Test]
		public void LogInAndLogOut()
		{
			string name = this.Register("secret");
			// Logging out clears the login state and the status text; logging in again restores
			// both.
			Ui.Click(this.main, "mnuLogout");
			Assert.AreEqual("未登录", Ui.Get<StatusBarPanel>(this.main, "sbpUserInfo").Text);
			Assert.IsFalse(this.main.IsLoggedIn);

			this.LogIn(name, "secret");
			Assert.IsTrue(this.main.IsLoggedIn);
			Assert.AreEqual("当前用户：" + name, Ui.Get<StatusBarPanel>(this.main, "sbpUserInfo").Text);
			Assert.AreEqual("secret", this.main.loginPassword);
		}

		[Test]
		public void LogInRefusesAWrongPasswordAndAnEmptyName()
		{
			string name = this.Register("secret");
			Ui.Click(this.main, "mnuLogout");
			this.LogIn(name, "wrong");
			Assert.AreEqual("用户名或密码错误，登录失败！", Ui.LastMessage);
			Assert.IsFalse(this.main.IsLoggedIn);
			// An empty name is refused with a message of its own.
			this.LogIn(string.Empty, "secret");
			Assert.AreEqual("请输入合法的用户名", Ui.LastMessage);
			Assert.IsFalse(this.main.IsLoggedIn);
		}

		[Test]
		public void SharingDownloadsTheCatalogAndUploadsTheCode()
		{
			string name = this.Register("secret");
			// The title and code are typed into the main form, and the share form takes them from
			// there.
			Ui.Get<TextBox>(this.main, "txtTitle").Text = "二分查找";
			Ui.Get<RichTextBox>(this.main, "rtxtFavorCodeShow").Text = "int Find(int[] a, int x) { }";
			// The share form is modal. The handler picks the first child of the first catalog,
			// fills the other fields, clicks share and waits for the result message, then closes
			// the form so the menu click returns.
			Ui.OnDialog = delegate(Form form)
			{
				TreeView catalogs = Ui.Get<TreeView>(form, "tvSCatalogList");
				Assert.AreEqual("C#", catalogs.Nodes[0].Text);
				catalogs.SelectedNode = catalogs.Nodes[0].Nodes[0];
				Ui.Get<TextBox>(form, "txtLang").Text = "C#";
				Ui.Get<TextBox>(form, "txtCondition").Text = "VS2003";
				Ui.Get<TextBox>(form, "txtOS").Text = "Windows";
				int before = Ui.Messages.Count;
				Ui.Click(form, "btnShare");
				Ui.WaitFor(delegate { return Ui.Messages.Count > before; });
				form.Close();
			};
			Ui.Click(this.main, "mnuNetShare");
			// Sharing also downloads the server's catalog into the local catalog file. The server
			// writes the shared entry to shared.xml in its folder, where the catalog code, title
			// and user name are checked.
			Assert.AreEqual("共享成功！感谢您的支持。", Ui.LastMessage);
			Assert.IsTrue(File.Exists(Home.Catalog));
			string shared = File.ReadAllText(Path.Combine(this.net.Folder, "shared.xml"));
			StringAssert.Contains("CatalogCode=\"001001\"", shared);
			StringAssert.Contains("Title=\"二分查找\"", shared);
			StringAssert.Contains("UserName=\"" + name + "\"", shared);
		}

		[Test]
		public void SharingWithoutTheCatalogOrTheNetworkClosesTheForm()
		{
			// With the server unreachable the share form closes itself after an error message, so
			// no OnDialog is set and no catalog file is written.
			Home.Set("InternetServicesUri", "127.0.0.1:1");
			Ui.Click(this.main, "mnuNetShare");
			StringAssert.StartsWith("网络出错问题！", Ui.LastMessage);
			Assert.IsFalse(File.Exists(Home.Catalog));
		}

		[Test]
		public void SharingWithoutATitleListsTheProblems()
		{
			// A local catalog copied from the server's file lets the share form open. Sharing with
			// no catalog selected and no title then gives one message listing both problems,
			// numbered and separated by a newline.
			Directory.CreateDirectory(Home.Data);
			File.Copy(Path.Combine(StandIn.Root, "stubs", "CodePlusNet", "CodeCatalog.xml"), Home.Catalog);
			Ui.OnDialog = delegate(Form form)
			{
				Ui.Click(form, "btnShare");
				form.Close();
			};
			Ui.Click(this.main, "mnuNetShare");
			StringAssert.Contains("1、请选择某个共享目录。\n2、共享要求有一个标题。", Ui.LastMessage);
		}
	}
}
