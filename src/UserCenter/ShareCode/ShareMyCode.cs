/*
 * Lets the user share a code snippet. On load the form reads the catalog XML from the Data folder
 * under the startup path; if that file is missing, it downloads the catalog from the update web
 * service. It then builds a tree from the catalog. Picking a leaf in the tree stores its catalog
 * code in a hidden label, which validation and upload read later. The share button checks the
 * fields, locks the inputs and uploads on a worker thread, which sends dialogs and control changes
 * back through Invoke. The mainForm field must be set before the form is shown, because loading,
 * downloading and uploading all call it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using EVeip.Windows.Forms;
using System.Xml;
using System.IO;
using System.Threading;
namespace App.Core
{
	public class ShareCodeForm : System.Windows.Forms.Form
	{ 
		private System.Windows.Forms.GroupBox gpbSelectDirect;
		private System.Windows.Forms.TreeView tvSCatalogList;
		private System.Windows.Forms.GroupBox gpbInfo;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtLang;
		private System.Windows.Forms.Label lblCondition;
		private System.Windows.Forms.Label lblOS;
		private System.Windows.Forms.TextBox txtOS;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtShareCatalog;
		private System.Windows.Forms.RadioButton rdoFunC;
		private System.Windows.Forms.RadioButton rdoControl;
		private System.Windows.Forms.RadioButton rdoComp;
		private System.Windows.Forms.RadioButton rdoModule;
		private System.Windows.Forms.RadioButton rdoThink;
		private System.Windows.Forms.RadioButton rdoSoftWare;
		private System.Windows.Forms.GroupBox gpbCode;
		private System.Windows.Forms.RichTextBox rtxtCode;
		private System.Windows.Forms.GroupBox gpbComment;
		private System.Windows.Forms.RichTextBox rtxtInfo;
		private System.Windows.Forms.Button btnShare;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ProgressBar progBar;
		private System.Windows.Forms.RichTextBox rtxtShowInfo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtKeyWord;
		private System.Windows.Forms.Label label3;
        /// <summary>
        /// Owner form that supplies status text, login state, user name and login password.
        /// </summary>
        public MainForm mainForm;
		private string mUserName;
		public string Row_Title
		{
			get{return txtTitle.Text;}
			set{txtTitle.Text = value;}
		}
		public string Row_Code
		{
			get{return rtxtCode.Text;}
			set{rtxtCode.Text = value;}
		}
		public string Row_Comment
		{
			get{return rtxtInfo.Text;}
			set{rtxtInfo.Text = value;}
		}
		public string User_Name
		{
			get{return mUserName;}
			// Sets both the shown label and the backing field; the getter returns only the field.
			set{lblUser.Text = "用户名：" + value;mUserName = value;}
		}
		/// <summary>
		/// Catalog XML last read from disk or downloaded; it stays empty until one of those
		/// succeeds.
		/// </summary>
		string mXmlText = string.Empty;
		private System.Windows.Forms.TextBox txtCondition;
        private Button btnSynCatalog;
		/// <summary>
		/// Hidden label that holds the Code of the selected leaf catalog; validation and upload
		/// read the choice only from here.
		/// </summary>
		private Label lblCatalogCode;
		/// <summary>
		///  设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ShareCodeForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.gpbSelectDirect = new System.Windows.Forms.GroupBox();
            this.tvSCatalogList = new System.Windows.Forms.TreeView();
            this.gpbInfo = new System.Windows.Forms.GroupBox();
            this.txtShareCatalog = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rdoFunC = new System.Windows.Forms.RadioButton();
            this.txtLang = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblCondition = new System.Windows.Forms.Label();
            this.txtCondition = new System.Windows.Forms.TextBox();
            this.lblOS = new System.Windows.Forms.Label();
            this.txtOS = new System.Windows.Forms.TextBox();
            this.txtKeyWord = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.rdoControl = new System.Windows.Forms.RadioButton();
            this.rdoComp = new System.Windows.Forms.RadioButton();
            this.rdoModule = new System.Windows.Forms.RadioButton();
            this.rdoThink = new System.Windows.Forms.RadioButton();
            this.rdoSoftWare = new System.Windows.Forms.RadioButton();
            this.gpbCode = new System.Windows.Forms.GroupBox();
            this.rtxtCode = new System.Windows.Forms.RichTextBox();
            this.gpbComment = new System.Windows.Forms.GroupBox();
            this.rtxtInfo = new System.Windows.Forms.RichTextBox();
            this.btnShare = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.progBar = new System.Windows.Forms.ProgressBar();
            this.rtxtShowInfo = new System.Windows.Forms.RichTextBox();
            this.btnSynCatalog = new System.Windows.Forms.Button();
            this.lblCatalogCode = new System.Windows.Forms.Label();
            this.gpbSelectDirect.SuspendLayout();
            this.gpbInfo.SuspendLayout();
            this.gpbCode.SuspendLayout();
            this.gpbComment.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbSelectDirect
            // 
            this.gpbSelectDirect.Controls.Add(this.tvSCatalogList);
            this.gpbSelectDirect.Location = new System.Drawing.Point(8, 8);
            this.gpbSelectDirect.Name = "gpbSelectDirect";
            this.gpbSelectDirect.Size = new System.Drawing.Size(200, 432);
            this.gpbSelectDirect.TabIndex = 0;
            this.gpbSelectDirect.TabStop = false;
            this.gpbSelectDirect.Text = "选择共享到目录：";
            // 
            // tvSCatalogList
            // 
            this.tvSCatalogList.ImageIndex = -1;
            this.tvSCatalogList.Location = new System.Drawing.Point(8, 16);
            this.tvSCatalogList.Name = "tvSCatalogList";
            this.tvSCatalogList.SelectedImageIndex = -1;
            this.tvSCatalogList.Size = new System.Drawing.Size(184, 408);
            this.tvSCatalogList.TabIndex = 0;
            this.tvSCatalogList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvSCatalogList_AfterSelect);
            // 
            // gpbInfo
            // 
            this.gpbInfo.Controls.Add(this.txtShareCatalog);
            this.gpbInfo.Controls.Add(this.label4);
            this.gpbInfo.Controls.Add(this.rdoFunC);
            this.gpbInfo.Controls.Add(this.txtLang);
            this.gpbInfo.Controls.Add(this.label1);
            this.gpbInfo.Controls.Add(this.txtTitle);
            this.gpbInfo.Controls.Add(this.lblTitle);
            this.gpbInfo.Controls.Add(this.lblUser);
            this.gpbInfo.Controls.Add(this.lblCondition);
            this.gpbInfo.Controls.Add(this.txtCondition);
            this.gpbInfo.Controls.Add(this.lblOS);
            this.gpbInfo.Controls.Add(this.txtOS);
            this.gpbInfo.Controls.Add(this.txtKeyWord);
            this.gpbInfo.Controls.Add(this.label2);
            this.gpbInfo.Controls.Add(this.label3);
            this.gpbInfo.Controls.Add(this.rdoControl);
            this.gpbInfo.Controls.Add(this.rdoComp);
            this.gpbInfo.Controls.Add(this.rdoModule);
            this.gpbInfo.Controls.Add(this.rdoThink);
            this.gpbInfo.Controls.Add(this.rdoSoftWare);
            this.gpbInfo.Location = new System.Drawing.Point(216, 8);
            this.gpbInfo.Name = "gpbInfo";
            this.gpbInfo.Size = new System.Drawing.Size(536, 168);
            this.gpbInfo.TabIndex = 1;
            this.gpbInfo.TabStop = false;
            this.gpbInfo.Text = "代码信息";
            // 
            // txtShareCatalog
            // 
            this.txtShareCatalog.BackColor = System.Drawing.Color.LightCyan;
            this.txtShareCatalog.Location = new System.Drawing.Point(264, 16);
            this.txtShareCatalog.Name = "txtShareCatalog";
            this.txtShareCatalog.ReadOnly = true;
            this.txtShareCatalog.Size = new System.Drawing.Size(248, 21);
            this.txtShareCatalog.TabIndex = 7;
            this.txtShareCatalog.Text = "";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(184, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = "共享到目录：";
            // 
            // rdoFunC
            // 
            this.rdoFunC.Checked = true;
            this.rdoFunC.Location = new System.Drawing.Point(112, 136);
            this.rdoFunC.Name = "rdoFunC";
            this.rdoFunC.Size = new System.Drawing.Size(72, 24);
            this.rdoFunC.TabIndex = 5;
            this.rdoFunC.TabStop = true;
            this.rdoFunC.Text = "功能片段";
            // 
            // txtLang
            // 
            this.txtLang.Location = new System.Drawing.Point(112, 72);
            this.txtLang.Name = "txtLang";
            this.txtLang.Size = new System.Drawing.Size(152, 21);
            this.txtLang.TabIndex = 4;
            this.txtLang.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(40, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 23);
            this.label1.TabIndex = 3;
            this.label1.Text = "代码语言：";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(112, 44);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(400, 21);
            this.txtTitle.TabIndex = 2;
            this.txtTitle.Text = "";
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(64, 48);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(48, 16);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "标题：";
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(51, 21);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(100, 16);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "用户名：Elnevex";
            // 
            // lblCondition
            // 
            this.lblCondition.Location = new System.Drawing.Point(288, 80);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.Size = new System.Drawing.Size(72, 23);
            this.lblCondition.TabIndex = 3;
            this.lblCondition.Text = "开发环境：";
            // 
            // txtCondition
            // 
            this.txtCondition.Location = new System.Drawing.Point(360, 72);
            this.txtCondition.Name = "txtCondition";
            this.txtCondition.Size = new System.Drawing.Size(152, 21);
            this.txtCondition.TabIndex = 4;
            this.txtCondition.Text = "";
            // 
            // lblOS
            // 
            this.lblOS.Location = new System.Drawing.Point(40, 112);
            this.lblOS.Name = "lblOS";
            this.lblOS.Size = new System.Drawing.Size(72, 16);
            this.lblOS.TabIndex = 3;
            this.lblOS.Text = "操作系统：";
            // 
            // txtOS
            // 
            this.txtOS.Location = new System.Drawing.Point(112, 104);
            this.txtOS.Name = "txtOS";
            this.txtOS.Size = new System.Drawing.Size(152, 21);
            this.txtOS.TabIndex = 4;
            this.txtOS.Text = "";
            // 
            // txtKeyWord
            // 
            this.txtKeyWord.Location = new System.Drawing.Point(360, 104);
            this.txtKeyWord.Name = "txtKeyWord";
            this.txtKeyWord.Size = new System.Drawing.Size(152, 21);
            this.txtKeyWord.TabIndex = 4;
            this.txtKeyWord.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(300, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "关键字：";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(40, 142);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "代码分类：";
            // 
            // rdoControl
            // 
            this.rdoControl.Location = new System.Drawing.Point(192, 136);
            this.rdoControl.Name = "rdoControl";
            this.rdoControl.Size = new System.Drawing.Size(48, 24);
            this.rdoControl.TabIndex = 5;
            this.rdoControl.Text = "控件";
            // 
            // rdoComp
            // 
            this.rdoComp.Location = new System.Drawing.Point(248, 136);
            this.rdoComp.Name = "rdoComp";
            this.rdoComp.Size = new System.Drawing.Size(48, 24);
            this.rdoComp.TabIndex = 5;
            this.rdoComp.Text = "组件";
            // 
            // rdoModule
            // 
            this.rdoModule.Location = new System.Drawing.Point(304, 136);
            this.rdoModule.Name = "rdoModule";
            this.rdoModule.Size = new System.Drawing.Size(48, 24);
            this.rdoModule.TabIndex = 5;
            this.rdoModule.Text = "模块";
            // 
            // rdoThink
            // 
            this.rdoThink.Location = new System.Drawing.Point(360, 136);
            this.rdoThink.Name = "rdoThink";
            this.rdoThink.Size = new System.Drawing.Size(72, 24);
            this.rdoThink.TabIndex = 5;
            this.rdoThink.Text = "设计思想";
            // 
            // rdoSoftWare
            // 
            this.rdoSoftWare.Location = new System.Drawing.Point(440, 136);
            this.rdoSoftWare.Name = "rdoSoftWare";
            this.rdoSoftWare.Size = new System.Drawing.Size(56, 24);
            this.rdoSoftWare.TabIndex = 5;
            this.rdoSoftWare.Text = "软件";
            // 
            // gpbCode
            // 
            this.gpbCode.Controls.Add(this.rtxtCode);
            this.gpbCode.Location = new System.Drawing.Point(216, 176);
            this.gpbCode.Name = "gpbCode";
            this.gpbCode.Size = new System.Drawing.Size(536, 160);
            this.gpbCode.TabIndex = 2;
            this.gpbCode.TabStop = false;
            this.gpbCode.Text = "代码 ";
            // 
            // rtxtCode
            // 
            this.rtxtCode.Location = new System.Drawing.Point(8, 16);
            this.rtxtCode.Name = "rtxtCode";
            this.rtxtCode.Size = new System.Drawing.Size(520, 136);
            this.rtxtCode.TabIndex = 0;
            this.rtxtCode.Text = "";
            // 
            // gpbComment
            // 
            this.gpbComment.Controls.Add(this.rtxtInfo);
            this.gpbComment.Location = new System.Drawing.Point(216, 336);
            this.gpbComment.Name = "gpbComment";
            this.gpbComment.Size = new System.Drawing.Size(536, 104);
            this.gpbComment.TabIndex = 3;
            this.gpbComment.TabStop = false;
            this.gpbComment.Text = "代码说明";
            // 
            // rtxtInfo
            // 
            this.rtxtInfo.Location = new System.Drawing.Point(8, 16);
            this.rtxtInfo.Name = "rtxtInfo";
            this.rtxtInfo.Size = new System.Drawing.Size(520, 80);
            this.rtxtInfo.TabIndex = 0;
            this.rtxtInfo.Text = "";
            // 
            // btnShare
            // 
            this.btnShare.Location = new System.Drawing.Point(504, 462);
            this.btnShare.Name = "btnShare";
            this.btnShare.TabIndex = 4;
            this.btnShare.Text = "共享(&S)";
            this.btnShare.Click += new System.EventHandler(this.btnShare_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(676, 462);
            this.btnClose.Name = "btnClose";
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.RosyBrown;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.progBar);
            this.panel1.ForeColor = System.Drawing.SystemColors.Desktop;
            this.panel1.Location = new System.Drawing.Point(0, 496);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(760, 24);
            this.panel1.TabIndex = 5;
            // 
            // progBar
            // 
            this.progBar.Name = "progBar";
            this.progBar.Size = new System.Drawing.Size(760, 23);
            this.progBar.Step = 1;
            this.progBar.TabIndex = 0;
            // 
            // rtxtShowInfo
            // 
            this.rtxtShowInfo.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.rtxtShowInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxtShowInfo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.rtxtShowInfo.Location = new System.Drawing.Point(8, 448);
            this.rtxtShowInfo.Name = "rtxtShowInfo";
            this.rtxtShowInfo.ReadOnly = true;
            this.rtxtShowInfo.Size = new System.Drawing.Size(488, 48);
            this.rtxtShowInfo.TabIndex = 6;
            this.rtxtShowInfo.Text = "";
            // 
            // btnSynCatalog
            // 
            this.btnSynCatalog.Location = new System.Drawing.Point(584, 462);
            this.btnSynCatalog.Name = "btnSynCatalog";
            this.btnSynCatalog.Size = new System.Drawing.Size(88, 23);
            this.btnSynCatalog.TabIndex = 7;
            this.btnSynCatalog.Text = "同步目录(&y)";
            this.btnSynCatalog.Click += new System.EventHandler(this.btnSynCatalog_Click);
            // 
            // lblCatalogCode
            // 
            this.lblCatalogCode.Location = new System.Drawing.Point(400, 448);
            this.lblCatalogCode.Name = "lblCatalogCode";
            this.lblCatalogCode.TabIndex = 8;
            this.lblCatalogCode.Visible = false;
            // 
            // ShareMyCode
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(760, 519);
            this.Controls.Add(this.lblCatalogCode);
            this.Controls.Add(this.btnSynCatalog);
            this.Controls.Add(this.rtxtShowInfo);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnShare);
            this.Controls.Add(this.gpbComment);
            this.Controls.Add(this.gpbCode);
            this.Controls.Add(this.gpbInfo);
            this.Controls.Add(this.gpbSelectDirect);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShareMyCode";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "共享代码 -大家感谢您！";
            this.Load += new System.EventHandler(this.ShareMyCode_Load);
            this.gpbSelectDirect.ResumeLayout(false);
            this.gpbInfo.ResumeLayout(false);
            this.gpbCode.ResumeLayout(false);
            this.gpbComment.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void ShowMessage()
		{
			rtxtShowInfo.Text = "共享说明：我们将在确认您所传代码有效的前提下，尽快将您的代码加到共享下载中。\n" + 
				"\t感谢您为广大程序员们成长所做的贡献！\n\t\t\t\t\t\t\t\tsyvatia";
		}

		/// <summary>
		/// 装载
		/// </summary>
		private void ShareMyCode_Load(object sender, System.EventArgs e)
		{
			ShowMessage();
			// A missing file starts a download, which fills mXmlText itself. An existing file is
			// read with the system default encoding, the same one downLoadCat writes with.
			if(File.Exists(System.Windows.Forms.Application.StartupPath + "\\Data\\CodeCatalog.xml") == false)
			{
				this.mainForm.SetStatusText("没有发现共享目录文件...");
				this.mainForm.SetStatusText("尝试从网上下载共享目录...");
				this.downLoadCat();
			}
			else
			{
				StreamReader sr = new StreamReader(System.Windows.Forms.Application.StartupPath + "\\Data\\CodeCatalog.xml",System.Text.Encoding.Default);
				this.mXmlText = sr.ReadToEnd();
				sr.Close();

			}
			// Empty text, from a failed download or an empty file, leaves the tree unbuilt.
			if(this.mXmlText != string.Empty)
			{
				CreateSCatalog(this.mXmlText);
			}
		}
		/// <summary>
		/// 联网初始化目录
		/// </summary>
		private void downLoadCat()
		{						
			try
			{
				this.mainForm.SetStatusText("开始联网更新共享目录...");
				this.progBar.Value = 10;
				App.UpdateService.CodePlusService wb = new App.UpdateService.CodePlusService();
				this.mainForm.SetStatusText("联网成功！开始下载数据...");
				string ccat = string.Empty;
				Random r = new Random(System.DateTime.Now.Millisecond);
				// R is a six-digit number from 100000 to 999999. It is hashed together with the
				// hashed password, so the service receives R and a digest that depends on it
				// instead of the password.
				string R = r.Next(100000,1000000).ToString();
				string pwd = string.Empty;
				this.progBar.Value = 30;
				// Users who are not logged in request the catalog under a fixed public account and
				// fixed secret; logged-in users use their own name and password.
				if(!this.mainForm.IsLoggedIn)
				{
					pwd = AppConfig.HashPassword(AppConfig.HashPassword("CodePlus") + R);
					ccat = wb.GetCodeCatalog("Public",pwd,R);
				}
				else
				{
					pwd = AppConfig.HashPassword(AppConfig.HashPassword(this.mainForm.loginPassword) + R);
					ccat = wb.GetCodeCatalog(this.mainForm.UserName,pwd,R);
				}
				this.progBar.Value = 80;
				this.mainForm.SetStatusText("数据下载成功,保存到CodeCatalog.xml...");
				if(!Directory.Exists(System.Windows.Forms.Application.StartupPath + "\\Data"))
				{
					Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + "\\Data");
				}
				string path = System.Windows.Forms.Application.StartupPath + "\\Data\\CodeCatalog.xml";
				// FileMode.Create overwrites any earlier catalog file.
				FileStream fs = new FileStream(path,FileMode.Create);
				StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.Default);
				sw.Write(ccat);
				sw.Close();
				this.mXmlText = ccat;
				this.mainForm.SetStatusText("保存成功,开始装配...");
				// Re-enables the sync button that btnSynCatalog_Click disables; if the download
				// fails it stays disabled.
				this.btnSynCatalog.Enabled = true;
			}
			catch(Exception e)
			{
				// Any failure, whether from the service, the hashing or writing the file, shows
				// the exception and then a notice, and closes the form once the notice is
				// dismissed with OK.
				System.Windows.Forms.MessageBox.Show(e.ToString());
				if(System.Windows.Forms.MessageBox.Show("网络出错问题！下载目录失败，暂时不能进行代码共享，抱歉！",
					"对不起",MessageBoxButtons.OK,MessageBoxIcon.Exclamation)==DialogResult.OK)
				{
					this.Close();
				}
			}
		}

		private string GetMD5(string pwd)
		{			
			// Hashes with MD5 through FormsAuthentication, which returns the digest as hexadecimal
			// text.
			return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(pwd,"md5");
		}
		/// <summary>
		/// Parses the catalog into a DataSet and rebuilds the tree from its first table. Rows whose
		/// Code is exactly three characters long become roots, and CreateNode hangs their
		/// descendants under each.
		/// </summary>
		private void CreateSCatalog(string XmlText)
		{			
			DataSet ds = new DataSet();
			StringReader sr = new StringReader(XmlText);
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTD processing is ignored and no resolver is set, so external references in the
			// downloaded XML are not fetched.
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			ds.ReadXml(XmlReader.Create(sr, settings));
			this.tvSCatalogList.Nodes.Clear();
			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				if(dr["Code"].ToString().Length == 3)
				{
					TreeNode tnn = new TreeNode();
					tnn.Text = dr["Name"].ToString();
					tnn.Tag = dr["Code"].ToString();
					this.tvSCatalogList.Nodes.Add(tnn);
					CreateNode(ds.Tables[0].Rows,dr["Code"].ToString(),tnn);					
				}				
				tvSCatalogList.Refresh();
				// Progress rises one step for each row and each child node but never past 100;
				// afterwards it is shown full and then reset to zero.
				if(this.progBar.Value < 100)
				{
					this.progBar.Value += 1;
				}
			}	
			this.progBar.Value = 100;
			this.mainForm.SetStatusText("初始化完成，可以开始共享代码！");
			this.progBar.Value = 0;
		}

		/// <summary>
		/// Adds under tn every row whose Code is Code plus exactly three more characters, then
		/// recurses into each one. For example, under 001 it adds 001005 but not 002005 or
		/// 001005007; the last is added when recursing into 001005. All rows are rescanned at every
		/// level.
		/// </summary>
		private void CreateNode(DataRowCollection Rows,string Code,TreeNode tn)
		{
			foreach(DataRow dr in Rows)
			{
				if(dr["Code"].ToString().Length - Code.Length == 3)
				{
					if(dr["Code"].ToString().Remove(dr["Code"].ToString().Length - 3,3) == Code)
					{
						if(this.progBar.Value < 100)
						{
							this.progBar.Value += 1;
						}
						TreeNode tt = new TreeNode();
						tt.Text = dr["Name"].ToString();
						tt.Tag = dr["Code"].ToString();
						tn.Nodes.Add(tt);
						CreateNode(Rows,dr["Code"].ToString(),tt);
					}
				}
			}
		}

		private void tvSCatalogList_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Only leaves set the target catalog; selecting a node that has children keeps the
			// previous choice. FullPath joins node texts with the tree's path separator.
			if(e.Node.Nodes.Count == 0)
			{
				this.txtShareCatalog.Text = e.Node.FullPath;
				this.lblCatalogCode.Text = e.Node.Tag.ToString();
			}
		}

		private void btnSynCatalog_Click(object sender, System.EventArgs e)
		{
			if(System.Windows.Forms.MessageBox.Show("确定要与CodePlus.Net进行共享目录同步么？",
				"请确定",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
			{
				// Disabled here and re-enabled only by a successful download.
				this.btnSynCatalog.Enabled = false;
				this.mainForm.SetStatusText("开始同步共享目录...");
				this.downLoadCat();
				// Rebuilds from mXmlText, which still holds the earlier catalog if the download
				// failed.
				this.CreateSCatalog(this.mXmlText);
			}
			else
			{
				this.mainForm.SetStatusText("已取消同步...");
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnShare_Click(object sender, System.EventArgs e)
		{			
			if(CheckValidity())
			{
				// CheckValidity has already locked the text inputs. The button stays disabled
				// until the worker re-enables it after a failure, so a second upload cannot start
				// in the meantime.
				this.btnShare.Enabled = false;
				ThreadStart share = new ThreadStart(shareCode);
				// The upload runs on a new thread so the form stays responsive during the web
				// call.
				Thread thd = new Thread(share);
				thd.Start();
			}
		}

		/// <summary>
		/// Maps the checked category to its code: component 1, control 2, snippet 3, module 4,
		/// design idea 5, software 6. With none checked it falls back to 3, the snippet option that
		/// is checked at start.
		/// </summary>
		private byte GetSelectedType()
		{
			if(this.rdoComp.Checked == true)
			{
				return 1;
			}
			else if(this.rdoControl.Checked == true)
			{
				return 2;
			}
			else if(this.rdoFunC.Checked == true)
			{
				return 3;
			}
			else if(this.rdoModule.Checked == true)
			{
				return 4;
			}
			else if(this.rdoThink.Checked == true)
			{
				return 5;
			}
			else if(this.rdoSoftWare.Checked == true)
			{
				return 6;
			}
			return 3;
		}
		/// <summary>
		/// 开始共享代码
		/// </summary>
		private void shareCode()
		{
			try
			{
				this.mainForm.SetStatusText("准备上传...");
				Random r = new Random(System.DateTime.Now.Millisecond);
				// rs is a six-digit random number mixed into the password digest and also appended
				// to the catalog code in the second argument.
				string rs = r.Next(100000,1000000).ToString();
				string pwd = GetMD5(GetMD5(this.mainForm.loginPassword)+rs);
				App.UpdateService.CodePlusService wb = new App.UpdateService.CodePlusService();
				this.mainForm.SetStatusText("开始上传共享代码...");
				//RichTextBox的文本要经其窗口读取，须在界面线程上读
				string info = null;
				string code = null;
				this.Invoke(new MethodInvoker(delegate { info = this.rtxtInfo.Text; code = this.rtxtCode.Text; }));
				// If the service returns true, the form is closed on the UI thread. A false result
				// or an exception re-enables the button and inputs so the user can retry.
				if(wb.ShareCode(this.lblCatalogCode.Text,this.lblCatalogCode.Text+rs,this.txtTitle.Text,
					this.txtLang.Text,this.txtCondition.Text,this.txtOS.Text,this.txtKeyWord.Text,
					info,code,string.Empty,this.GetSelectedType(),
					this.mainForm.UserName,pwd,rs))
				{
					this.mainForm.SetStatusText("上传共享代码成功!");
					this.Invoke(new MethodInvoker(delegate
					{
						System.Windows.Forms.MessageBox.Show("共享成功！感谢您的支持。",
							"成功",MessageBoxButtons.OK,MessageBoxIcon.Information);
						this.Close();
					}));
				}
				else
				{
					this.Invoke(new MethodInvoker(delegate
					{
						System.Windows.Forms.MessageBox.Show("共享失败！","出错信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						this.btnShare.Enabled = true;
						this.SetInputsEnabled(true);
					}));
				}
			}
			catch(Exception e)
			{
				this.Invoke(new MethodInvoker(delegate
				{
					System.Windows.Forms.MessageBox.Show(e.ToString());
					this.btnShare.Enabled = true;
					this.SetInputsEnabled(true);
				}));
			}
		}
		/// <summary>
		/// 检查有效性
		/// </summary>
		private bool CheckValidity()
		{
			bool IsOK = true;
			string msg = string.Empty;
			int sqno = 1;
			// A code shorter than four characters means no catalog was chosen, or a top-level one
			// was, since top-level codes are three characters long.
			if(this.lblCatalogCode.Text.Length < 4)
			{
				IsOK = false;
				msg = sqno.ToString() + "、请选择某个共享目录。\n";
				sqno ++;
			}
			if(string.Empty == this.txtTitle.Text)
			{
				IsOK = false;
				msg = msg + sqno.ToString() +"、共享要求有一个标题。\n";
				sqno ++;
			}
			if(string.Empty == this.txtCondition.Text)
			{
				IsOK = false;
				msg = msg + sqno.ToString() +"、请输入开发环境。\n";
				sqno ++;
			}
			if(string.Empty == this.txtLang.Text)
			{
				IsOK = false;
				msg = msg + sqno.ToString() +"、请输入代码语言。\n";
				sqno ++;
			}
			if(string.Empty == this.txtOS.Text)
			{
				IsOK = false;
				msg = msg + sqno.ToString() +"、请输入操作系统。\n";
				sqno ++;
			}
			if(string.Empty == this.rtxtCode.Text)
			{
				IsOK = false;
				msg = msg + sqno.ToString() +"、代码区不能为空。\n";
				sqno ++;
			}
			// Keyword and description are not checked and may be empty.
			if(IsOK == false)
			{
				System.Windows.Forms.MessageBox.Show("发现了一些问题，请按提示修改后再提交：\n" + msg +"\t\t\t谢谢合作！",
					"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return false;
			}
			else
			{
				// On success the inputs are locked before the upload starts; shareCode unlocks
				// them only on failure.
				this.SetInputsEnabled(false);
				return true;
			}
		}

		/// <summary>
		/// Enables or disables the editable fields together; radio buttons, tree and buttons are
		/// left unchanged.
		/// </summary>
		private void SetInputsEnabled(bool enabled)
		{
			this.txtCondition.Enabled = enabled;
			this.txtKeyWord.Enabled = enabled;
			this.txtLang.Enabled = enabled;
			this.txtOS.Enabled = enabled;
			this.txtTitle.Enabled = enabled;
			this.rtxtCode.Enabled = enabled;
			this.rtxtInfo.Enabled = enabled;
		}
	}
}
