/*
 * UI tests of the main window's starting state, of the About, Help and Donate menu items, and of
 * the network settings dialog saving to the config and reading it back. SetUp gives every test a
 * new main form. Each delegate assigned to Ui.OnDialog before a menu click reads or fills that
 * dialog's controls, then closes it or clicks btnSetProxy.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NUnit.Framework;

namespace App.Core.Tests
{
	[TestFixture]
	public class AppTests
	{
		private MainForm main;

		[SetUp]
		public void SetUp()
		{
			Home.Clean();
			Ui.Start();
			this.main = Home.OpenMain();
		}

		[TearDown]
		public void TearDown()
		{
			Ui.Stop();
		}

		[Test]
		public void StartsOnTheFavouriteCodePageLoggedOut()
		{
			TabControl pages = Ui.Get<TabControl>(this.main, "tabCMain");
			Assert.AreEqual(1, pages.TabPages.Count);
			Assert.AreSame(Ui.Field(this.main, "tabPFavorCode"), pages.TabPages[0]);
			// At start the left tree shows its second tab, index 1.
			Assert.AreEqual(1, Ui.Get<TabControl>(this.main, "tabLeftTree").SelectedIndex);
			Assert.AreEqual("未登录", Ui.Get<StatusBarPanel>(this.main, "sbpUserInfo").Text);
		}

		[Test]
		public void AboutDialogShowsTheVersion()
		{
			string text = null;
			Ui.OnDialog = delegate(Form form)
			{
				text = Ui.Get<RichTextBox>(form, "richTextBox1").Text;
				form.Close();
			};
			Ui.Click(this.main, "mnuAboutCodePlus");
			// The About box text ends with the version taken from the main form's ProductVersion.
			StringAssert.EndsWith("当前版本：" + this.main.ProductVersion, text);
		}

		[Test]
		public void HelpWithoutAHelpFileSaysSo()
		{
			Ui.Click(this.main, "mnuHelp");
			// With no help file, the Help item only shows a message.
			StringAssert.StartsWith("目前没有可用的帮助", Ui.LastMessage);
		}

		[Test]
		public void DonateDialogShowsTheMachineSerial()
		{
			string serial = null;
			Ui.OnDialog = delegate(Form form)
			{
				serial = Ui.Get<TextBox>(form, "txtSN").Text;
				form.Close();
			};
			Ui.Click(this.main, "mnuDonate");
			// The serial is 32 upper-case hex digits and equals GetProcessorHash, the value the
			// login dialog sends.
			Assert.IsTrue(Regex.IsMatch(serial, "^[0-9A-F]{32}$"), serial);
			Assert.AreEqual(serial, DonationForm.GetProcessorHash());
		}

		[Test]
		public void SettingsAreSavedAndReadBack()
		{
			Ui.OnDialog = delegate(Form form)
			{
				Ui.Get<TextBox>(form, "txtIP").Text = "127.0.0.1:8080";
				Ui.Get<RadioButton>(form, "rdoProxyUseCustom").Checked = true;
				Ui.Get<CheckBox>(form, "chkEnableProxy").Checked = true;
				Ui.Get<TextBox>(form, "txtProxyIP").Text = "127.0.0.1";
				Ui.Get<TextBox>(form, "txtProxyPort").Text = "3128";
				Ui.Get<RadioButton>(form, "rdoDBCustom").Checked = true;
				Ui.Get<TextBox>(form, "txtDBIP").Text = "127.0.0.1,1433";
				Ui.Get<TextBox>(form, "txtDBUser").Text = "sa";
				Ui.Get<TextBox>(form, "txtDBPWD").Text = "密码Secret";
				Ui.Click(form, "btnSetProxy");
			};
			Ui.Click(this.main, "mnuNetSetting");
			// The first save after SetUp reports that it created a new config file.
			Assert.AreEqual("create a new config_file", Ui.LastMessage);
			Assert.AreEqual("127.0.0.1:8080", AppConfig.GetConfigValue("InternetServicesUri"));
			// Choosing the custom proxy radio button is stored as SameAsInternetSettings false.
			Assert.AreEqual("false", AppConfig.GetConfigValue("SameAsInternetSettings"));
			Assert.AreEqual("true", AppConfig.GetConfigValue("EnableCustomProxy"));
			Assert.AreEqual("3128", AppConfig.GetConfigValue("ProxyPort"));
			Assert.AreEqual("false", AppConfig.GetConfigValue("LinkLocalSQLServer"));
			// The database password must not appear as plain text in the config file.
			StringAssert.DoesNotContain("Secret", File.ReadAllText(Home.Config));

			string[] read = null;
			Action<Form> readBack = delegate(Form form)
			{
				read = new string[] { Ui.Get<TextBox>(form, "txtIP").Text, Ui.Get<TextBox>(form, "txtProxyPort").Text, Ui.Get<RadioButton>(form, "rdoProxyUseCustom").Checked.ToString(), Ui.Get<TextBox>(form, "txtDBUser").Text, Ui.Get<TextBox>(form, "txtDBPWD").Text };
				form.Close();
			};
			Ui.OnDialog = readBack;
			Ui.Click(this.main, "mnuNetSetting");
			// Reopening the dialog shows the saved values, with the database password back in
			// plain text.
			Assert.AreEqual(new string[] { "127.0.0.1:8080", "3128", "True", "sa", "密码Secret" }, read);

			// a port that is not a number loses none of the settings read after it
			Ui.OnDialog = delegate(Form form)
			{
				Ui.Get<TextBox>(form, "txtProxyPort").Text = "abc";
				Ui.Click(form, "btnSetProxy");
			};
			Ui.Click(this.main, "mnuNetSetting");
			Ui.OnDialog = readBack;
			Ui.Click(this.main, "mnuNetSetting");
			// The bad port itself comes back empty rather than as abc.
			Assert.AreEqual(new string[] { "127.0.0.1:8080", string.Empty, "True", "sa", "密码Secret" }, read);
		}
	}
}
