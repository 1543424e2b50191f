/*
 * Exercises the main form's favourites tree end to end. Each test starts from an empty program
 * folder, opens MainForm, drives its menu items and buttons through Ui, and then checks the tree,
 * the controls and the XML files written under Home.Data. SetUp must run Home.Clean before
 * Ui.Start and OpenMain, so the form loads with no catalog. The helpers share the fixture's main
 * and tree fields. SavedCatalog reads the catalog file from disk, so assertions see what was saved
 * rather than what the tree shows.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using EVeip.Windows.Forms;
using NUnit.Framework;

namespace App.Core.Tests
{
	[TestFixture]
	public class FavouriteTests
	{
		private MainForm main;
		private XmlTreeView tree;

		[SetUp]
		public void SetUp()
		{
			Home.Clean();
			Ui.Start();
			this.main = Home.OpenMain();
			// The tree is a private control of the form, reached by field name. Every helper below
			// acts on this instance, so a test that opens a second MainForm must read that form's
			// tree separately.
			this.tree = Ui.Get<XmlTreeView>(this.main, "xmlTree");
		}

		[TearDown]
		public void TearDown()
		{
			Ui.Stop();
		}

		/// <summary>
		/// The user ends a label edit with this text (null: left unchanged).
		/// </summary>
		private void Rename(string label)
		{
			// The rename item is clicked first, as the user would. The AfterLabelEdit handler is
			// then called directly with the selected node, since no edit box is typed into.
			Ui.Click(this.main, "mnuNetReName");
			Ui.Call(this.tree, "OnAfterLabelEdit", new NodeLabelEditEventArgs(this.tree.SelectedNode, label));
		}

		private TreeNode AddCatalogWithCode()
		{
			// Adds a root, a catalog under it and a code item under that catalog. The catalog is
			// captured before the last click because adding the code item moves the selection to
			// the new item.
			Ui.Click(this.main, "mnuNetAddRoot");
			Ui.Click(this.main, "mnuNetAdd");
			TreeNode catalog = this.tree.SelectedNode;
			Ui.Click(this.main, "mnuNetAddCode");
			return catalog;
		}

		private string ArticleFile(TreeNode node)
		{
			// Each item's article is its own file, named by the Id in the node's CatalogInfo tag.
			return Path.Combine(Home.Data, ((CatalogInfo)node.Tag).Id + ".xml");
		}

		private XmlNodeList SavedCatalog(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			// Returns every child of the document element in file order. Tests index it by
			// position: row 0 is the root, row 1 the catalog and row 2 the first code item.
			return doc.SelectNodes("/*/*");
		}

		[Test]
		public void MissingCatalogGivesAnEmptyTreeAndNoFile()
		{
			// Opening the form with no catalog file shows an empty tree and writes no catalog.
			Assert.AreEqual(0, this.tree.Nodes.Count);
			Assert.IsFalse(File.Exists(Home.Catalog));
		}

		[Test]
		public void AddedNodesAreSavedWithCodesAndComeBackAfterRestart()
		{
			TreeNode catalog = this.AddCatalogWithCode();
			TreeNode code = this.tree.SelectedNode;
			// With a code item selected this click adds nothing. Only four rows are expected, and
			// after reloading the catalog has two children.
			Ui.Click(this.main, "mnuNetAddCode");
			this.tree.SelectedNode = catalog;
			Ui.Click(this.main, "mnuNetAddCode");

			XmlNodeList saved = this.SavedCatalog(Home.Catalog);
			// Codes grow by three digits per level and count up among siblings. The root is 001,
			// its catalog 001001, and that catalog's two code items are 001001001 and 001001002.
			Assert.AreEqual(new string[] { "001", "001001", "001001001", "001001002" }, new string[] { saved[0]["Code"].InnerText, saved[1]["Code"].InnerText, saved[2]["Code"].InnerText, saved[3]["Code"].InnerText });
			Assert.AreEqual(2, code.SelectedImageIndex);
			Assert.AreEqual(1, catalog.SelectedImageIndex);

			// A second MainForm rebuilds the tree from the saved file, not from the first form's
			// nodes.
			MainForm again = Home.OpenMain();
			XmlTreeView reloaded = Ui.Get<XmlTreeView>(again, "xmlTree");
			Assert.AreEqual("新建目录", reloaded.Nodes[0].Nodes[0].Text);
			Assert.AreEqual(2, reloaded.Nodes[0].Nodes[0].Nodes.Count);
			Assert.IsFalse(((CatalogInfo)reloaded.Nodes[0].Nodes[0].Nodes[0].Tag).IsCatalog);
		}

		[Test]
		public void CodeItemsGoOnlyUnderACatalog()
		{
			// With nothing selected, adding a code item does nothing. Later, adding a catalog
			// while a code item is selected adds nothing either, which leaves one catalog with one
			// item.
			Ui.Click(this.main, "mnuNetAddCode");
			Assert.AreEqual(0, this.tree.Nodes.Count);
			this.AddCatalogWithCode();
			Ui.Click(this.main, "mnuNetAdd");
			Assert.AreEqual(1, this.tree.Nodes[0].Nodes.Count);
			Assert.AreEqual(1, this.tree.Nodes[0].Nodes[0].Nodes.Count);
		}

		[Test]
		public void RenamingACodeItemSavesItsTitle()
		{
			this.AddCatalogWithCode();
			TreeNode code = this.tree.SelectedNode;
			// A rename is written both to the item's row in the catalog and to the Title attribute
			// of its article file.
			this.Rename("快速排序");
			Assert.AreEqual("快速排序", this.SavedCatalog(Home.Catalog)[2]["Name"].InnerText);
			StringAssert.Contains("Title=\"快速排序\"", File.ReadAllText(this.ArticleFile(code)));

			// An edit ended with no new text must keep the earlier title in the text box and in
			// the article.
			this.Rename(null);
			Assert.AreEqual("快速排序", Ui.Get<TextBox>(this.main, "txtTitle").Text);
			StringAssert.Contains("Title=\"快速排序\"", File.ReadAllText(this.ArticleFile(code)));
		}

		[Test]
		public void OpeningACodeItemCreatesItsArticleAndSavingRewritesIt()
		{
			TreeNode catalog = this.AddCatalogWithCode();
			TreeNode code = this.tree.SelectedNode;
			// Selecting a new code item creates its article file at once and loads the default
			// title. The modify button is enabled for the code item and, as checked below,
			// disabled for a catalog.
			Assert.IsTrue(File.Exists(this.ArticleFile(code)));
			Assert.AreEqual("新文件", Ui.Get<TextBox>(this.main, "txtTitle").Text);
			Assert.IsTrue(Ui.Get<Button>(this.main, "btnModify").Enabled);

			// Quotes, ampersands, angle brackets and nested brackets check that saving escapes
			// each field and reloading restores it unchanged.
			Ui.Get<TextBox>(this.main, "txtTitle").Text = "冒泡排序";
			Ui.Get<TextBox>(this.main, "txtLang").Text = "C#";
			Ui.Get<TextBox>(this.main, "txtKeyWord").Text = "排序 \"冒泡\" & 交换";
			Ui.Get<RichTextBox>(this.main, "rtxtFavorCodeShow").Text = "for (int i = 0; i < n; i++) { if (a[b[i]]>0) { } }";
			Ui.Get<RichTextBox>(this.main, "rtxtFavorCodeRemark").Text = "备注 & <说明>";
			Ui.Get<RadioButton>(this.main, "rdoModule").Checked = true;
			Ui.Click(this.main, "btnModify");
			Assert.AreEqual("修改成功！", Ui.LastMessage);
			// Saving also renames the tree node and its catalog row to the new title.
			Assert.AreEqual("冒泡排序", code.Text);

			// Moving the selection away and back makes the fields reload from the article rather
			// than stay in the controls.
			this.tree.SelectedNode = catalog;
			Assert.AreEqual(string.Empty, Ui.Get<TextBox>(this.main, "txtTitle").Text);
			Assert.IsFalse(Ui.Get<Button>(this.main, "btnModify").Enabled);
			this.tree.SelectedNode = code;
			Assert.AreEqual("冒泡排序", Ui.Get<TextBox>(this.main, "txtTitle").Text);
			Assert.AreEqual("C#", Ui.Get<TextBox>(this.main, "txtLang").Text);
			Assert.AreEqual("排序 \"冒泡\" & 交换", Ui.Get<TextBox>(this.main, "txtKeyWord").Text);
			Assert.AreEqual("for (int i = 0; i < n; i++) { if (a[b[i]]>0) { } }", Ui.Get<RichTextBox>(this.main, "rtxtFavorCodeShow").Text);
			Assert.AreEqual("备注 & <说明>", Ui.Get<RichTextBox>(this.main, "rtxtFavorCodeRemark").Text);
			Assert.IsTrue(Ui.Get<RadioButton>(this.main, "rdoModule").Checked);
			Assert.AreEqual("冒泡排序", this.SavedCatalog(Home.Catalog)[2]["Name"].InnerText);
		}

		[Test]
		public void DeleteButtonRemovesTheNodeAndItsArticle()
		{
			this.AddCatalogWithCode();
			TreeNode code = this.tree.SelectedNode;
			string article = this.ArticleFile(code);
			// The button removes the selected code item, its article file and its row, which
			// leaves the root and catalog rows.
			Ui.Click(this.main, "btnDelete");
			Assert.AreEqual("删除成功！", Ui.LastMessage);
			Assert.IsFalse(File.Exists(article));
			Assert.AreEqual(0, this.tree.Nodes[0].Nodes[0].Nodes.Count);
			Assert.AreEqual(2, this.SavedCatalog(Home.Catalog).Count);

			// Deleting the catalog through the menu leaves only the root row.
			this.tree.SelectedNode = this.tree.Nodes[0].Nodes[0];
			Ui.Click(this.main, "mnuNetDelete");
			Assert.AreEqual(1, this.SavedCatalog(Home.Catalog).Count);
		}

		[Test]
		public void BackupHoldsTheWholeTreeAndShareFormReadsIt()
		{
			this.AddCatalogWithCode();
			string backup = Path.Combine(Home.Folder, "backup.xml");
			File.Delete(backup);
			// The save dialog is modal, so its file name is filled in and confirmed from the
			// OnDialog callback, which runs once the dialog has been shown.
			Ui.OnDialog = delegate(Form form)
			{
				SaveFileDialog dialog = Ui.Get<SaveFileDialog>(this.main, "saveFileDialog");
				Ui.Get<ComboBox>(dialog, "fileNameComboBox").Text = backup;
				Ui.Get<Button>(dialog, "openSaveButton").PerformClick();
			};
			Ui.Click(this.main, "mnuNetBackup");
			// The backup holds the same text as the catalog file: three rows, for the root, the
			// catalog and the code item.
			Assert.AreEqual(3, this.SavedCatalog(backup).Count);
			Assert.AreEqual(File.ReadAllText(Home.Catalog), File.ReadAllText(backup));

			// The share form builds its catalog list from the main form's tree; the child node
			// carries the catalog's code 001001 as its Tag.
			ShareCodeForm share = new ShareCodeForm();
			share.mainForm = this.main;
			share.Show();
			TreeView catalogs = Ui.Get<TreeView>(share, "tvSCatalogList");
			Assert.AreEqual("新建目录", catalogs.Nodes[0].Text);
			Assert.AreEqual("001001", catalogs.Nodes[0].Nodes[0].Tag);
		}
	}
}
