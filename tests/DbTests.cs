/*
 * Integration tests of the database pages against a SQL Server from StandIn.SqlServer. The server
 * is started once for the fixture, so tables, views and procedures that one test creates stay
 * there for the tests after it. SetUp runs Home.Clean, writes the custom server settings, opens
 * the main form and shows the database tree. The helpers select nodes by their text and read the
 * column grid. The tests cover the tree and its refresh, column details for tables, views and
 * procedures, procedure and class generation, the column limit, and the settings dialog's
 * connection test.
 */
using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using NUnit.Framework;

namespace App.Core.Tests
{
	[TestFixture]
	public class DbTests
	{
		private StandIn sql;
		private MainForm main;
		private TreeView tree;

		[TestFixtureSetUp]
		public void StartStandIn()
		{
			this.sql = StandIn.SqlServer("sa", "Secret1");
		}

		[TestFixtureTearDown]
		public void StopStandIn()
		{
			this.sql.Dispose();
		}

		/// <summary>
		/// The settings 网络配置 writes for a custom SQL Server; SqlHelper keeps them for the whole run.
		/// </summary>
		[SetUp]
		public void SetUp()
		{
			Home.Clean();
			string address = "127.0.0.1," + this.sql.Port;
			// The user and password are DES-encrypted with the first eight characters of the
			// password hash of the server address, so the key changes with the address text.
			string key = AppConfig.HashPassword(address).Substring(0, 8);
			Home.Set("LinkLocalSQLServer", "false");
			Home.Set("RemoteSQLServerUri", address);
			Home.Set("RemoteSQLServerUser", AppConfig.EncryptDes("sa", key));
			Home.Set("RemoteSQLServerPWD", AppConfig.EncryptDes("Secret1", key));
			Ui.Start();
			this.main = Home.OpenMain();
			// The tree sits on tab 0 of tabLeftTree, which is not the tab selected at start.
			Ui.Get<TabControl>(this.main, "tabLeftTree").SelectedIndex = 0;
			Ui.Pump();
			this.tree = Ui.Get<TreeView>(this.main, "tvDbTree");
		}

		[TearDown]
		public void TearDown()
		{
			Ui.Stop();
		}

		private TreeNode Select(string database, string folder, string name)
		{
			// Takes the last database node, then the last folder, with the given text. A missing
			// database leaves node null and the next loop throws; a missing folder leaves the
			// database selected; a missing name fails the test. With a null name the folder is
			// selected and returned.
			TreeNode node = null;
			foreach (TreeNode item in this.tree.Nodes)
			{
				if (item.Text == database)
				{
					node = item;
				}
			}
			foreach (TreeNode item in node.Nodes)
			{
				if (item.Text == folder)
				{
					node = item;
				}
			}
			this.tree.SelectedNode = node;
			if (name != null)
			{
				foreach (TreeNode item in node.Nodes)
				{
					if (item.Text == name)
					{
						this.tree.SelectedNode = item;
						return item;
					}
				}
				Assert.Fail(name + " is not listed");
			}
			return node;
		}

		private static string Names(TreeNode node)
		{
			string[] names = new string[node.Nodes.Count];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = node.Nodes[i].Text;
			}
			return string.Join(",", names);
		}

		/// <summary>
		/// The program's open connections to the stand-in.
		/// </summary>
		private int Connections()
		{
			int count = 0;
			foreach (TcpConnectionInformation connection in IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections())
			{
				// Counts established connections from any local process to the server's port, not
				// only those of the main form.
				if (connection.RemoteEndPoint.Port == this.sql.Port && connection.State == TcpState.Established)
				{
					count++;
				}
			}
			return count;
		}

		private ColumnInfo Column(string name)
		{
			// Returns null for a name that is not in the grid, so a caller reading a member of the
			// result throws.
			foreach (ColumnInfo column in (ArrayList)Ui.Get<DataGrid>(this.main, "dgColumnsInfo").DataSource)
			{
				if (column.Name == name)
				{
					return column;
				}
			}
			return null;
		}

		[Test]
		public void TreeListsDatabasesAndTheirObjectsAndRefreshes()
		{
			// The server lists exactly these three databases, in this order.
			Assert.AreEqual("master,School,Shop", string.Join(",", new string[] { this.tree.Nodes[0].Text, this.tree.Nodes[1].Text, this.tree.Nodes[2].Text }));
			Assert.AreEqual("Customer,Orders", Names(this.Select("Shop", "表", null)));
			Assert.AreEqual("CustomerOrders", Names(this.Select("Shop", "视图", null)));
			StringAssert.StartsWith("Customer_SelectByCity", Names(this.Select("Shop", "存储过程", null)));

			// The table is created outside the program, so the tree keeps its old list until
			// mnuMainRefresh reads the server again.
			Assert.IsTrue(new SchemaReader().TryExecute("CREATE TABLE Supplier (SupplierNo int NOT NULL)", "Shop"));
			this.Select("Shop", "表", null);
			Assert.AreEqual("Customer,Orders", Names(this.tree.SelectedNode));
			Ui.Click(this.main, "mnuMainRefresh");
			Assert.AreEqual("Customer,Orders,Supplier", Names(this.tree.SelectedNode));

			int open = this.Connections();
			for (int i = 0; i < 3; i++)
			{
				Ui.Click(this.main, "mnuMainRefresh");
			}
			// Three refreshes may add at most one connection, so a refresh must not leave a new
			// connection open each time.
			Assert.LessOrEqual(this.Connections(), open + 1);
		}

		[Test]
		public void TableColumnsShowTypesSizesDefaultsAndDescriptions()
		{
			this.Select("Shop", "表", "Customer");
			Assert.AreEqual(7, ((ArrayList)Ui.Get<DataGrid>(this.main, "dgColumnsInfo").DataSource).Count);
			ColumnInfo name = this.Column("Name");
			Assert.AreEqual(new object[] { "nvarchar", 100, false, "客户名称" }, new object[] { name.Type, name.Length, name.IsNullAble, name.CHName });
			ColumnInfo credit = this.Column("Credit");
			// Decimal columns report precision and scale in Xprec and Xscale, and the default
			// comes as SQL Server's stored text, here (0).
			Assert.AreEqual(new object[] { "decimal", 10, 2, "(0)" }, new object[] { credit.Type, credit.Xprec, credit.Xscale, credit.DefaultValue });
			ColumnInfo email = this.Column("Email");
			// A column without a description gives an empty CHName, not null.
			Assert.AreEqual(new object[] { "varchar", 100, true, string.Empty }, new object[] { email.Type, email.Length, email.IsNullAble, email.CHName });
			Assert.AreEqual("Customer", Ui.Get<TextBox>(this.main, "txtCurrentTable").Text);
		}

		[Test]
		public void ViewShowsItsSourceAndTheTableDescriptions()
		{
			this.Select("Shop", "视图", "CustomerOrders");
			StringAssert.Contains("CREATE VIEW dbo.CustomerOrders AS", Ui.Get<RichTextBox>(this.main, "rtxtViewSource").Text);
			// View columns take the description of the table column they come from; OrderId has
			// none, so its CHName is empty.
			Assert.AreEqual("客户名称", this.Column("CustomerName").CHName);
			Assert.AreEqual("订单金额", this.Column("Amount").CHName);
			Assert.AreEqual("money", this.Column("Amount").Type);
			Assert.AreEqual(string.Empty, this.Column("OrderId").CHName);

			// written in lower case, a column whose name ends another's
			Assert.IsTrue(new SchemaReader().TryExecute("create view dbo.CustomerCities as select dbo.Customer.City as CityName, dbo.Customer.Name from dbo.Customer", "Shop"));
			this.Select("Shop", "视图", null);
			Ui.Click(this.main, "mnuMainRefresh");
			this.Select("Shop", "视图", "CustomerCities");
			// Name gets the description of Customer.Name, while CityName, which ends with Name but
			// comes from City, stays empty.
			Assert.AreEqual("客户名称", this.Column("Name").CHName);
			Assert.AreEqual(string.Empty, this.Column("CityName").CHName);
		}

		[Test]
		public void ProcedureShowsItsSource()
		{
			this.Select("Shop", "存储过程", "Customer_SelectByCity");
			StringAssert.Contains("SELECT CustomerId, Name FROM Customer WHERE City = @City", Ui.Get<RichTextBox>(this.main, "rtxtViewSource").Text);
			// Procedure parameters appear in the column grid with their type and length.
			Assert.AreEqual(new object[] { "nvarchar", 60 }, new object[] { this.Column("@City").Type, this.Column("@City").Length });
		}

		[Test]
		public void GeneratedProcedureIsSavedOnceAndListed()
		{
			this.Select("Shop", "表", "Orders");
			// The procedure names below are built from the checked key column, OrderId.
			Ui.Get<CheckedListBox>(this.main, "chklKeyCol").SetItemChecked(0, true);
			foreach (string box in new string[] { "chkGenCreate", "chkGenModify", "chkGenDelete", "chkGenSelect", "chkGenSelectXml", "chkGenExist" })
			{
				Ui.Get<CheckBox>(this.main, box).Checked = true;
			}
			Ui.Click(this.main, "btnGenBaseProc");
			string all = Ui.Get<RichTextBox>(this.main, "rtxtGenedProc").Text;
			// Each name ends in a newline, so it must end the CREATE PROCEDURE line rather than
			// begin a longer name.
			foreach (string name in new string[] { "Orders_Create\n", "Orders_Update\n", "Orders_DeleteByOrderId\n", "Orders_SelectInfoByOrderId\n", "Orders_SelectXMLInfoByOrderId\n", "Orders_CheckExistOfOrderId\n" })
			{
				StringAssert.Contains("CREATE PROCEDURE dbo." + name, all);
			}
			int open = this.Connections();
			Ui.Click(this.main, "btnSaveToDB");
			// The full script fails and, as the list checked at the end shows, creates none of its
			// procedures; the message does not tell a syntax error from an existing object.
			Assert.AreEqual("语法错误，或数据库中已经存在相同对象，执行失败！", Ui.LastMessage);

			// Only the text before the first go line is kept, the Orders_Create procedure, which
			// saves once and fails the second time because it then exists.
			Ui.Get<RichTextBox>(this.main, "rtxtGenedProc").Text = all.Substring(0, all.IndexOf("\ngo\n"));
			Ui.Click(this.main, "btnSaveToDB");
			Assert.AreEqual("执行成功！\n", Ui.LastMessage);
			Ui.Click(this.main, "btnSaveToDB");
			Assert.AreEqual("语法错误，或数据库中已经存在相同对象，执行失败！", Ui.LastMessage);
			Assert.LessOrEqual(this.Connections(), open + 1);
			// A SqlHelper still runs a second statement after CloseConnection; both tables go to
			// School, so the Shop procedure list below is unchanged.
			SqlHelper helper = new SqlHelper();
			helper.DatabaseName = "School";
			helper.ExecuteQuery("CREATE TABLE Note (NoteId int NOT NULL)");
			helper.CloseConnection();
			helper.ExecuteQuery("CREATE TABLE Memo (MemoId int NOT NULL)");
			helper.Dispose();
			Assert.AreEqual("Customer_SelectByCity,Orders_Create", Names(this.Select("Shop", "存储过程", null)));
			this.Select("Shop", "存储过程", "Orders_Create");
			StringAssert.Contains("insert into Orders (CustomerId,Amount,Paid,Remark) values(@CustomerId,@Amount,@Paid,@Remark)", Ui.Get<RichTextBox>(this.main, "rtxtViewSource").Text);
		}

		[Test]
		public void ClassesAreGeneratedForBothVersions()
		{
			this.Select("Shop", "表", "Customer");
			Ui.Get<CheckedListBox>(this.main, "chklColList").SetItemChecked(0, true);
			foreach (Control box in Ui.Get<GroupBox>(this.main, "gbGenBase").Controls)
			{
				((CheckBox)box).Checked = true;
			}
			Ui.Get<TextBox>(this.main, "txtGenClassName").Text = "Customer";
			Ui.Get<RadioButton>(this.main, "rdoVer1").Checked = true;
			Ui.Click(this.main, "btnGenClass");
			string version1 = Ui.Get<RichTextBox>(this.main, "rtxtGenClass").Text;
			StringAssert.StartsWith("/// <summary>", version1);
			StringAssert.Contains("public class Customer", version1);
			StringAssert.Contains("public bool Create(", version1);
			StringAssert.Contains("public bool Update()", version1);

			Ui.Get<RadioButton>(this.main, "rdoVer2").Checked = true;
			Ui.Get<TextBox>(this.main, "txtModelClassName").Text = string.Empty;
			Ui.Click(this.main, "btnGenClass");
			// For version 2, an empty Model class name puts an error text in the output box
			// instead of code.
			StringAssert.Contains("必须设定其对应Model类的类名", Ui.Get<RichTextBox>(this.main, "rtxtGenClass").Text);
			Ui.Get<TextBox>(this.main, "txtModelClassName").Text = "Shop.Model.Customer";
			foreach (Control box in Ui.Get<GroupBox>(this.main, "gbGenPresentation").Controls)
			{
				((CheckBox)box).Checked = true;
			}
			Ui.Click(this.main, "btnGenClass");
			string version2 = Ui.Get<RichTextBox>(this.main, "rtxtGenClass").Text;
			StringAssert.Contains("Shop.Model.Customer", version2);
			StringAssert.Contains("public object DataSource", version2);
			StringAssert.Contains("this.txtName.Text = customer.Name;", version2);
			Assert.AreNotEqual(version1, version2);

			// Badge checks two type mappings: timestamp becomes System.Byte[] and nchar becomes
			// SqlDbType.NChar.
			Assert.IsTrue(new SchemaReader().TryExecute("CREATE TABLE Badge (BadgeId int NOT NULL, Title nchar(10) NOT NULL, Stamp timestamp NOT NULL)", "School"));
			this.Select("School", "表", null);
			Ui.Click(this.main, "mnuMainRefresh");
			this.Select("School", "表", "Badge");
			for (int i = 0; i < 3; i++)
			{
				Ui.Get<CheckedListBox>(this.main, "chklColList").SetItemChecked(i, true);
			}
			Ui.Get<TextBox>(this.main, "txtGenClassName").Text = "Badge";
			Ui.Get<TextBox>(this.main, "txtModelClassName").Text = "School.Model.Badge";
			Ui.Click(this.main, "btnGenClass");
			string badge = Ui.Get<RichTextBox>(this.main, "rtxtGenClass").Text;
			StringAssert.Contains("public System.Byte[] Stamp", badge);
			StringAssert.Contains("Database.MakeInParam(\"@Title\",System.Data.SqlDbType.NChar,", badge);
		}

		[Test]
		public void TableOfMoreThanAHundredColumnsHitsTheTrialLimit()
		{
			// Id plus C1 to C100 makes 101 columns, one more than a hundred.
			StringBuilder columns = new StringBuilder("Id int NOT NULL");
			for (int i = 1; i <= 100; i++)
			{
				columns.Append(", C" + i + " int NULL");
			}
			Assert.IsTrue(new SchemaReader().TryExecute("CREATE TABLE Wide (" + columns + ")", "School"));
			// Over the limit, GetColumns gives null, the grid gets no data, and the source box
			// shows the machine serial instead.
			Assert.IsNull(new SchemaReader().GetColumns("School", "Wide"));
			this.Select("School", "表", "Wide");
			Assert.IsNull(Ui.Get<DataGrid>(this.main, "dgColumnsInfo").DataSource);
			StringAssert.Contains("您的使用序列号是：" + DonationForm.GetProcessorHash(), Ui.Get<RichTextBox>(this.main, "rtxtViewSource").Text);
		}

		[Test]
		public void SettingsTestTheDatabaseConnection()
		{
			// The settings form is opened directly, with mainForm set, rather than through the
			// menu.
			SettingsForm form = new SettingsForm();
			form.mainForm = this.main;
			form.Show();
			Ui.Get<RadioButton>(form, "rdoDBCustom").Checked = true;
			Ui.Get<TextBox>(form, "txtDBIP").Text = "127.0.0.1," + this.sql.Port;
			Ui.Get<TextBox>(form, "txtDBUser").Text = "sa";
			Ui.Get<TextBox>(form, "txtDBPWD").Text = "wrong";
			Ui.Click(form, "btnTestDbConnect");
			StringAssert.StartsWith("不能正常连接数据库", Ui.LastMessage);
			StringAssert.Contains("Login failed for user 'sa'.", Ui.LastMessage);
			// A failed test leaves btnSetProxy disabled and a successful one enables it; the
			// failure message carries the server's own login error.
			Assert.IsFalse(Ui.Get<Button>(form, "btnSetProxy").Enabled);
			Ui.Get<TextBox>(form, "txtDBPWD").Text = "Secret1";
			Ui.Click(form, "btnTestDbConnect");
			Assert.AreEqual("连接成功！", Ui.LastMessage);
			Assert.IsTrue(Ui.Get<Button>(form, "btnSetProxy").Enabled);
		}
	}
}
