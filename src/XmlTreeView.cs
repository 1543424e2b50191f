/*
 * A TreeView kept in step with a catalog XML file. Load builds one node for each Catalog element
 * under the root, and each node carries a CatalogInfo in its Tag. Each add, rename or delete
 * rewrites the whole file through Save. A node's place comes from its Code, one three-digit group
 * per level, so 001002 goes under 001. Xmlfile is appended to Application.StartupPath with no
 * separator added.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace EVeip.Windows.Forms
{
	/// <summary>
	/// 目录树节点的信息
	/// </summary>
	public class CatalogInfo
	{
		public string Code;
		public string Name;
		public bool IsCatalog;
		public string Id;
	}

	/// <summary>
	/// 从XML文件装载并保存目录的树。
	/// 目录文件：根元素下一串Catalog元素，各有Code(每级三位)、Name、IsCatalog、Id。
	/// </summary>
	public class XmlTreeView : System.Windows.Forms.TreeView
	{
		private string xmlfile = string.Empty;

		/// <summary>
		/// 目录文件，相对于程序所在目录
		/// </summary>
		public string Xmlfile
		{
			get
			{
				return xmlfile;
			}
			set
			{
				xmlfile = value;
			}
		}

		public CatalogInfo SelectedCatalogInfo
		{
			get
			{
				return this.SelectedNode == null ? null : (CatalogInfo)this.SelectedNode.Tag;
			}
		}

		public void Load()
		{
			this.Nodes.Clear();
			string path = Application.StartupPath + this.xmlfile;
			if (!File.Exists(path))
			{
				return;
			}
			StreamReader reader = new StreamReader(path, System.Text.Encoding.Default);
			string text = reader.ReadToEnd();
			reader.Close();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(text);
			foreach (XmlNode element in doc.DocumentElement.ChildNodes)
			{
				if (element.NodeType != XmlNodeType.Element)
				{
					continue;
				}
				CatalogInfo info = new CatalogInfo();
				info.Code = this.GetText(element, "Code");
				info.Name = this.GetText(element, "Name");
				// A missing IsCatalog gives an empty string, so anything but the exact text false
				// counts as a catalog.
				info.IsCatalog = this.GetText(element, "IsCatalog") != "false";
				info.Id = this.GetText(element, "Id");
				// Dropping the last three digits names the parent, so 001002 gives 001. A
				// top-level code gives an empty string, which matches nothing, so that node goes
				// to the root, as does a node whose parent has not been loaded yet. A Code under
				// three characters, a missing one included, makes Substring throw.
				TreeNode parent = this.FindNode(this.Nodes, info.Code.Substring(0, info.Code.Length - 3));
				this.CreateNode(parent == null ? this.Nodes : parent.Nodes, info);
			}
		}

		private string GetText(XmlNode element, string name)
		{
			XmlNode node = element.SelectSingleNode(name);
			return node == null ? string.Empty : node.InnerText;
		}

		private TreeNode FindNode(TreeNodeCollection nodes, string code)
		{
			foreach (TreeNode node in nodes)
			{
				string nodeCode = ((CatalogInfo)node.Tag).Code;
				if (nodeCode == code)
				{
					return node;
				}
				// Descends into the first node whose code is a prefix of the one sought, such as
				// 001 when seeking 001002, without trying later siblings.
				if (code.StartsWith(nodeCode))
				{
					return this.FindNode(node.Nodes, code);
				}
			}
			return null;
		}

		private TreeNode CreateNode(TreeNodeCollection nodes, CatalogInfo info)
		{
			TreeNode node = new TreeNode(info.Name);
			node.Tag = info;
			node.ImageIndex = info.IsCatalog ? 0 : 2;
			node.SelectedImageIndex = info.IsCatalog ? 1 : 2;
			nodes.Add(node);
			return node;
		}

		private void AddNode(TreeNodeCollection nodes, string parentCode, string name, bool isCatalog)
		{
			int last = 0;
			foreach (TreeNode sibling in nodes)
			{
				string code = ((CatalogInfo)sibling.Tag).Code;
				// The new number follows the highest last three digits among the siblings:
				// siblings 001001 and 001004 under 001 give 001005, and no siblings give
				// parentCode plus 001.
				last = Math.Max(last, int.Parse(code.Substring(code.Length - 3)));
			}
			CatalogInfo info = new CatalogInfo();
			info.Code = parentCode + (last + 1).ToString("000");
			info.Name = name;
			info.IsCatalog = isCatalog;
			info.Id = isCatalog ? string.Empty : Guid.NewGuid().ToString("N");
			TreeNode node = this.CreateNode(nodes, info);
			// The file is written before the label edit starts, so it holds the default name until
			// a finished edit saves again.
			this.Save();
			this.SelectedNode = node;
			this.BeginEdit();
		}

		public void AddCatalogRoot()
		{
			this.AddNode(this.Nodes, string.Empty, "新建目录", true);
		}

		public void AddCatalogNode()
		{
			if (this.SelectedNode != null && this.SelectedCatalogInfo.IsCatalog)
			{
				this.AddNode(this.SelectedNode.Nodes, this.SelectedCatalogInfo.Code, "新建目录", true);
			}
		}

		public void AddFileNode()
		{
			if (this.SelectedNode != null && this.SelectedCatalogInfo.IsCatalog)
			{
				this.AddNode(this.SelectedNode.Nodes, this.SelectedCatalogInfo.Code, "新文件", false);
			}
		}

		public void BeginEdit()
		{
			if (this.SelectedNode != null)
			{
				this.LabelEdit = true;
				this.SelectedNode.BeginEdit();
			}
		}

		protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
		{
			// A null label, which the TreeView gives when the edit is cancelled, keeps the old
			// name and skips the save.
			if (e.Label == null)
			{
				e.CancelEdit = true;
			}
			if (!e.CancelEdit)
			{
				((CatalogInfo)e.Node.Tag).Name = e.Label;
			}
			base.OnAfterLabelEdit(e);
			this.LabelEdit = false;
			if (!e.CancelEdit)
			{
				this.Save();
			}
		}

		public void ChangeSelectedNodeText(string text)
		{
			this.SelectedNode.Text = text;
			this.SelectedCatalogInfo.Name = text;
			this.Save();
		}

		public void DeleteNode()
		{
			if (this.SelectedNode != null)
			{
				// Remove takes the node's whole subtree, so its descendants leave the file too.
				this.SelectedNode.Remove();
				this.Save();
			}
		}

		private void Save()
		{
			string path = Application.StartupPath + this.xmlfile;
			// The folder is created first because the StreamWriter in SaveTree does not create
			// missing directories.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			this.SaveTree(path);
		}

		/// <summary>
		/// 把整个目录树写到指定文件
		/// </summary>
		public void SaveTree(string fileName)
		{
			XmlTextWriter writer = new XmlTextWriter(new StreamWriter(fileName, false, System.Text.Encoding.Default));
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("CodeCatalog");
			this.WriteNodes(writer, this.Nodes);
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
		}

		private void WriteNodes(XmlTextWriter writer, TreeNodeCollection nodes)
		{
			// Nodes are written as flat sibling elements in preorder, each parent before its
			// children, which is the order Load needs to find every parent.
			foreach (TreeNode node in nodes)
			{
				CatalogInfo info = (CatalogInfo)node.Tag;
				writer.WriteStartElement("Catalog");
				writer.WriteElementString("Code", info.Code);
				writer.WriteElementString("Name", info.Name);
				writer.WriteElementString("IsCatalog", info.IsCatalog ? "true" : "false");
				writer.WriteElementString("Id", info.Id);
				writer.WriteEndElement();
				this.WriteNodes(writer, node.Nodes);
			}
		}
	}
}
