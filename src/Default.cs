/*
 * Main window of a Windows Forms tool with two modes, chosen by the left tab strip. One mode is a
 * SQL Server browser that generates stored-procedure scripts and C# data-access classes from a
 * selected object's columns. The other is a catalog of saved code snippets, stored as one XML file
 * per entry. Switching the left tab runs OpenDbConnection or OpenFavorCode, which set workMode and
 * use ShowTabPage to decide which right-hand pages are present. In database mode, selecting tree
 * nodes loads object lists on demand and then fills columnList, which the column grid, both
 * checklists and the generator buttons all read. In snippet mode, selecting a catalog node loads
 * an entry through LoadArticle, and saving rewrites the whole file through SaveArticle.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient; 
using EVeip.Windows.Forms;
using System.Xml;

namespace App.Core
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Columns of the last table, view or procedure shown. LoadColumns sets it, and it is the
		/// data source of the column grid and of both column checklists, so it must be filled
		/// before the bind methods run. It is null when the schema reader returns no list.
		/// </summary>
		private System.Collections.ArrayList columnList = null;
		public bool autoRefresh = false;
		/// <summary>
		/// Backing field for IsLoggedIn; set it through the property so the login menu items stay
		/// in step.
		/// </summary>
		private bool isLoggedIn = false;
		private string userName = string.Empty;
		/// <summary>
		/// Cleared on logout together with the user name.
		/// </summary>
		public string loginPassword = string.Empty;

		/// <summary>
		/// Setting true disables Login and enables Logout; setting false does the reverse and also
		/// overwrites the user panel with the not-logged-in text.
		/// </summary>
		public bool IsLoggedIn
		{
			get
			{
				return isLoggedIn;
			}
			set
			{
				mnuLogin.Enabled = !value;
				mnuLogout.Enabled = value;
				if (!value)
				{
					sbpUserInfo.Text = "未登录";
				}
				isLoggedIn = value;
			}
		}

		public string UserName
		{
			get
			{
				return userName;
			}
			// Every assignment, even an empty one, rewrites the user panel as the current-user
			// prefix plus the value.
			set
			{
				userName = value;
				sbpUserInfo.Text = "当前用户：" + value;
			}
		}

		public MainForm()
		{
			InitializeComponent ();
			
			// All right-hand pages are removed right after designer setup, so from here on only
			// ShowTabPage adds them back, in the order each mode needs.
			tabCMain.TabPages.Clear();
			
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal; the base call always
			// runs.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnuSystem = new System.Windows.Forms.MenuItem();
			this.mnuFavorCode = new System.Windows.Forms.MenuItem();
			this.mnuConnectDb = new System.Windows.Forms.MenuItem();
			this.mnuSystemSeparator1 = new System.Windows.Forms.MenuItem();
			this.mnuLogin = new System.Windows.Forms.MenuItem();
			this.mnuLogout = new System.Windows.Forms.MenuItem();
			this.mnuSystemSeparator2 = new System.Windows.Forms.MenuItem();
			this.mnuRegister = new System.Windows.Forms.MenuItem();
			this.mnuSystemSeparator3 = new System.Windows.Forms.MenuItem();
			this.mnuNetSetting = new System.Windows.Forms.MenuItem();
			this.mnuSystemSeparator4 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuDonate = new System.Windows.Forms.MenuItem();
			this.mnuCheckNew = new System.Windows.Forms.MenuItem();
			this.mnuHome = new System.Windows.Forms.MenuItem();
			this.mnuAboutSeparator = new System.Windows.Forms.MenuItem();
			this.mnuAboutCodePlus = new System.Windows.Forms.MenuItem();
			this.statusInfo = new System.Windows.Forms.StatusBar();
			this.sbpStatus = new System.Windows.Forms.StatusBarPanel();
			this.sbpUserInfo = new System.Windows.Forms.StatusBarPanel();
			this.sbpAuthorInfo = new System.Windows.Forms.StatusBarPanel();
			this.tbarMainForm = new System.Windows.Forms.ToolBar();
			this.tbSeparator1 = new System.Windows.Forms.ToolBarButton();
			this.tbBConnectDB = new System.Windows.Forms.ToolBarButton();
			this.tbBOpenFavorCode = new System.Windows.Forms.ToolBarButton();
			this.imgIcons = new System.Windows.Forms.ImageList(this.components);
			this.mnMain = new System.Windows.Forms.ContextMenu();
			this.mnuMainRefresh = new System.Windows.Forms.MenuItem();
			this.dgcName = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgcIsNullable = new System.Windows.Forms.DataGridBoolColumn();
			this.mnuNet = new System.Windows.Forms.ContextMenu();
			this.mnuNetAddRoot = new System.Windows.Forms.MenuItem();
			this.mnuNetAdd = new System.Windows.Forms.MenuItem();
			this.mnuNetAddCode = new System.Windows.Forms.MenuItem();
			this.mnuNetReName = new System.Windows.Forms.MenuItem();
			this.mnuNetSeparator1 = new System.Windows.Forms.MenuItem();
			this.mnuNetDelete = new System.Windows.Forms.MenuItem();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.pelLeft = new System.Windows.Forms.Panel();
			this.tabLeftTree = new System.Windows.Forms.TabControl();
			this.tapDefaultTree = new System.Windows.Forms.TabPage();
			this.tvDbTree = new System.Windows.Forms.TreeView();
			this.tapCodeOnNet = new System.Windows.Forms.TabPage();
			this.xmlTree = new EVeip.Windows.Forms.XmlTreeView();
			this.imgFolder = new System.Windows.Forms.ImageList(this.components);
			this.splitter = new System.Windows.Forms.Splitter();
			this.pelRight = new System.Windows.Forms.Panel();
			this.tabCMain = new System.Windows.Forms.TabControl();
			this.tabPTableInfo = new System.Windows.Forms.TabPage();
			this.pnlSource = new System.Windows.Forms.Panel();
			this.rtxtViewSource = new System.Windows.Forms.RichTextBox();
			this.splitterColumns = new System.Windows.Forms.Splitter();
			this.pnlColumns = new System.Windows.Forms.Panel();
			this.dgColumnsInfo = new System.Windows.Forms.DataGrid();
			this.dgtsColumns = new System.Windows.Forms.DataGridTableStyle();
			this.dgcCHName = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgcColName = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgcType = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgcLength = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgcXprec = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgcXscale = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgcDefaultValue = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dgbcAllowNull = new System.Windows.Forms.DataGridBoolColumn();
			this.tabPGenProc = new System.Windows.Forms.TabPage();
			this.gbSelectWhichToGen = new System.Windows.Forms.GroupBox();
			this.chkGenCreate = new System.Windows.Forms.CheckBox();
			this.chkGenModify = new System.Windows.Forms.CheckBox();
			this.chkGenDelete = new System.Windows.Forms.CheckBox();
			this.chkGenSelect = new System.Windows.Forms.CheckBox();
			this.chkGenExist = new System.Windows.Forms.CheckBox();
			this.chkGenSelectXml = new System.Windows.Forms.CheckBox();
			this.gbTableInfo = new System.Windows.Forms.GroupBox();
			this.rtxtTableInfo = new System.Windows.Forms.RichTextBox();
			this.btnSaveToDB = new System.Windows.Forms.Button();
			this.btnGenBaseProc = new System.Windows.Forms.Button();
			this.gbKeyCol = new System.Windows.Forms.GroupBox();
			this.chklKeyCol = new System.Windows.Forms.CheckedListBox();
			this.rtxtGenedProc = new System.Windows.Forms.RichTextBox();
			this.grBForGenProc = new System.Windows.Forms.GroupBox();
			this.txtCurrentDB = new System.Windows.Forms.TextBox();
			this.lblCurrentDb = new System.Windows.Forms.Label();
			this.lblCurrentTable = new System.Windows.Forms.Label();
			this.txtCurrentTable = new System.Windows.Forms.TextBox();
			this.tabPGenBaseClass = new System.Windows.Forms.TabPage();
			this.gbGenPresentation = new System.Windows.Forms.GroupBox();
			this.chkGenSetValue = new System.Windows.Forms.CheckBox();
			this.chkGenDataPage = new System.Windows.Forms.CheckBox();
			this.chkGenPresRWDataSource = new System.Windows.Forms.CheckBox();
			this.gbModelClass = new System.Windows.Forms.GroupBox();
			this.txtModelClassName = new System.Windows.Forms.TextBox();
			this.gbDbVersion = new System.Windows.Forms.GroupBox();
			this.chkCachedPrams = new System.Windows.Forms.CheckBox();
			this.rdoVer1 = new System.Windows.Forms.RadioButton();
			this.rdoVer2 = new System.Windows.Forms.RadioButton();
			this.gbClassName = new System.Windows.Forms.GroupBox();
			this.txtGenClassName = new System.Windows.Forms.TextBox();
			this.rtxtGenClass = new System.Windows.Forms.RichTextBox();
			this.gbClassInfo = new System.Windows.Forms.GroupBox();
			this.rtxtClassInfo = new System.Windows.Forms.RichTextBox();
			this.gbGenBase = new System.Windows.Forms.GroupBox();
			this.chkGenClassConstructor = new System.Windows.Forms.CheckBox();
			this.chkGenClassIsExist = new System.Windows.Forms.CheckBox();
			this.chkGenClassMember = new System.Windows.Forms.CheckBox();
			this.chkGenClassCreate = new System.Windows.Forms.CheckBox();
			this.chkGenClassModify = new System.Windows.Forms.CheckBox();
			this.chkGenClassDelete = new System.Windows.Forms.CheckBox();
			this.chkGenClassSelect = new System.Windows.Forms.CheckBox();
			this.chkGenClassInit = new System.Windows.Forms.CheckBox();
			this.chkGenClassSelectToArrayList = new System.Windows.Forms.CheckBox();
			this.chkGenSelectToDataSet = new System.Windows.Forms.CheckBox();
			this.chkGenSelectToXmlReader = new System.Windows.Forms.CheckBox();
			this.gbClassDbInfo = new System.Windows.Forms.GroupBox();
			this.txtCurrentDataBase = new System.Windows.Forms.TextBox();
			this.lblClassDb = new System.Windows.Forms.Label();
			this.lblClassTable = new System.Windows.Forms.Label();
			this.txtCurrentTb = new System.Windows.Forms.TextBox();
			this.gbColList = new System.Windows.Forms.GroupBox();
			this.chklColList = new System.Windows.Forms.CheckedListBox();
			this.btnGenClass = new System.Windows.Forms.Button();
			this.tabPFavorCode = new System.Windows.Forms.TabPage();
			this.lblDatetime = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblCodeId = new System.Windows.Forms.Label();
			this.gpbInfo = new System.Windows.Forms.GroupBox();
			this.txtAuthor = new System.Windows.Forms.TextBox();
			this.lblAuthor = new System.Windows.Forms.Label();
			this.txtOS = new System.Windows.Forms.TextBox();
			this.rdoFunC = new System.Windows.Forms.RadioButton();
			this.txtLang = new System.Windows.Forms.TextBox();
			this.lblLang = new System.Windows.Forms.Label();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblCondition = new System.Windows.Forms.Label();
			this.txtCondition = new System.Windows.Forms.TextBox();
			this.lblOS = new System.Windows.Forms.Label();
			this.txtKeyWord = new System.Windows.Forms.TextBox();
			this.lblKeyWord = new System.Windows.Forms.Label();
			this.lblCodeType = new System.Windows.Forms.Label();
			this.rdoControl = new System.Windows.Forms.RadioButton();
			this.rdoComp = new System.Windows.Forms.RadioButton();
			this.rdoModule = new System.Windows.Forms.RadioButton();
			this.rdoThink = new System.Windows.Forms.RadioButton();
			this.rdoSoftWare = new System.Windows.Forms.RadioButton();
			this.gbInfo = new System.Windows.Forms.GroupBox();
			this.rtxtFavorCodeRemark = new System.Windows.Forms.RichTextBox();
			this.btnModify = new System.Windows.Forms.Button();
			this.gbShowDetail = new System.Windows.Forms.GroupBox();
			this.rtxtFavorCodeShow = new System.Windows.Forms.RichTextBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.mnuNetBackup = new System.Windows.Forms.MenuItem();
			this.mnuNetSeparator2 = new System.Windows.Forms.MenuItem();
			this.mnuNetShare = new System.Windows.Forms.MenuItem();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.sbpStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpUserInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpAuthorInfo)).BeginInit();
			this.pelLeft.SuspendLayout();
			this.tabLeftTree.SuspendLayout();
			this.tapDefaultTree.SuspendLayout();
			this.tapCodeOnNet.SuspendLayout();
			this.pelRight.SuspendLayout();
			this.tabCMain.SuspendLayout();
			this.tabPTableInfo.SuspendLayout();
			this.pnlSource.SuspendLayout();
			this.pnlColumns.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgColumnsInfo)).BeginInit();
			this.tabPGenProc.SuspendLayout();
			this.gbSelectWhichToGen.SuspendLayout();
			this.gbTableInfo.SuspendLayout();
			this.gbKeyCol.SuspendLayout();
			this.grBForGenProc.SuspendLayout();
			this.tabPGenBaseClass.SuspendLayout();
			this.gbGenPresentation.SuspendLayout();
			this.gbModelClass.SuspendLayout();
			this.gbDbVersion.SuspendLayout();
			this.gbClassName.SuspendLayout();
			this.gbClassInfo.SuspendLayout();
			this.gbGenBase.SuspendLayout();
			this.gbClassDbInfo.SuspendLayout();
			this.gbColList.SuspendLayout();
			this.tabPFavorCode.SuspendLayout();
			this.gpbInfo.SuspendLayout();
			this.gbInfo.SuspendLayout();
			this.gbShowDetail.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																	   this.mnuSystem,
																																	   this.mnuAbout});
			// 
			// mnuSystem
			// 
			this.mnuSystem.Index = 0;
			this.mnuSystem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										 this.mnuFavorCode,
																										 this.mnuConnectDb,
																										 this.mnuSystemSeparator1,
																										 this.mnuLogin,
																										 this.mnuLogout,
																										 this.mnuSystemSeparator2,
																										 this.mnuRegister,
																										 this.mnuSystemSeparator3,
																										 this.mnuNetSetting,
																										 this.mnuSystemSeparator4,
																										 this.mnuExit});
			this.mnuSystem.Text = "系统(&S)";
			// 
			// mnuFavorCode
			// 
			this.mnuFavorCode.Index = 0;
			this.mnuFavorCode.Text = "常用代码(&C)";
			this.mnuFavorCode.Click += new System.EventHandler(this.mnuFavorCode_Click);
			// 
			// mnuConnectDb
			// 
			this.mnuConnectDb.Index = 1;
			this.mnuConnectDb.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.mnuConnectDb.Text = "连接数据库(&O)";
			this.mnuConnectDb.Click+= new System.EventHandler(this.mnuConnectDb_Click);
			// 
			// mnuSystemSeparator1
			// 
			this.mnuSystemSeparator1.Index = 2;
			this.mnuSystemSeparator1.Text = "-";
			// 
			// mnuLogin
			// 
			this.mnuLogin.Index = 3;
			this.mnuLogin.Text = "登录(Log&In)";
			this.mnuLogin.Click+= new System.EventHandler(this.mnuLogin_Click);
			// 
			// mnuLogout
			// 
			this.mnuLogout.Index = 4;
			this.mnuLogout.Text = "注销(LogO&ut)";
			this.mnuLogout.Click += new System.EventHandler(this.mnuLogout_Click);
			// 
			// mnuSystemSeparator2
			// 
			this.mnuSystemSeparator2.Index = 5;
			this.mnuSystemSeparator2.Text = "-";
			// 
			// mnuRegister
			// 
			this.mnuRegister.Index = 6;
			this.mnuRegister.Text = "注册新用户(&New)";
			this.mnuRegister.Click+= new System.EventHandler(this.mnuRegister_Click);
			// 
			// mnuSystemSeparator3
			// 
			this.mnuSystemSeparator3.Index = 7;
			this.mnuSystemSeparator3.Text = "-";
			// 
			// mnuNetSetting
			// 
			this.mnuNetSetting.Index = 8;
			this.mnuNetSetting.Text = "网络配置(&Setting)";
			this.mnuNetSetting.Click+= new System.EventHandler(this.mnuNetSetting_Click);
			// 
			// mnuSystemSeparator4
			// 
			this.mnuSystemSeparator4.Index = 9;
			this.mnuSystemSeparator4.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 10;
			this.mnuExit.Text = "退出(&Q)";
			this.mnuExit.Click+= new System.EventHandler(this.mnuExit_Click);
			// 
			// mnuAbout
			// 
			this.mnuAbout.Index = 1;
			this.mnuAbout.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										 this.mnuHelp,
																										 this.mnuDonate,
																										 this.mnuCheckNew,
																										 this.mnuHome,
																										 this.mnuAboutSeparator,
																										 this.mnuAboutCodePlus});
			this.mnuAbout.Text = "关于(&H)";
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 0;
			this.mnuHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.mnuHelp.Text = "帮助(H&elp)";
			this.mnuHelp.Click+= new System.EventHandler(this.mnuHelp_Click);
			// 
			// mnuDonate
			// 
			this.mnuDonate.Index = 1;
			this.mnuDonate.Text = "捐赠或购买正式版(&DonateOrBuy)";
			this.mnuDonate.Click += new System.EventHandler(this.mnuDonate_Click);
			// 
			// mnuCheckNew
			// 
			this.mnuCheckNew.Index = 2;
			this.mnuCheckNew.Text = "检查更新(&CheckNew)";
			this.mnuCheckNew.Click += new System.EventHandler(this.mnuCheckNew_Click);
			// 
			// mnuHome
			// 
			this.mnuHome.Index = 3;
			this.mnuHome.Text = "访问CodePlus主页(&Home)";
			this.mnuHome.Click+= new System.EventHandler(this.mnuHome_Click);
			// 
			// mnuAboutSeparator
			// 
			this.mnuAboutSeparator.Index = 4;
			this.mnuAboutSeparator.Text = "-";
			// 
			// mnuAboutCodePlus
			// 
			this.mnuAboutCodePlus.Index = 5;
			this.mnuAboutCodePlus.Text = "关于CodePlus(&About)";
			this.mnuAboutCodePlus.Click+= new System.EventHandler(this.mnuAboutCodePlus_Click);
			// 
			// statusInfo
			// 
			this.statusInfo.Location = new System.Drawing.Point(0, 435);
			this.statusInfo.Name = "statusInfo";
			this.statusInfo.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																				  this.sbpStatus,
																				  this.sbpUserInfo,
																				  this.sbpAuthorInfo});
			this.statusInfo.ShowPanels = true;
			this.statusInfo.Size = new System.Drawing.Size(936, 22);
			this.statusInfo.TabIndex = 3;
			this.statusInfo.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.statusInfo_PanelClick);
			this.statusInfo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.statusInfo_MouseUp);
			// 
			// sbpStatus
			// 
			this.sbpStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.sbpStatus.Width = 540;
			// 
			// sbpUserInfo
			// 
			this.sbpUserInfo.Width = 160;
			// 
			// sbpAuthorInfo
			// 
			this.sbpAuthorInfo.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.sbpAuthorInfo.Text = "torrirel出品";
			this.sbpAuthorInfo.Width = 220;
			// 
			// tbarMainForm
			// 
			this.tbarMainForm.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbarMainForm.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																				  this.tbSeparator1,
																				  this.tbBConnectDB,
																				  this.tbBOpenFavorCode});
			this.tbarMainForm.ButtonSize = new System.Drawing.Size(25, 25);
			this.tbarMainForm.DropDownArrows = true;
			this.tbarMainForm.ImageList = this.imgIcons;
			this.tbarMainForm.Location = new System.Drawing.Point(0, 0);
			this.tbarMainForm.Name = "tbarMainForm";
			this.tbarMainForm.ShowToolTips = true;
			this.tbarMainForm.Size = new System.Drawing.Size(936, 34);
			this.tbarMainForm.TabIndex = 4;
			this.tbarMainForm.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbarMainForm_ButtonClick);
			// 
			// tbSeparator1
			// 
			this.tbSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbBConnectDB
			// 
			this.tbBConnectDB.ImageIndex = 1;
			this.tbBConnectDB.Tag = "tbBConnectDB";
			this.tbBConnectDB.ToolTipText = "连接数据库";
			// 
			// tbBOpenFavorCode
			// 
			this.tbBOpenFavorCode.ImageIndex = 0;
			this.tbBOpenFavorCode.Tag = "tbBOpenFavorCode";
			this.tbBOpenFavorCode.ToolTipText = "常用代码";
			// 
			// imgIcons
			// 
			this.imgIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.imgIcons.ImageSize = new System.Drawing.Size(23, 22);
			this.imgIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgIcons.ImageStream")));
			this.imgIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mnMain
			// 
			this.mnMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																			   this.mnuMainRefresh});
			// 
			// mnuMainRefresh
			// 
			this.mnuMainRefresh.Index = 0;
			this.mnuMainRefresh.Text = "刷新";
			this.mnuMainRefresh.Click+= new System.EventHandler(this.mnuMainRefresh_Click);
			// 
			// dgcName
			// 
			this.dgcName.Format = "";
			this.dgcName.FormatInfo = null;
			this.dgcName.HeaderText = "字段";
			this.dgcName.MappingName = "Name";
			this.dgcName.ReadOnly = true;
			this.dgcName.Width = 75;
			// 
			// dgcIsNullable
			// 
			this.dgcIsNullable.FalseValue = false;
			this.dgcIsNullable.HeaderText = "可否为空";
			this.dgcIsNullable.MappingName = "isnullable";
			this.dgcIsNullable.NullValue = ((object)(resources.GetObject("dgcIsNullable.NullValue")));
			this.dgcIsNullable.ReadOnly = true;
			this.dgcIsNullable.TrueValue = true;
			this.dgcIsNullable.Width = 75;
			// 
			// mnuNet
			// 
			this.mnuNet.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																			   this.mnuNetAddRoot,
																			   this.mnuNetAdd,
																			   this.mnuNetAddCode,
																			   this.mnuNetReName,
																			   this.mnuNetSeparator1,
																			   this.mnuNetBackup,
																			   this.mnuNetSeparator2,
																			   this.mnuNetDelete,
																			   this.mnuNetShare});
			// 
			// mnuNetAddRoot
			// 
			this.mnuNetAddRoot.Index = 0;
			this.mnuNetAddRoot.Text = "添加根目录(&AddRoot)";
			this.mnuNetAddRoot.Click+= new System.EventHandler(this.mnuNetAddRoot_Click);
			// 
			// mnuNetAdd
			// 
			this.mnuNetAdd.Index = 1;
			this.mnuNetAdd.Text = "添加子目录(Add&Sub)";
			this.mnuNetAdd.Click += new System.EventHandler(this.mnuNetAdd_Click);
			// 
			// mnuNetAddCode
			// 
			this.mnuNetAddCode.Index = 2;
			this.mnuNetAddCode.Text = "添加代码(Add&Code)";
			this.mnuNetAddCode.Click+= new System.EventHandler(this.mnuNetAddCode_Click);
			// 
			// mnuNetReName
			// 
			this.mnuNetReName.Index = 3;
			this.mnuNetReName.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.mnuNetReName.Text = "重命名(&ReName)";
			this.mnuNetReName.Click+= new System.EventHandler(this.mnuNetReName_Click);
			// 
			// mnuNetSeparator1
			// 
			this.mnuNetSeparator1.Index = 4;
			this.mnuNetSeparator1.Text = "-";
			// 
			// mnuNetDelete
			// 
			this.mnuNetDelete.Index = 7;
			this.mnuNetDelete.Text = "删除(&Delete)";
			this.mnuNetDelete.Click += new System.EventHandler(this.mnuNetDelete_Click);
			// 
			// mnuNetShare
			// 
			this.mnuNetShare.Index = 8;
			this.mnuNetShare.Text = "共享代码(&Share)";
			this.mnuNetShare.Click += new System.EventHandler(this.mnuNetShare_Click);
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = "F:\\meldezo\\help\\helpimg.htm";
			// 
			// pelLeft
			// 
			this.pelLeft.Controls.Add(this.tabLeftTree);
			this.pelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pelLeft.Location = new System.Drawing.Point(0, 34);
			this.pelLeft.Name = "pelLeft";
			this.pelLeft.Size = new System.Drawing.Size(176, 401);
			this.pelLeft.TabIndex = 12;
			// 
			// tabLeftTree
			// 
			this.tabLeftTree.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tabLeftTree.Controls.Add(this.tapDefaultTree);
			this.tabLeftTree.Controls.Add(this.tapCodeOnNet);
			this.tabLeftTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabLeftTree.Location = new System.Drawing.Point(0, 0);
			this.tabLeftTree.Name = "tabLeftTree";
			this.tabLeftTree.SelectedIndex = 0;
			this.tabLeftTree.Size = new System.Drawing.Size(176, 401);
			this.tabLeftTree.TabIndex = 13;
			this.tabLeftTree.SelectedIndexChanged += new System.EventHandler(this.tabLeftTree_SelectedIndexChanged);
			// 
			// tapDefaultTree
			// 
			this.tapDefaultTree.Controls.Add(this.tvDbTree);
			this.tapDefaultTree.Location = new System.Drawing.Point(4, 4);
			this.tapDefaultTree.Name = "tapDefaultTree";
			this.tapDefaultTree.Size = new System.Drawing.Size(168, 376);
			this.tapDefaultTree.TabIndex = 0;
			this.tapDefaultTree.Text = "MSSQL SERVER";
			// 
			// tvDbTree
			// 
			this.tvDbTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvDbTree.ImageIndex = -1;
			this.tvDbTree.ItemHeight = 14;
			this.tvDbTree.LabelEdit = true;
			this.tvDbTree.Location = new System.Drawing.Point(0, 0);
			this.tvDbTree.Name = "tvDbTree";
			this.tvDbTree.SelectedImageIndex = -1;
			this.tvDbTree.Size = new System.Drawing.Size(168, 376);
			this.tvDbTree.TabIndex = 11;
			this.tvDbTree.AfterSelect+= new System.Windows.Forms.TreeViewEventHandler(this.tvDbTree_AfterSelect);
			// 
			// tapCodeOnNet
			// 
			this.tapCodeOnNet.Controls.Add(this.xmlTree);
			this.tapCodeOnNet.Location = new System.Drawing.Point(4, 4);
			this.tapCodeOnNet.Name = "tapCodeOnNet";
			this.tapCodeOnNet.Size = new System.Drawing.Size(168, 376);
			this.tapCodeOnNet.TabIndex = 1;
			this.tapCodeOnNet.Text = "常用代码收藏";
			this.tapCodeOnNet.Visible = false;
			// 
			// xmlTree
			// 
			this.xmlTree.AllowDrop = true;
			this.xmlTree.ContextMenu = this.mnuNet;
			this.xmlTree.ImageList = this.imgFolder;
			this.xmlTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xmlTree.Location = new System.Drawing.Point(0, 0);
			this.xmlTree.Name = "xmlTree";
			this.xmlTree.Size = new System.Drawing.Size(168, 376);
			this.xmlTree.TabIndex = 0;
			this.xmlTree.AfterSelect+= new System.Windows.Forms.TreeViewEventHandler(this.xmlTree_AfterSelect);
			this.xmlTree.AfterLabelEdit+= new System.Windows.Forms.NodeLabelEditEventHandler(this.xmlTree_AfterLabelEdit);
			// 
			// imgFolder
			// 
			this.imgFolder.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imgFolder.ImageSize = new System.Drawing.Size(15, 15);
			this.imgFolder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgFolder.ImageStream")));
			this.imgFolder.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// splitter
			// 
			this.splitter.Location = new System.Drawing.Point(176, 34);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(3, 401);
			this.splitter.TabIndex = 13;
			this.splitter.TabStop = false;
			// 
			// pelRight
			// 
			this.pelRight.Controls.Add(this.tabCMain);
			this.pelRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pelRight.Location = new System.Drawing.Point(179, 34);
			this.pelRight.Name = "pelRight";
			this.pelRight.Size = new System.Drawing.Size(757, 401);
			this.pelRight.TabIndex = 14;
			// 
			// tabCMain
			// 
			this.tabCMain.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
				| (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom);
			this.tabCMain.Controls.Add(this.tabPTableInfo);
			this.tabCMain.Controls.Add(this.tabPGenProc);
			this.tabCMain.Controls.Add(this.tabPGenBaseClass);
			this.tabCMain.Controls.Add(this.tabPFavorCode);
			this.tabCMain.Location = new System.Drawing.Point(0, 0);
			this.tabCMain.Name = "tabCMain";
			this.tabCMain.SelectedIndex = 0;
			this.tabCMain.Size = new System.Drawing.Size(744, 401);
			this.tabCMain.TabIndex = 12;
			// 
			// tabPTableInfo
			// 
			this.tabPTableInfo.Controls.Add(this.pnlSource);
			this.tabPTableInfo.Controls.Add(this.splitterColumns);
			this.tabPTableInfo.Controls.Add(this.pnlColumns);
			this.tabPTableInfo.Location = new System.Drawing.Point(4, 21);
			this.tabPTableInfo.Name = "tabPTableInfo";
			this.tabPTableInfo.Size = new System.Drawing.Size(736, 376);
			this.tabPTableInfo.TabIndex = 2;
			this.tabPTableInfo.Text = "表/视图";
			this.tabPTableInfo.ToolTipText = "可方便查看表和视图的字段，及存储过程、视图的代码";
			// 
			// pnlSource
			// 
			this.pnlSource.Controls.Add(this.rtxtViewSource);
			this.pnlSource.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSource.Location = new System.Drawing.Point(0, 243);
			this.pnlSource.Name = "panel2";
			this.pnlSource.Size = new System.Drawing.Size(736, 133);
			this.pnlSource.TabIndex = 2;
			// 
			// rtxtViewSource
			// 
			this.rtxtViewSource.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtxtViewSource.Location = new System.Drawing.Point(0, 0);
			this.rtxtViewSource.Name = "rtxtViewSource";
			this.rtxtViewSource.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
			this.rtxtViewSource.Size = new System.Drawing.Size(736, 133);
			this.rtxtViewSource.TabIndex = 6;
			this.rtxtViewSource.Text = "";
			this.rtxtViewSource.WordWrap = false;
			this.rtxtViewSource.LinkClicked+= new System.Windows.Forms.LinkClickedEventHandler(this.rtxtViewSource_LinkClicked);
			// 
			// splitterColumns
			// 
			this.splitterColumns.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitterColumns.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterColumns.Location = new System.Drawing.Point(0, 240);
			this.splitterColumns.Name = "splitter1";
			this.splitterColumns.Size = new System.Drawing.Size(736, 3);
			this.splitterColumns.TabIndex = 1;
			this.splitterColumns.TabStop = false;
			// 
			// pnlColumns
			// 
			this.pnlColumns.Controls.Add(this.dgColumnsInfo);
			this.pnlColumns.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlColumns.Location = new System.Drawing.Point(0, 0);
			this.pnlColumns.Name = "panel1";
			this.pnlColumns.Size = new System.Drawing.Size(736, 240);
			this.pnlColumns.TabIndex = 0;
			// 
			// dgColumnsInfo
			// 
			this.dgColumnsInfo.DataMember = "";
			this.dgColumnsInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgColumnsInfo.HeaderForeColor = System.Drawing.SystemColors.Desktop;
			this.dgColumnsInfo.Location = new System.Drawing.Point(0, 0);
			this.dgColumnsInfo.Name = "dgColumnsInfo";
			this.dgColumnsInfo.ReadOnly = true;
			this.dgColumnsInfo.Size = new System.Drawing.Size(736, 240);
			this.dgColumnsInfo.TabIndex = 4;
			this.dgColumnsInfo.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																						   this.dgtsColumns});
			// 
			// dgtsColumns
			// 
			this.dgtsColumns.DataGrid = this.dgColumnsInfo;
			this.dgtsColumns.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																								this.dgcCHName,
																								this.dgcColName,
																								this.dgcType,
																								this.dgcLength,
																								this.dgcXprec,
																								this.dgcXscale,
																								this.dgcDefaultValue,
																								this.dgbcAllowNull});
			this.dgtsColumns.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgtsColumns.MappingName = "ArrayList";
			// 
			// dgcCHName
			// 
			this.dgcCHName.Format = "";
			this.dgcCHName.FormatInfo = null;
			this.dgcCHName.HeaderText = "名称";
			this.dgcCHName.MappingName = "CHName";
			this.dgcCHName.Width = 130;
			// 
			// dgcColName
			// 
			this.dgcColName.Format = "";
			this.dgcColName.FormatInfo = null;
			this.dgcColName.HeaderText = "字段名";
			this.dgcColName.MappingName = "Name";
			this.dgcColName.Width = 120;
			// 
			// dgcType
			// 
			this.dgcType.Format = "";
			this.dgcType.FormatInfo = null;
			this.dgcType.HeaderText = "数据类型";
			this.dgcType.MappingName = "Type";
			this.dgcType.Width = 75;
			// 
			// dgcLength
			// 
			this.dgcLength.Format = "";
			this.dgcLength.FormatInfo = null;
			this.dgcLength.HeaderText = "长度";
			this.dgcLength.MappingName = "Length";
			this.dgcLength.Width = 75;
			// 
			// dgcXprec
			// 
			this.dgcXprec.Format = "";
			this.dgcXprec.FormatInfo = null;
			this.dgcXprec.HeaderText = "精度";
			this.dgcXprec.MappingName = "Xprec";
			this.dgcXprec.Width = 75;
			// 
			// dgcXscale
			// 
			this.dgcXscale.Format = "";
			this.dgcXscale.FormatInfo = null;
			this.dgcXscale.HeaderText = "小位数";
			this.dgcXscale.MappingName = "Xscale";
			this.dgcXscale.Width = 75;
			// 
			// dgcDefaultValue
			// 
			this.dgcDefaultValue.Format = "";
			this.dgcDefaultValue.FormatInfo = null;
			this.dgcDefaultValue.HeaderText = "默认值";
			this.dgcDefaultValue.MappingName = "DefaultValue";
			this.dgcDefaultValue.Width = 75;
			// 
			// dgbcAllowNull
			// 
			this.dgbcAllowNull.FalseValue = false;
			this.dgbcAllowNull.HeaderText = "可为空";
			this.dgbcAllowNull.MappingName = "IsNullAble";
			this.dgbcAllowNull.NullValue = ((object)(resources.GetObject("dgbcAllowNull.NullValue")));
			this.dgbcAllowNull.TrueValue = true;
			this.dgbcAllowNull.Width = 50;
			// 
			// tabPGenProc
			// 
			this.tabPGenProc.Controls.Add(this.gbSelectWhichToGen);
			this.tabPGenProc.Controls.Add(this.gbTableInfo);
			this.tabPGenProc.Controls.Add(this.btnSaveToDB);
			this.tabPGenProc.Controls.Add(this.btnGenBaseProc);
			this.tabPGenProc.Controls.Add(this.gbKeyCol);
			this.tabPGenProc.Controls.Add(this.rtxtGenedProc);
			this.tabPGenProc.Controls.Add(this.grBForGenProc);
			this.tabPGenProc.Location = new System.Drawing.Point(4, 21);
			this.tabPGenProc.Name = "tabPGenProc";
			this.tabPGenProc.Size = new System.Drawing.Size(736, 376);
			this.tabPGenProc.TabIndex = 0;
			this.tabPGenProc.Text = "存储过程";
			this.tabPGenProc.ToolTipText = "自动生成存储过程";
			this.tabPGenProc.Visible = false;
			// 
			// gbSelectWhichToGen
			// 
			this.gbSelectWhichToGen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gbSelectWhichToGen.Controls.Add(this.chkGenCreate);
			this.gbSelectWhichToGen.Controls.Add(this.chkGenModify);
			this.gbSelectWhichToGen.Controls.Add(this.chkGenDelete);
			this.gbSelectWhichToGen.Controls.Add(this.chkGenSelect);
			this.gbSelectWhichToGen.Controls.Add(this.chkGenExist);
			this.gbSelectWhichToGen.Controls.Add(this.chkGenSelectXml);
			this.gbSelectWhichToGen.Location = new System.Drawing.Point(224, 80);
			this.gbSelectWhichToGen.Name = "gbSelectWhichToGen";
			this.gbSelectWhichToGen.Size = new System.Drawing.Size(360, 40);
			this.gbSelectWhichToGen.TabIndex = 11;
			this.gbSelectWhichToGen.TabStop = false;
			this.gbSelectWhichToGen.Text = "生成";
			// 
			// chkGenCreate
			// 
			this.chkGenCreate.Location = new System.Drawing.Point(16, 12);
			this.chkGenCreate.Name = "chkGenCreate";
			this.chkGenCreate.Size = new System.Drawing.Size(48, 24);
			this.chkGenCreate.TabIndex = 0;
			this.chkGenCreate.Text = "添加";
			// 
			// chkGenModify
			// 
			this.chkGenModify.Location = new System.Drawing.Point(67, 12);
			this.chkGenModify.Name = "chkGenModify";
			this.chkGenModify.Size = new System.Drawing.Size(48, 24);
			this.chkGenModify.TabIndex = 0;
			this.chkGenModify.Text = "修改";
			// 
			// chkGenDelete
			// 
			this.chkGenDelete.Location = new System.Drawing.Point(252, 14);
			this.chkGenDelete.Name = "chkGenDelete";
			this.chkGenDelete.Size = new System.Drawing.Size(48, 20);
			this.chkGenDelete.TabIndex = 0;
			this.chkGenDelete.Text = "删除";
			// 
			// chkGenSelect
			// 
			this.chkGenSelect.Location = new System.Drawing.Point(118, 12);
			this.chkGenSelect.Name = "chkGenSelect";
			this.chkGenSelect.Size = new System.Drawing.Size(48, 24);
			this.chkGenSelect.TabIndex = 0;
			this.chkGenSelect.Text = "选择";
			// 
			// chkGenExist
			// 
			this.chkGenExist.Location = new System.Drawing.Point(303, 12);
			this.chkGenExist.Name = "chkGenExist";
			this.chkGenExist.Size = new System.Drawing.Size(48, 24);
			this.chkGenExist.TabIndex = 0;
			this.chkGenExist.Text = "存在";
			// 
			// chkGenSelectXml
			// 
			this.chkGenSelectXml.Location = new System.Drawing.Point(169, 12);
			this.chkGenSelectXml.Name = "chkGenSelectXml";
			this.chkGenSelectXml.Size = new System.Drawing.Size(80, 24);
			this.chkGenSelectXml.TabIndex = 0;
			this.chkGenSelectXml.Text = "选择到XML";
			// 
			// gbTableInfo
			// 
			this.gbTableInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gbTableInfo.Controls.Add(this.rtxtTableInfo);
			this.gbTableInfo.Location = new System.Drawing.Point(224, 8);
			this.gbTableInfo.Name = "gbTableInfo";
			this.gbTableInfo.Size = new System.Drawing.Size(360, 72);
			this.gbTableInfo.TabIndex = 10;
			this.gbTableInfo.TabStop = false;
			this.gbTableInfo.Text = "当前表说明";
			// 
			// rtxtTableInfo
			// 
			this.rtxtTableInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.rtxtTableInfo.Location = new System.Drawing.Point(8, 16);
			this.rtxtTableInfo.Name = "rtxtTableInfo";
			this.rtxtTableInfo.Size = new System.Drawing.Size(344, 48);
			this.rtxtTableInfo.TabIndex = 0;
			this.rtxtTableInfo.Text = "";
			// 
			// btnSaveToDB
			// 
			this.btnSaveToDB.Location = new System.Drawing.Point(128, 96);
			this.btnSaveToDB.Name = "btnSaveToDB";
			this.btnSaveToDB.Size = new System.Drawing.Size(88, 24);
			this.btnSaveToDB.TabIndex = 9;
			this.btnSaveToDB.Text = "保存到数据库";
			this.btnSaveToDB.Click+= new System.EventHandler(this.btnSaveToDB_Click);
			// 
			// btnGenBaseProc
			// 
			this.btnGenBaseProc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnGenBaseProc.Location = new System.Drawing.Point(8, 96);
			this.btnGenBaseProc.Name = "btnGenBaseProc";
			this.btnGenBaseProc.Size = new System.Drawing.Size(112, 24);
			this.btnGenBaseProc.TabIndex = 8;
			this.btnGenBaseProc.Text = "生成基本存储过程";
			this.btnGenBaseProc.Click+= new System.EventHandler(this.btnGenBaseProc_Click);
			// 
			// gbKeyCol
			// 
			this.gbKeyCol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbKeyCol.Controls.Add(this.chklKeyCol);
			this.gbKeyCol.Location = new System.Drawing.Point(592, 8);
			this.gbKeyCol.Name = "groupBox1";
			this.gbKeyCol.Size = new System.Drawing.Size(136, 112);
			this.gbKeyCol.TabIndex = 2;
			this.gbKeyCol.TabStop = false;
			this.gbKeyCol.Text = "选择关键字段";
			// 
			// chklKeyCol
			// 
			this.chklKeyCol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.chklKeyCol.CheckOnClick = true;
			this.chklKeyCol.Location = new System.Drawing.Point(8, 16);
			this.chklKeyCol.Name = "chklKeyCol";
			this.chklKeyCol.Size = new System.Drawing.Size(120, 84);
			this.chklKeyCol.TabIndex = 8;
			// 
			// rtxtGenedProc
			// 
			this.rtxtGenedProc.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.rtxtGenedProc.Location = new System.Drawing.Point(8, 128);
			this.rtxtGenedProc.Name = "rtxtGenedProc";
			this.rtxtGenedProc.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
			this.rtxtGenedProc.Size = new System.Drawing.Size(720, 241);
			this.rtxtGenedProc.TabIndex = 1;
			this.rtxtGenedProc.Text = "";
			this.rtxtGenedProc.WordWrap = false;
			// 
			// grBForGenProc
			// 
			this.grBForGenProc.Controls.Add(this.txtCurrentDB);
			this.grBForGenProc.Controls.Add(this.lblCurrentDb);
			this.grBForGenProc.Controls.Add(this.lblCurrentTable);
			this.grBForGenProc.Controls.Add(this.txtCurrentTable);
			this.grBForGenProc.Location = new System.Drawing.Point(8, 8);
			this.grBForGenProc.Name = "grBForGenProc";
			this.grBForGenProc.Size = new System.Drawing.Size(208, 80);
			this.grBForGenProc.TabIndex = 0;
			this.grBForGenProc.TabStop = false;
			this.grBForGenProc.Text = "信息";
			// 
			// txtCurrentDB
			// 
			this.txtCurrentDB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCurrentDB.Location = new System.Drawing.Point(72, 16);
			this.txtCurrentDB.Name = "txtCurrentDB";
			this.txtCurrentDB.ReadOnly = true;
			this.txtCurrentDB.Size = new System.Drawing.Size(120, 21);
			this.txtCurrentDB.TabIndex = 2;
			this.txtCurrentDB.Text = "";
			// 
			// lblCurrentDb
			// 
			this.lblCurrentDb.Location = new System.Drawing.Point(8, 24);
			this.lblCurrentDb.Name = "lblCurrentTable";
			this.lblCurrentDb.Size = new System.Drawing.Size(56, 16);
			this.lblCurrentDb.TabIndex = 0;
			this.lblCurrentDb.Text = "当前库：";
			// 
			// lblCurrentTable
			// 
			this.lblCurrentTable.Location = new System.Drawing.Point(8, 56);
			this.lblCurrentTable.Name = "label1";
			this.lblCurrentTable.Size = new System.Drawing.Size(56, 16);
			this.lblCurrentTable.TabIndex = 0;
			this.lblCurrentTable.Text = "当前表：";
			// 
			// txtCurrentTable
			// 
			this.txtCurrentTable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCurrentTable.Location = new System.Drawing.Point(72, 48);
			this.txtCurrentTable.Name = "txtCurrentTable";
			this.txtCurrentTable.ReadOnly = true;
			this.txtCurrentTable.Size = new System.Drawing.Size(120, 21);
			this.txtCurrentTable.TabIndex = 2;
			this.txtCurrentTable.Text = "";
			// 
			// tabPGenBaseClass
			// 
			this.tabPGenBaseClass.Controls.Add(this.gbGenPresentation);
			this.tabPGenBaseClass.Controls.Add(this.gbModelClass);
			this.tabPGenBaseClass.Controls.Add(this.gbDbVersion);
			this.tabPGenBaseClass.Controls.Add(this.gbClassName);
			this.tabPGenBaseClass.Controls.Add(this.rtxtGenClass);
			this.tabPGenBaseClass.Controls.Add(this.gbClassInfo);
			this.tabPGenBaseClass.Controls.Add(this.gbGenBase);
			this.tabPGenBaseClass.Controls.Add(this.gbClassDbInfo);
			this.tabPGenBaseClass.Controls.Add(this.gbColList);
			this.tabPGenBaseClass.Controls.Add(this.btnGenClass);
			this.tabPGenBaseClass.Location = new System.Drawing.Point(4, 21);
			this.tabPGenBaseClass.Name = "tabPGenBaseClass";
			this.tabPGenBaseClass.Size = new System.Drawing.Size(736, 376);
			this.tabPGenBaseClass.TabIndex = 1;
			this.tabPGenBaseClass.Text = "基础类/表现层";
			this.tabPGenBaseClass.ToolTipText = "自动生成c#中基础类，稍加变动即可生成更多用途的方法";
			this.tabPGenBaseClass.Visible = false;
			// 
			// gbGenPresentation
			// 
			this.gbGenPresentation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top));
			this.gbGenPresentation.Controls.Add(this.chkGenSetValue);
			this.gbGenPresentation.Controls.Add(this.chkGenDataPage);
			this.gbGenPresentation.Controls.Add(this.chkGenPresRWDataSource);
			this.gbGenPresentation.Location = new System.Drawing.Point(8, 176);
			this.gbGenPresentation.Name = "groupBox9";
			this.gbGenPresentation.Size = new System.Drawing.Size(568, 48);
			this.gbGenPresentation.TabIndex = 24;
			this.gbGenPresentation.TabStop = false;
			this.gbGenPresentation.Text = "生成表现层常用构件";
			// 
			// chkGenSetValue
			// 
			this.chkGenSetValue.Location = new System.Drawing.Point(66, 16);
			this.chkGenSetValue.Name = "chkGenSetValue";
			this.chkGenSetValue.Size = new System.Drawing.Size(50, 24);
			this.chkGenSetValue.TabIndex = 0;
			this.chkGenSetValue.Text = "赋值";
			// 
			// chkGenDataPage
			// 
			this.chkGenDataPage.Location = new System.Drawing.Point(124, 15);
			this.chkGenDataPage.Name = "chkGenDataPage";
			this.chkGenDataPage.Size = new System.Drawing.Size(110, 24);
			this.chkGenDataPage.TabIndex = 0;
			this.chkGenDataPage.Text = "数据通用页面";
			// 
			// chkGenPresRWDataSource
			// 
			this.chkGenPresRWDataSource.Location = new System.Drawing.Point(8, 16);
			this.chkGenPresRWDataSource.Name = "chkGenPresRWDataSource";
			this.chkGenPresRWDataSource.Size = new System.Drawing.Size(64, 24);
			this.chkGenPresRWDataSource.TabIndex = 0;
			this.chkGenPresRWDataSource.Text = "数据源";
			// 
			// gbModelClass
			// 
			this.gbModelClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbModelClass.Controls.Add(this.txtModelClassName);
			this.gbModelClass.Location = new System.Drawing.Point(384, 48);
			this.gbModelClass.Name = "groupBox8";
			this.gbModelClass.Size = new System.Drawing.Size(192, 48);
			this.gbModelClass.TabIndex = 23;
			this.gbModelClass.TabStop = false;
			this.gbModelClass.Text = "仅V2.0：Model类名";
			// 
			// txtModelClassName
			// 
			this.txtModelClassName.Location = new System.Drawing.Point(8, 16);
			this.txtModelClassName.Name = "txtModelClassName";
			this.txtModelClassName.Size = new System.Drawing.Size(176, 21);
			this.txtModelClassName.TabIndex = 0;
			this.txtModelClassName.Text = "";
			// 
			// gbDbVersion
			// 
			this.gbDbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbDbVersion.Controls.Add(this.chkCachedPrams);
			this.gbDbVersion.Controls.Add(this.rdoVer1);
			this.gbDbVersion.Controls.Add(this.rdoVer2);
			this.gbDbVersion.Location = new System.Drawing.Point(384, 8);
			this.gbDbVersion.Name = "groupBox7";
			this.gbDbVersion.Size = new System.Drawing.Size(192, 40);
			this.gbDbVersion.TabIndex = 22;
			this.gbDbVersion.TabStop = false;
			this.gbDbVersion.Text = "Database.cs的版本设置";
			// 
			// chkCachedPrams
			// 
			this.chkCachedPrams.Location = new System.Drawing.Point(109, 13);
			this.chkCachedPrams.Name = "chkCachedPrams";
			this.chkCachedPrams.Size = new System.Drawing.Size(80, 24);
			this.chkCachedPrams.TabIndex = 22;
			this.chkCachedPrams.Text = "缓存技术";
			// 
			// rdoVer1
			// 
			this.rdoVer1.Location = new System.Drawing.Point(6, 13);
			this.rdoVer1.Name = "rdoVer1";
			this.rdoVer1.Size = new System.Drawing.Size(48, 24);
			this.rdoVer1.TabIndex = 21;
			this.rdoVer1.Text = "v1.0";
			this.rdoVer1.CheckedChanged+= new System.EventHandler(this.rdoVer1_CheckedChanged);
			// 
			// rdoVer2
			// 
			this.rdoVer2.Checked = true;
			this.rdoVer2.Location = new System.Drawing.Point(62, 13);
			this.rdoVer2.Name = "rdoVer2";
			this.rdoVer2.Size = new System.Drawing.Size(48, 24);
			this.rdoVer2.TabIndex = 21;
			this.rdoVer2.TabStop = true;
			this.rdoVer2.Text = "v2.0";
			// 
			// gbClassName
			// 
			this.gbClassName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbClassName.Controls.Add(this.txtGenClassName);
			this.gbClassName.Location = new System.Drawing.Point(584, 184);
			this.gbClassName.Name = "groupBox6";
			this.gbClassName.Size = new System.Drawing.Size(88, 40);
			this.gbClassName.TabIndex = 19;
			this.gbClassName.TabStop = false;
			this.gbClassName.Text = "类名";
			// 
			// txtGenClassName
			// 
			this.txtGenClassName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.txtGenClassName.Location = new System.Drawing.Point(8, 16);
			this.txtGenClassName.Name = "txtGenClassName";
			this.txtGenClassName.Size = new System.Drawing.Size(72, 21);
			this.txtGenClassName.TabIndex = 0;
			this.txtGenClassName.Text = "";
			// 
			// rtxtGenClass
			// 
			this.rtxtGenClass.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.rtxtGenClass.AutoWordSelection = true;
			this.rtxtGenClass.Location = new System.Drawing.Point(8, 232);
			this.rtxtGenClass.Name = "rtxtGenClass";
			this.rtxtGenClass.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
			this.rtxtGenClass.Size = new System.Drawing.Size(720, 136);
			this.rtxtGenClass.TabIndex = 17;
			this.rtxtGenClass.Text = "";
			this.rtxtGenClass.WordWrap = false;
			// 
			// gbClassInfo
			// 
			this.gbClassInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gbClassInfo.Controls.Add(this.rtxtClassInfo);
			this.gbClassInfo.Location = new System.Drawing.Point(224, 8);
			this.gbClassInfo.Name = "groupBox2";
			this.gbClassInfo.Size = new System.Drawing.Size(152, 88);
			this.gbClassInfo.TabIndex = 14;
			this.gbClassInfo.TabStop = false;
			this.gbClassInfo.Text = "当前基础类的说明";
			// 
			// rtxtClassInfo
			// 
			this.rtxtClassInfo.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.rtxtClassInfo.Location = new System.Drawing.Point(8, 16);
			this.rtxtClassInfo.Name = "rtxtClassInfo";
			this.rtxtClassInfo.Size = new System.Drawing.Size(136, 64);
			this.rtxtClassInfo.TabIndex = 0;
			this.rtxtClassInfo.Text = "";
			// 
			// gbGenBase
			// 
			this.gbGenBase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gbGenBase.Controls.Add(this.chkGenClassConstructor);
			this.gbGenBase.Controls.Add(this.chkGenClassIsExist);
			this.gbGenBase.Controls.Add(this.chkGenClassMember);
			this.gbGenBase.Controls.Add(this.chkGenClassCreate);
			this.gbGenBase.Controls.Add(this.chkGenClassModify);
			this.gbGenBase.Controls.Add(this.chkGenClassDelete);
			this.gbGenBase.Controls.Add(this.chkGenClassSelect);
			this.gbGenBase.Controls.Add(this.chkGenClassInit);
			this.gbGenBase.Controls.Add(this.chkGenClassSelectToArrayList);
			this.gbGenBase.Controls.Add(this.chkGenSelectToDataSet);
			this.gbGenBase.Controls.Add(this.chkGenSelectToXmlReader);
			this.gbGenBase.Location = new System.Drawing.Point(8, 104);
			this.gbGenBase.Name = "groupBox3";
			this.gbGenBase.Size = new System.Drawing.Size(568, 72);
			this.gbGenBase.TabIndex = 15;
			this.gbGenBase.TabStop = false;
			this.gbGenBase.Text = "生成基本要件";
			// 
			// chkGenClassConstructor
			// 
			this.chkGenClassConstructor.Location = new System.Drawing.Point(456, 40);
			this.chkGenClassConstructor.Name = "chkGenClassConstructor";
			this.chkGenClassConstructor.Size = new System.Drawing.Size(120, 24);
			this.chkGenClassConstructor.TabIndex = 0;
			this.chkGenClassConstructor.Text = "Model类构造";
			// 
			// chkGenClassIsExist
			// 
			this.chkGenClassIsExist.Location = new System.Drawing.Point(66, 40);
			this.chkGenClassIsExist.Name = "chkGenClassIsExist";
			this.chkGenClassIsExist.Size = new System.Drawing.Size(48, 24);
			this.chkGenClassIsExist.TabIndex = 2;
			this.chkGenClassIsExist.Text = "存在";
			// 
			// chkGenClassMember
			// 
			this.chkGenClassMember.Location = new System.Drawing.Point(8, 16);
			this.chkGenClassMember.Name = "chkGenClassMember";
			this.chkGenClassMember.Size = new System.Drawing.Size(48, 24);
			this.chkGenClassMember.TabIndex = 1;
			this.chkGenClassMember.Text = "属性";
			// 
			// chkGenClassCreate
			// 
			this.chkGenClassCreate.Location = new System.Drawing.Point(66, 16);
			this.chkGenClassCreate.Name = "chkGenClassCreate";
			this.chkGenClassCreate.Size = new System.Drawing.Size(48, 24);
			this.chkGenClassCreate.TabIndex = 0;
			this.chkGenClassCreate.Text = "添加";
			// 
			// chkGenClassModify
			// 
			this.chkGenClassModify.Location = new System.Drawing.Point(124, 16);
			this.chkGenClassModify.Name = "chkGenClassModify";
			this.chkGenClassModify.Size = new System.Drawing.Size(48, 24);
			this.chkGenClassModify.TabIndex = 0;
			this.chkGenClassModify.Text = "修改";
			// 
			// chkGenClassDelete
			// 
			this.chkGenClassDelete.Location = new System.Drawing.Point(124, 40);
			this.chkGenClassDelete.Name = "chkGenClassDelete";
			this.chkGenClassDelete.Size = new System.Drawing.Size(48, 24);
			this.chkGenClassDelete.TabIndex = 0;
			this.chkGenClassDelete.Text = "删除";
			// 
			// chkGenClassSelect
			// 
			this.chkGenClassSelect.Location = new System.Drawing.Point(182, 16);
			this.chkGenClassSelect.Name = "chkGenClassSelect";
			this.chkGenClassSelect.Size = new System.Drawing.Size(144, 24);
			this.chkGenClassSelect.TabIndex = 0;
			this.chkGenClassSelect.Text = "选择到SqlDataReader";
			// 
			// chkGenClassInit
			// 
			this.chkGenClassInit.Location = new System.Drawing.Point(8, 40);
			this.chkGenClassInit.Name = "chkGenClassInit";
			this.chkGenClassInit.Size = new System.Drawing.Size(48, 24);
			this.chkGenClassInit.TabIndex = 0;
			this.chkGenClassInit.Text = "初始";
			// 
			// chkGenClassSelectToArrayList
			// 
			this.chkGenClassSelectToArrayList.Location = new System.Drawing.Point(182, 40);
			this.chkGenClassSelectToArrayList.Name = "chkGenClassSelectToArrayList";
			this.chkGenClassSelectToArrayList.Size = new System.Drawing.Size(120, 24);
			this.chkGenClassSelectToArrayList.TabIndex = 0;
			this.chkGenClassSelectToArrayList.Text = "选择到ArrayList";
			// 
			// chkGenSelectToDataSet
			// 
			this.chkGenSelectToDataSet.Location = new System.Drawing.Point(336, 40);
			this.chkGenSelectToDataSet.Name = "chkGenSelectToDataSet";
			this.chkGenSelectToDataSet.Size = new System.Drawing.Size(120, 24);
			this.chkGenSelectToDataSet.TabIndex = 0;
			this.chkGenSelectToDataSet.Text = "选择到DataSet";
			// 
			// chkGenSelectToXmlReader
			// 
			this.chkGenSelectToXmlReader.Location = new System.Drawing.Point(336, 16);
			this.chkGenSelectToXmlReader.Name = "chkGenSelectToXmlReader";
			this.chkGenSelectToXmlReader.Size = new System.Drawing.Size(120, 24);
			this.chkGenSelectToXmlReader.TabIndex = 0;
			this.chkGenSelectToXmlReader.Text = "选择到XmlReader";
			// 
			// gbClassDbInfo
			// 
			this.gbClassDbInfo.Controls.Add(this.txtCurrentDataBase);
			this.gbClassDbInfo.Controls.Add(this.lblClassDb);
			this.gbClassDbInfo.Controls.Add(this.lblClassTable);
			this.gbClassDbInfo.Controls.Add(this.txtCurrentTb);
			this.gbClassDbInfo.Location = new System.Drawing.Point(8, 8);
			this.gbClassDbInfo.Name = "groupBox4";
			this.gbClassDbInfo.Size = new System.Drawing.Size(208, 88);
			this.gbClassDbInfo.TabIndex = 12;
			this.gbClassDbInfo.TabStop = false;
			this.gbClassDbInfo.Text = "信息";
			// 
			// txtCurrentDataBase
			// 
			this.txtCurrentDataBase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCurrentDataBase.Location = new System.Drawing.Point(72, 16);
			this.txtCurrentDataBase.Name = "txtCurrentDataBase";
			this.txtCurrentDataBase.ReadOnly = true;
			this.txtCurrentDataBase.Size = new System.Drawing.Size(120, 21);
			this.txtCurrentDataBase.TabIndex = 2;
			this.txtCurrentDataBase.Text = "";
			// 
			// lblClassDb
			// 
			this.lblClassDb.Location = new System.Drawing.Point(8, 24);
			this.lblClassDb.Name = "label2";
			this.lblClassDb.Size = new System.Drawing.Size(56, 16);
			this.lblClassDb.TabIndex = 0;
			this.lblClassDb.Text = "当前库：";
			// 
			// lblClassTable
			// 
			this.lblClassTable.Location = new System.Drawing.Point(8, 56);
			this.lblClassTable.Name = "label3";
			this.lblClassTable.Size = new System.Drawing.Size(56, 16);
			this.lblClassTable.TabIndex = 0;
			this.lblClassTable.Text = "当前表：";
			// 
			// txtCurrentTb
			// 
			this.txtCurrentTb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCurrentTb.Location = new System.Drawing.Point(72, 48);
			this.txtCurrentTb.Name = "txtCurrentTb";
			this.txtCurrentTb.ReadOnly = true;
			this.txtCurrentTb.Size = new System.Drawing.Size(120, 21);
			this.txtCurrentTb.TabIndex = 2;
			this.txtCurrentTb.Text = "";
			// 
			// gbColList
			// 
			this.gbColList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbColList.Controls.Add(this.chklColList);
			this.gbColList.Location = new System.Drawing.Point(584, 8);
			this.gbColList.Name = "groupBox5";
			this.gbColList.Size = new System.Drawing.Size(144, 168);
			this.gbColList.TabIndex = 13;
			this.gbColList.TabStop = false;
			this.gbColList.Text = "选择关键字段";
			// 
			// chklColList
			// 
			this.chklColList.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.chklColList.CheckOnClick = true;
			this.chklColList.Location = new System.Drawing.Point(8, 16);
			this.chklColList.Name = "chklColList";
			this.chklColList.Size = new System.Drawing.Size(128, 148);
			this.chklColList.TabIndex = 8;
			// 
			// btnGenClass
			// 
			this.btnGenClass.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnGenClass.Location = new System.Drawing.Point(680, 192);
			this.btnGenClass.Name = "btnGenClass";
			this.btnGenClass.Size = new System.Drawing.Size(48, 32);
			this.btnGenClass.TabIndex = 18;
			this.btnGenClass.Text = "生成";
			this.btnGenClass.Click+= new System.EventHandler(this.btnGenClass_Click);
			// 
			// tabPFavorCode
			// 
			this.tabPFavorCode.Controls.Add(this.lblDatetime);
			this.tabPFavorCode.Controls.Add(this.lblDate);
			this.tabPFavorCode.Controls.Add(this.lblCodeId);
			this.tabPFavorCode.Controls.Add(this.gpbInfo);
			this.tabPFavorCode.Controls.Add(this.gbInfo);
			this.tabPFavorCode.Controls.Add(this.btnModify);
			this.tabPFavorCode.Controls.Add(this.gbShowDetail);
			this.tabPFavorCode.Controls.Add(this.btnDelete);
			this.tabPFavorCode.Location = new System.Drawing.Point(4, 21);
			this.tabPFavorCode.Name = "tabPFavorCode";
			this.tabPFavorCode.Size = new System.Drawing.Size(736, 376);
			this.tabPFavorCode.TabIndex = 3;
			this.tabPFavorCode.Text = "常用代码";
			this.tabPFavorCode.ToolTipText = "常用代码－方便集合和检索";
			this.tabPFavorCode.Visible = false;
			// 
			// lblDatetime
			// 
			this.lblDatetime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblDatetime.Location = new System.Drawing.Point(104, 344);
			this.lblDatetime.Name = "lblDatetime";
			this.lblDatetime.Size = new System.Drawing.Size(224, 23);
			this.lblDatetime.TabIndex = 11;
			// 
			// lblDate
			// 
			this.lblDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblDate.Location = new System.Drawing.Point(16, 344);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(100, 16);
			this.lblDate.TabIndex = 12;
			this.lblDate.Text = "代码加入时间：";
			// 
			// lblCodeId
			// 
			this.lblCodeId.Location = new System.Drawing.Point(384, 344);
			this.lblCodeId.Name = "lblCodeId";
			this.lblCodeId.TabIndex = 10;
			this.lblCodeId.Visible = false;
			// 
			// gpbInfo
			// 
			this.gpbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gpbInfo.Controls.Add(this.txtAuthor);
			this.gpbInfo.Controls.Add(this.lblAuthor);
			this.gpbInfo.Controls.Add(this.txtOS);
			this.gpbInfo.Controls.Add(this.rdoFunC);
			this.gpbInfo.Controls.Add(this.txtLang);
			this.gpbInfo.Controls.Add(this.lblLang);
			this.gpbInfo.Controls.Add(this.txtTitle);
			this.gpbInfo.Controls.Add(this.lblTitle);
			this.gpbInfo.Controls.Add(this.lblCondition);
			this.gpbInfo.Controls.Add(this.txtCondition);
			this.gpbInfo.Controls.Add(this.lblOS);
			this.gpbInfo.Controls.Add(this.txtKeyWord);
			this.gpbInfo.Controls.Add(this.lblKeyWord);
			this.gpbInfo.Controls.Add(this.lblCodeType);
			this.gpbInfo.Controls.Add(this.rdoControl);
			this.gpbInfo.Controls.Add(this.rdoComp);
			this.gpbInfo.Controls.Add(this.rdoModule);
			this.gpbInfo.Controls.Add(this.rdoThink);
			this.gpbInfo.Controls.Add(this.rdoSoftWare);
			this.gpbInfo.Location = new System.Drawing.Point(8, 8);
			this.gpbInfo.Name = "gpbInfo";
			this.gpbInfo.Size = new System.Drawing.Size(720, 96);
			this.gpbInfo.TabIndex = 9;
			this.gpbInfo.TabStop = false;
			this.gpbInfo.Text = " 代码信息 ";
			// 
			// txtAuthor
			// 
			this.txtAuthor.Location = new System.Drawing.Point(80, 64);
			this.txtAuthor.Name = "txtAuthor";
			this.txtAuthor.Size = new System.Drawing.Size(152, 21);
			this.txtAuthor.TabIndex = 6;
			this.txtAuthor.Text = "";
			// 
			// lblAuthor
			// 
			this.lblAuthor.Location = new System.Drawing.Point(8, 72);
			this.lblAuthor.Name = "label4";
			this.lblAuthor.Size = new System.Drawing.Size(80, 16);
			this.lblAuthor.TabIndex = 3;
			this.lblAuthor.Text = "来源(作者)：";
			// 
			// txtOS
			// 
			this.txtOS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtOS.Location = new System.Drawing.Point(552, 40);
			this.txtOS.Name = "txtOS";
			this.txtOS.Size = new System.Drawing.Size(160, 21);
			this.txtOS.TabIndex = 5;
			this.txtOS.Text = "";
			// 
			// rdoFunC
			// 
			this.rdoFunC.Checked = true;
			this.rdoFunC.Location = new System.Drawing.Point(320, 64);
			this.rdoFunC.Name = "rdoFunC";
			this.rdoFunC.Size = new System.Drawing.Size(72, 24);
			this.rdoFunC.TabIndex = 7;
			this.rdoFunC.TabStop = true;
			this.rdoFunC.Text = "功能片段";
			// 
			// txtLang
			// 
			this.txtLang.Location = new System.Drawing.Point(80, 40);
			this.txtLang.Name = "txtLang";
			this.txtLang.Size = new System.Drawing.Size(152, 21);
			this.txtLang.TabIndex = 3;
			this.txtLang.Text = "";
			// 
			// lblLang
			// 
			this.lblLang.Location = new System.Drawing.Point(20, 48);
			this.lblLang.Name = "label5";
			this.lblLang.Size = new System.Drawing.Size(72, 23);
			this.lblLang.TabIndex = 3;
			this.lblLang.Text = "代码语言：";
			// 
			// txtTitle
			// 
			this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.txtTitle.Location = new System.Drawing.Point(80, 16);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(400, 21);
			this.txtTitle.TabIndex = 1;
			this.txtTitle.Text = "";
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(44, 21);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(48, 16);
			this.lblTitle.TabIndex = 1;
			this.lblTitle.Text = "标题：";
			// 
			// lblCondition
			// 
			this.lblCondition.Location = new System.Drawing.Point(240, 48);
			this.lblCondition.Name = "lblCondition";
			this.lblCondition.Size = new System.Drawing.Size(72, 23);
			this.lblCondition.TabIndex = 3;
			this.lblCondition.Text = "开发环境：";
			// 
			// txtCondition
			// 
			this.txtCondition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.txtCondition.Location = new System.Drawing.Point(312, 40);
			this.txtCondition.Name = "txtCondition";
			this.txtCondition.Size = new System.Drawing.Size(168, 21);
			this.txtCondition.TabIndex = 4;
			this.txtCondition.Text = "";
			// 
			// lblOS
			// 
			this.lblOS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblOS.Location = new System.Drawing.Point(488, 48);
			this.lblOS.Name = "lblOS";
			this.lblOS.Size = new System.Drawing.Size(72, 16);
			this.lblOS.TabIndex = 3;
			this.lblOS.Text = "操作系统：";
			// 
			// txtKeyWord
			// 
			this.txtKeyWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtKeyWord.Location = new System.Drawing.Point(552, 16);
			this.txtKeyWord.Name = "txtKeyWord";
			this.txtKeyWord.Size = new System.Drawing.Size(160, 21);
			this.txtKeyWord.TabIndex = 2;
			this.txtKeyWord.Text = "";
			// 
			// lblKeyWord
			// 
			this.lblKeyWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblKeyWord.Location = new System.Drawing.Point(496, 24);
			this.lblKeyWord.Name = "label6";
			this.lblKeyWord.Size = new System.Drawing.Size(56, 16);
			this.lblKeyWord.TabIndex = 3;
			this.lblKeyWord.Text = "关键字：";
			// 
			// lblCodeType
			// 
			this.lblCodeType.Location = new System.Drawing.Point(240, 72);
			this.lblCodeType.Name = "label7";
			this.lblCodeType.Size = new System.Drawing.Size(72, 16);
			this.lblCodeType.TabIndex = 3;
			this.lblCodeType.Text = "代码分类：";
			// 
			// rdoControl
			// 
			this.rdoControl.Location = new System.Drawing.Point(400, 64);
			this.rdoControl.Name = "rdoControl";
			this.rdoControl.Size = new System.Drawing.Size(48, 24);
			this.rdoControl.TabIndex = 8;
			this.rdoControl.Text = "控件";
			// 
			// rdoComp
			// 
			this.rdoComp.Location = new System.Drawing.Point(456, 64);
			this.rdoComp.Name = "rdoComp";
			this.rdoComp.Size = new System.Drawing.Size(48, 24);
			this.rdoComp.TabIndex = 9;
			this.rdoComp.Text = "组件";
			// 
			// rdoModule
			// 
			this.rdoModule.Location = new System.Drawing.Point(512, 64);
			this.rdoModule.Name = "rdoModule";
			this.rdoModule.Size = new System.Drawing.Size(48, 24);
			this.rdoModule.TabIndex = 10;
			this.rdoModule.Text = "模块";
			// 
			// rdoThink
			// 
			this.rdoThink.Location = new System.Drawing.Point(568, 64);
			this.rdoThink.Name = "rdoThink";
			this.rdoThink.Size = new System.Drawing.Size(72, 24);
			this.rdoThink.TabIndex = 11;
			this.rdoThink.Text = "设计思想";
			// 
			// rdoSoftWare
			// 
			this.rdoSoftWare.Location = new System.Drawing.Point(648, 64);
			this.rdoSoftWare.Name = "rdoSoftWare";
			this.rdoSoftWare.Size = new System.Drawing.Size(56, 24);
			this.rdoSoftWare.TabIndex = 12;
			this.rdoSoftWare.Text = "软件";
			// 
			// gbInfo
			// 
			this.gbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gbInfo.Controls.Add(this.rtxtFavorCodeRemark);
			this.gbInfo.Location = new System.Drawing.Point(8, 257);
			this.gbInfo.Name = "gbInfo";
			this.gbInfo.Size = new System.Drawing.Size(720, 80);
			this.gbInfo.TabIndex = 4;
			this.gbInfo.TabStop = false;
			this.gbInfo.Text = " 代码点评 ";
			// 
			// rtxtFavorCodeRemark
			// 
			this.rtxtFavorCodeRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.rtxtFavorCodeRemark.Location = new System.Drawing.Point(8, 16);
			this.rtxtFavorCodeRemark.Name = "rtxtFavorCodeRemark";
			this.rtxtFavorCodeRemark.Size = new System.Drawing.Size(704, 56);
			this.rtxtFavorCodeRemark.TabIndex = 14;
			this.rtxtFavorCodeRemark.Text = "";
			this.rtxtFavorCodeRemark.LinkClicked+= new System.Windows.Forms.LinkClickedEventHandler(this.rtxtFavorCodeRemark_LinkClicked);
			// 
			// btnModify
			// 
			this.btnModify.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnModify.Location = new System.Drawing.Point(564, 345);
			this.btnModify.Name = "btnModify";
			this.btnModify.TabIndex = 7;
			this.btnModify.Text = "保存(&S)";
			this.btnModify.Click+= new System.EventHandler(this.btnModify_Click);
			// 
			// gbShowDetail
			// 
			this.gbShowDetail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top));
			this.gbShowDetail.Controls.Add(this.rtxtFavorCodeShow);
			this.gbShowDetail.Location = new System.Drawing.Point(8, 104);
			this.gbShowDetail.Name = "gbShowDetail";
			this.gbShowDetail.Size = new System.Drawing.Size(720, 144);
			this.gbShowDetail.TabIndex = 2;
			this.gbShowDetail.TabStop = false;
			this.gbShowDetail.Text = " 显示代码 ";
			// 
			// rtxtFavorCodeShow
			// 
			this.rtxtFavorCodeShow.AllowDrop = true;
			this.rtxtFavorCodeShow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top));
			this.rtxtFavorCodeShow.Location = new System.Drawing.Point(8, 16);
			this.rtxtFavorCodeShow.Name = "rtxtFavorCodeShow";
			this.rtxtFavorCodeShow.Size = new System.Drawing.Size(704, 120);
			this.rtxtFavorCodeShow.TabIndex = 13;
			this.rtxtFavorCodeShow.Text = "";
			this.rtxtFavorCodeShow.LinkClicked+= new System.Windows.Forms.LinkClickedEventHandler(this.rtxtFavorCodeShow_LinkClicked);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnDelete.Location = new System.Drawing.Point(652, 345);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.TabIndex = 8;
			this.btnDelete.Text = "删除(&D)";
			this.btnDelete.Click+= new System.EventHandler(this.btnDelete_Click);
			// 
			// mnuNetBackup
			// 
			this.mnuNetBackup.Index = 5;
			this.mnuNetBackup.Text = "备份目录树(&Backup)";
			this.mnuNetBackup.Click+= new System.EventHandler(this.mnuNetBackup_Click);
			// 
			// mnuNetSeparator2
			// 
			this.mnuNetSeparator2.Index = 6;
			this.mnuNetSeparator2.Text = "-";
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(936, 457);
			this.Controls.Add(this.pelRight);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.pelLeft);
			this.Controls.Add(this.tbarMainForm);
			this.Controls.Add(this.statusInfo);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "Default";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CodePlus";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load+= new System.EventHandler(this.MainForm_Load);
			this.Closed+= new System.EventHandler(this.MainForm_Closed);
			((System.ComponentModel.ISupportInitialize)(this.sbpStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpUserInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpAuthorInfo)).EndInit();
			this.pelLeft.ResumeLayout(false);
			this.tabLeftTree.ResumeLayout(false);
			this.tapDefaultTree.ResumeLayout(false);
			this.tapCodeOnNet.ResumeLayout(false);
			this.pelRight.ResumeLayout(false);
			this.tabCMain.ResumeLayout(false);
			this.tabPTableInfo.ResumeLayout(false);
			this.pnlSource.ResumeLayout(false);
			this.pnlColumns.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgColumnsInfo)).EndInit();
			this.tabPGenProc.ResumeLayout(false);
			this.gbSelectWhichToGen.ResumeLayout(false);
			this.gbTableInfo.ResumeLayout(false);
			this.gbKeyCol.ResumeLayout(false);
			this.grBForGenProc.ResumeLayout(false);
			this.tabPGenBaseClass.ResumeLayout(false);
			this.gbGenPresentation.ResumeLayout(false);
			this.gbModelClass.ResumeLayout(false);
			this.gbDbVersion.ResumeLayout(false);
			this.gbClassName.ResumeLayout(false);
			this.gbClassInfo.ResumeLayout(false);
			this.gbGenBase.ResumeLayout(false);
			this.gbClassDbInfo.ResumeLayout(false);
			this.gbColList.ResumeLayout(false);
			this.tabPFavorCode.ResumeLayout(false);
			this.gpbInfo.ResumeLayout(false);
			this.gbInfo.ResumeLayout(false);
			this.gbShowDetail.ResumeLayout(false);
			this.ResumeLayout(false);

		}
#endregion

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop on this form; Windows Forms needs the STA thread attribute for
			// dialogs, clipboard and drag-and-drop.
			System.Windows.Forms.Application.Run(new MainForm());
		}

		#region About Events

		/// <summary>
		/// Starts in snippet mode by inserting the favorite-code page at position 0. Because the
		/// strip starts on index 0, switching the left tab to the snippet tree raises
		/// tabLeftTree_SelectedIndexChanged, which runs OpenFavorCode and loads the catalog. The
		/// article buttons stay disabled until a code entry is selected.
		/// </summary>
		private void MainForm_Load(object sender,EventArgs e) //Load Form
		{
			this.sbpStatus.Text="正在系统初始化...";
			workMode= WorkMode.初始化;
			this.EnableArticleButtons(false);
			this.lblDate.Visible=false;
			this.IsLoggedIn=false;
			this.ShowTabPage(this.tabCMain,tabPFavorCode,0,true);
			workMode=WorkMode.常用代码;
			tabLeftTree.SelectedTab=this.tapCodeOnNet;

		}

		/// <summary>
		/// Disposes both trees first; the finally makes the form's own Dispose run even if one of
		/// them throws.
		/// </summary>
		private void MainForm_Closed(object sender,EventArgs e)//About Close
		{
			try
			{
				tvDbTree.Dispose();
				xmlTree.Dispose();
			}
			finally{this.Dispose(true);}
		}

		#endregion

		#region  DefineFunctions

		/// <summary>
		/// Switches to snippet mode by removing the three database pages and inserting the
		/// favorite-code page first. The catalog is read from disk only when the tree is empty or
		/// reload is true, so returning to this tab keeps the tree as it was.
		/// </summary>
		private void OpenFavorCode( bool reload ) //OpencCommonCode
		{
			this.sbpStatus.Text="正在打开常用代码...";
			workMode=WorkMode.常用代码;
			this.ShowTabPage(tabCMain,tabPTableInfo,0,false);
			this.ShowTabPage(tabCMain,tabPGenProc,1,false);
			this.ShowTabPage(tabCMain,tabPGenBaseClass,2,false);
			this.ShowTabPage(tabCMain,tabPFavorCode,0,true);
			if(xmlTree.Nodes.Count==0|| reload ) {this.LoadCodeCatalog();}
			this.EnableArticleButtons(false);
			this.sbpStatus.Text="准备就绪!";
		}

		/// <summary>
		/// Switches to database mode. When the config value LinkLocalSQLServer is the string "true"
		/// and no sqlservr process is found, it shows a message and returns without changing
		/// anything. The server tree is built only once unless reload is set; label editing is then
		/// turned off and the refresh menu becomes the tree's context menu.
		/// </summary>
		private void OpenDbConnection( bool reload) //OpenDBConnect
		{
			if(AppConfig.GetConfigValue("LinkLocalSQLServer")=="true" && this.IsSqlServerRunning()==false)
			{
				MessageBox.Show("您电脑上没有安装SQLServer!请先选择或运行SQLServer再进行本操作，谢谢");
				return;
			}
			this.sbpStatus.Text="正在打开数据库连接...";
			workMode = WorkMode.自动生成;
			if(this.tvDbTree.Nodes.Count== 0 || reload) {this.LoadDatabaseTree(tvDbTree);}
			this.ShowTabPage(tabCMain,tabPTableInfo,0,true);
			this.ShowTabPage(tabCMain,tabPGenProc,1,true);
			this.ShowTabPage(tabCMain,tabPGenBaseClass,2,true);
			this.ShowTabPage(tabCMain,tabPFavorCode,0,false);
			tvDbTree.LabelEdit=false;
			tvDbTree.ContextMenu=this.mnMain;
			this.sbpStatus.Text="准备就绪!";
		}

		/// <summary>
		/// Adds or removes page on tabControl. To show a page not yet present, index is its insert
		/// position: the pages from index onward are taken off, page is appended, and they are put
		/// back. Example: pages [A,B,C], index 1 and page P give [A,P,B,C]. An index at or past the
		/// page count, or a negative index, simply appends. Showing a page already present, or
		/// hiding one that is absent, does nothing.
		/// </summary>
		private void ShowTabPage( System.Windows.Forms.TabControl tabControl , System.Windows.Forms.TabPage page, int index , bool show)
		{
			if(show==true)
			{
				if(!tabControl.TabPages.Contains(page))
				{
					if(index>-1)
					{
						// Keeps each removed page at its old index, so the re-add loop restores
						// their order.
						System.Windows.Forms.TabPage[] pages=new System.Windows.Forms.TabPage[tabControl.TabPages.Count];
						for(int i=index;i<pages.Length;i++)
						{
							pages[i]=tabControl.TabPages[index];
							tabControl.TabPages.RemoveAt(index);
						}
					
						tabControl.TabPages.Add(page);
						for(int i=index;i<pages.Length;i++)
						{
							tabControl.TabPages.Add(pages[i]);
						}
					}
					else
					{
						tabControl.TabPages.Add(page);
					}
				}
			}
			else
			{
				if(tabControl.TabPages.Contains(page))
				{
					tabControl.TabPages.Remove(page);
				}
			}
		}

		/// <summary>
		/// Callable from any thread. Off the UI thread the assignment is marshalled through Invoke,
		/// which blocks until the UI thread runs it; CheckNewVersion depends on this.
		/// </summary>
		public void SetStatusText(string text) //SatusChange
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(delegate { this.sbpStatus.Text=text; }));
				return;
			}
			this.sbpStatus.Text=text;
		}

		/// <summary>
		/// Turns each database row into a node with three fixed child labels for tables, views and
		/// procedures. tvDbTree_AfterSelect and RefreshSelectedNode match these labels by text to
		/// load children on demand, so changing them here stops that loading.
		/// </summary>
		private void LoadDatabaseTree( System.Windows.Forms.TreeView tree) //LoadTree
		{
			SchemaReader schemaReader=new SchemaReader();
			this.sbpStatus.Text="得到数据库列表!";
			SqlDataReader reader=schemaReader.GetDatabases();
			this.sbpStatus.Text="完毕!";
			while(reader.Read())
			{
				System.Windows.Forms.TreeNode node=new System.Windows.Forms.TreeNode(reader["DATABASE_NAME"].ToString());
				node.Nodes.Add("表");
				node.Nodes.Add("视图");
				node.Nodes.Add("存储过程");
				tree.Nodes.Add(node);
			}
			reader.Close();
			
			this.sbpStatus.Text="数据库准备就绪!";
		}

		/// <summary>
		/// Checks only for a local process named sqlservr; it does not try a connection.
		/// </summary>
		private bool IsSqlServerRunning()
		{
			if(System.Diagnostics.Process.GetProcessesByName("sqlservr").Length==0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Adds one child per row's name column under parentNode. RefreshSelectedNode clears the
		/// node first, because otherwise the names would be added twice.
		/// </summary>
		private void LoadTables( string database,TreeNode parentNode)
		{
			SchemaReader schemaReader=new SchemaReader();
			this.sbpStatus.Text="取回所有表的列表";
			SqlDataReader reader=schemaReader.GetTables(database);
			this.sbpStatus.Text="完毕!";
			while(reader.Read())
			{
				parentNode.Nodes.Add(reader["name"].ToString());
			}
			reader.Close();
			this.sbpStatus.Text="准备就绪!";
		}


		/// <summary>
		/// Same pattern as LoadTables, for views.
		/// </summary>
		private void LoadViews( string database,TreeNode parentNode) 
		{
			this.sbpStatus.Text="取回所有视图的列表";
			SchemaReader schemaReader=new SchemaReader();
			SqlDataReader reader=schemaReader.GetViews(database);
			this.sbpStatus.Text="完毕!";
			while(reader.Read())
			{
				parentNode.Nodes.Add(reader["name"].ToString());
			}
			reader.Close();
			this.sbpStatus.Text="准备就绪!";
		}

		/// <summary>
		/// Same pattern as LoadTables, for stored procedures.
		/// </summary>
		private void LoadProcedures( string database,TreeNode parentNode)
		{
			this.sbpStatus.Text="取回所有存储过程的列表";
			SchemaReader schemaReader=new SchemaReader();
			SqlDataReader reader=schemaReader.GetProcedures(database);
			this.sbpStatus.Text="完毕!";
			while(reader.Read())
			{
				parentNode.Nodes.Add(reader["name"].ToString());
			}
			reader.Close();
			this.sbpStatus.Text="准备就绪!";
		}


		/// <summary>
		/// Drives the database tree by the selected node's text and depth. A category label with no
		/// children is filled from the database named by its parent, and the child count is added
		/// to the title; an already loaded category only gets the count. Any other childless node
		/// is treated as an object three levels down, so node.Parent.Parent names its database.
		/// Database nodes always hold the three labels, so selecting one only updates the title.
		/// Schema errors go to a message box instead of propagating.
		/// </summary>
		private void tvDbTree_AfterSelect( object sender, TreeViewEventArgs e)//A tree node was selected    
		{
			TreeNode node=tvDbTree.SelectedNode;
			this.Text="CodePlus - ["+node.Text+"]";
			if((node.Text=="表" && node.GetNodeCount(true) !=0) ||( node.Text=="视图" && node.GetNodeCount(true) !=0) ||( node.Text=="存储过程" && node.GetNodeCount(true) !=0) )
			{
				this.Text=this.Text+" 数量:"+node.Nodes.Count+"个";
			}
		
			try
			{
				// A category whose database has none of that kind stays empty, so each later
				// selection queries it again.
				if(node.Text=="表" && node.GetNodeCount(true)==0) 
				{
					this.LoadTables(node.Parent.Text,node);
					tvDbTree.Refresh();
					this.Text=this.Text+" 数量:"+node.Nodes.Count+"个";
				}
				else if(node.Text=="视图" && node.GetNodeCount(true)==0) 
				{
					this.LoadViews(node.Parent.Text,node);
					tvDbTree.Refresh();
					this.Text=this.Text+" 数量:"+node.Nodes.Count+"个";
				}
				else if(node.Text=="存储过程" && node.GetNodeCount(true)==0) 
				{
					this.LoadProcedures(node.Parent.Text,node);
					tvDbTree.Refresh();
					this.Text=this.Text+" 数量:"+node.Nodes.Count+"个";
				}
				else if(node.GetNodeCount(true)==0 && node.Text!="表" &node.Text!="视图" &node.Text!="存储过程")
				{

					// Only views and procedures fetch source text; for a table the source box
					// keeps whatever it last showed.
					if(node.Parent.Text=="存储过程" || node.Parent.Text=="视图")
					{
						SchemaReader schemaReader=new SchemaReader();
						rtxtViewSource.Text=schemaReader.GetProcedureText(node.Parent.Parent.Text,node.Text);
					}
					this.ShowTableInfo(node.Parent.Parent.Text,node.Text);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("读取数据库信息出错：\n"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void mnuMainRefresh_Click(object sender,EventArgs e)//Refresh
		{
			this.RefreshSelectedNode();
		}

		/// <summary>
		/// Acts only in 自动生成 mode and only when a category label is selected. Its children are
		/// cleared before reloading so entries are not duplicated, and the database box is updated
		/// from the parent node. Object and database nodes are left alone.
		/// </summary>
		private void RefreshSelectedNode() 
		{
			if(workMode == WorkMode.自动生成)
			{
				TreeNode node=tvDbTree.SelectedNode;
				if(node.Text=="表")
				{
					node.Nodes.Clear();
					this.txtCurrentDB.Text=node.Parent.Text;
					this.LoadTables(node.Parent.Text,node);
				}
				else if(node.Text=="视图")
				{
					node.Nodes.Clear();
					this.txtCurrentDB.Text=node.Parent.Text;
					this.LoadViews(node.Parent.Text,node);
				}
				else if(node.Text=="存储过程")
				{
					node.Nodes.Clear();
					this.txtCurrentDB.Text=node.Parent.Text;
					this.LoadProcedures(node.Parent.Text,node);
				}
			}
		}

		/// <summary>
		/// LoadColumns must run before the two bind calls, because it replaces the columnList they
		/// bind. The table and database names go to both generator pages, and the model class name
		/// is reset for each new object.
		/// </summary>
		private void ShowTableInfo( string database, string table)
		{
			this.txtCurrentTable.Text=table;
			this.LoadColumns(database,table);
			this.txtCurrentDB.Text=database;
			this.txtCurrentDataBase.Text=database;
			this.txtCurrentTable.Text=table;
			this.txtCurrentTb.Text=table;
			this.BindKeyColumns(database,table);
			this.BindColumnList(database,table);
			this.txtModelClassName.Text=string.Empty;
		}

		private void BindKeyColumns( string database, string table) 
		{
			// Shows and returns each column's Name from the shared columnList.
			this.chklKeyCol.DataSource=this.columnList;
			this.chklKeyCol.DisplayMember="Name";
			this.chklKeyCol.ValueMember="Name";
		}

		private void BindColumnList( string database,string table)
		{
			this.chklColList.DataSource=this.columnList;
			this.chklColList.DisplayMember="Name";
			this.chklColList.ValueMember="Name";
		}
		
		/// <summary>
		/// Asks the schema reader for the columns of table. A null result is handled as the
		/// column-count limit: the grid is emptied, the caption states the limit, and the source
		/// box shows a notice built with DonationForm.GetProcessorHash(). When a list comes back, a
		/// leftover notice, recognised by its opening text, is cleared from the source box, while
		/// other source text is kept.
		/// </summary>
		private void LoadColumns( string database, string table)
		{
			SchemaReader schemaReader=new SchemaReader();
			columnList=schemaReader.GetColumns(database,table);
			if(columnList!=null)
			{
				this.dgColumnsInfo.DataSource=columnList;
				this.dgColumnsInfo.CaptionText=table+"的字段/参数属性";
				this.dgColumnsInfo.CaptionForeColor=Color.White;
				if(rtxtViewSource.Text.StartsWith("个人版唯一"))
				{
					this.rtxtViewSource.Text=String.Empty;
				}
			}
			else
			{
				this.dgColumnsInfo.DataSource=null;
				this.dgColumnsInfo.CaptionText=table+"的字段超过了15个！";
				this.dgColumnsInfo.CaptionForeColor=Color.LightGreen;
				rtxtViewSource.Text="个人版唯一限制是不能对超过15个字段的表或视图进行自动生成操作。\n"+"您可以很方便地通过捐赠或购买正式版解除一切限制。\n"+"您的使用序列号是："+DonationForm.GetProcessorHash()+"\n价格：\n捐赠(个人):您看着给(限最多3licenses)\n购买(企业):100元/5licenses。\n更详细说明请见http://www.product-home.example 。";
			}
		}



		/// <summary>
		/// Builds one script from the checked boxes in a fixed order: insert, update, delete,
		/// select, select to XML, exists. Every piece after the first is preceded by a go line, so
		/// the result runs as separate batches. For example, with insert and delete checked the box
		/// holds the insert text, then \ngo\n\n, then the delete text. All builders get the checked
		/// key columns, the current table and the table description; with nothing checked the box
		/// ends empty.
		/// </summary>
		private void btnGenBaseProc_Click(object sender, System.EventArgs e) //GenerateProc
		{
			SqlCodeGenerator generator=new SqlCodeGenerator();
			rtxtGenedProc.Text=String.Empty;
			if(chkGenCreate.Checked)
			{
				if(rtxtGenedProc.Text.Length>0)
				{
					rtxtGenedProc.Text+="\ngo\n\n";
				}
				// Assigns instead of appending; the box was just cleared, so this is always the
				// first piece.
				rtxtGenedProc.Text=generator.BuildInsertProcedure(chklKeyCol,txtCurrentTable.Text,rtxtTableInfo.Text);
			}
			if(chkGenModify.Checked)
			{
				if(rtxtGenedProc.Text.Length>0)
				{
					rtxtGenedProc.Text+="\ngo\n\n";
				}
				rtxtGenedProc.Text+=generator.BuildUpdateProcedure(chklKeyCol,txtCurrentTable.Text,rtxtTableInfo.Text);
			}
			if(chkGenDelete.Checked)
			{
				if(rtxtGenedProc.Text.Length>0)
				{
					rtxtGenedProc.Text+="\ngo\n\n";
				}
				rtxtGenedProc.Text+=generator.BuildDeleteProcedure(chklKeyCol,txtCurrentTable.Text,rtxtTableInfo.Text);
			}
			if(chkGenSelect.Checked)
			{
				if(rtxtGenedProc.Text.Length>0)
				{
					rtxtGenedProc.Text+="\ngo\n\n";
				}
				rtxtGenedProc.Text+=generator.BuildSelectInfoProcedure(chklKeyCol,txtCurrentTable.Text,rtxtTableInfo.Text);
			}
			if(chkGenSelectXml.Checked)
			{
				if(rtxtGenedProc.Text.Length>0)
				{
					rtxtGenedProc.Text+="\ngo\n\n";
				}
				rtxtGenedProc.Text+=generator.BuildSelectXmlProcedure(chklKeyCol,txtCurrentTable.Text,rtxtTableInfo.Text);
			}
			if(chkGenExist.Checked)
			{
				if(rtxtGenedProc.Text.Length>0)
				{
					rtxtGenedProc.Text+="\ngo\n\n";
				}
				rtxtGenedProc.Text+=generator.BuildCheckExistProcedure(chklKeyCol,txtCurrentTable.Text,rtxtTableInfo.Text);
			}
		}

		/// <summary>
		/// Runs the whole generated text against the database shown in the info box. A false result
		/// from TryExecute is reported as a syntax error or an existing object.
		/// </summary>
		private void btnSaveToDB_Click(object sender, System.EventArgs e)
		{
			SchemaReader schemaReader=new SchemaReader();
			if(schemaReader.TryExecute(rtxtGenedProc.Text,txtCurrentDB.Text))
			{
				MessageBox.Show("执行成功！\n");
			}
			else
			{
				MessageBox.Show("语法错误，或数据库中已经存在相同对象，执行失败！");
			}
		}
		
		#endregion

		#region CodeGen.cs

		private void rtxtViewSource_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e) 
		{
			// Opens the clicked link with the shell's default handler.
			System.Diagnostics.Process.Start(e.LinkText);
		}


		/// <summary>
		/// Builds C# source from the checked column list. Version 2 needs a model class name, so
		/// without one only a note is written and nothing is generated. A non-empty class name
		/// wraps the output in a class whose summary comes from the class description box, with the
		/// closing brace added at the end; without a name only members are produced. The version
		/// argument is 1 when v1.0 is checked and 2 otherwise, and the cache flag comes from
		/// chkCachedPrams.
		/// </summary>
		private void btnGenClass_Click(object sender, System.EventArgs e) 
		{
			if(rdoVer2.Checked==true && txtModelClassName.Text==string.Empty)
			{
				rtxtGenClass.Text="\n\t///如果采用Database.cs V2.0，则必须设定其对应Model类的类名，可设置成形如EVEIP.CodePlus.Model.DbInfo。";
				return;
			}

			SqlCodeGenerator generator=new SqlCodeGenerator();
			rtxtGenClass.Text=string.Empty;
			if(txtGenClassName.Text.Length!=0)
			{
				rtxtGenClass.Text="/// <summary>\n///"+rtxtClassInfo.Text+"\n/// </summary>\npublic class "+txtGenClassName.Text+"\n{";
			}
			if(chkGenClassConstructor.Checked)
			{
				rtxtGenClass.Text+=generator.BuildConstructor(chklColList,txtGenClassName.Text,txtModelClassName.Text,rdoVer1.Checked==true?1:2);
			}
			if(chkGenClassMember.Checked)
			{
				rtxtGenClass.Text+=generator.BuildFieldsAndProperties(chklColList);
			}
			if(chkGenClassCreate.Checked)
			{
				rtxtGenClass.Text+=generator.BuildCreateMethods(chklColList,txtCurrentTable.Text,txtGenClassName.Text,rtxtClassInfo.Text,txtModelClassName.Text,rdoVer1.Checked==true?1:2,chkCachedPrams.Checked);
			}
			if(chkGenClassDelete.Checked)
			{
				rtxtGenClass.Text+=generator.BuildDeleteMethods(chklColList,txtCurrentTable.Text,txtGenClassName.Text,rtxtClassInfo.Text,rdoVer1.Checked==true?1:2,chkCachedPrams.Checked);
			}
			if(chkGenClassModify.Checked)
			{
				rtxtGenClass.Text+=generator.BuildUpdateMethods(chklColList,txtCurrentTable.Text,txtGenClassName.Text,rtxtClassInfo.Text,txtModelClassName.Text,rdoVer1.Checked==true?1:2,chkCachedPrams.Checked);
			}
			if(chkGenClassSelect.Checked)
			{
				rtxtGenClass.Text+=generator.BuildSelectMethods(chklColList,txtCurrentTable.Text,txtGenClassName.Text,rtxtClassInfo.Text,rdoVer1.Checked==true?1:2,chkCachedPrams.Checked);
			}
			if(chkGenClassInit.Checked)
			{
				rtxtGenClass.Text+=generator.BuildInitMethods(chklColList,txtCurrentTable.Text,txtGenClassName.Text,rtxtClassInfo.Text,txtModelClassName.Text,rdoVer1.Checked==true?1:2,chkCachedPrams.Checked);
			}
			if(chkGenClassIsExist.Checked)
			{
				rtxtGenClass.Text+=generator.BuildExistsMethods(chklColList,txtCurrentTable.Text,txtGenClassName.Text,rtxtClassInfo.Text,rdoVer1.Checked==true?1:2,chkCachedPrams.Checked);
			}
			if(chkGenSelectToDataSet.Checked)
			{
				rtxtGenClass.Text+=generator.BuildSelectDataSetMethods(chklColList,txtCurrentTable.Text,txtGenClassName.Text,rtxtClassInfo.Text,rdoVer1.Checked==true?1:2,chkCachedPrams.Checked);
			}
			if(chkGenSelectToXmlReader.Checked)
			{
				rtxtGenClass.Text+=generator.BuildSelectXmlMethods(chklColList,txtCurrentTable.Text,txtGenClassName.Text,rtxtClassInfo.Text,rdoVer1.Checked==true?1:2,chkCachedPrams.Checked);
			}
			if(chkGenClassSelectToArrayList.Checked)
			{
				// With version 1 the list method needs a class name, so a note replaces it when
				// the name is empty.
				if(txtGenClassName.Text==string.Empty && rdoVer1.Checked==true)
				{
					rtxtGenClass.Text+="\n\t///在Database.cs 为 V1.0时，生成SelectToArrayList需要初始化类名，请先设置类名后再试！";
				}
				else
				{
					rtxtGenClass.Text+=generator.BuildSelectListMethods(chklColList,txtCurrentTable.Text,txtGenClassName.Text,rtxtClassInfo.Text,txtModelClassName.Text,rdoVer1.Checked==true?1:2,chkCachedPrams.Checked);
				}
			}
			if(chkGenPresRWDataSource.Checked)
			{
				rtxtGenClass.Text+=generator.BuildDataSourceProperty(chklColList,txtModelClassName.Text);
			}
			if(chkGenDataPage.Checked)
			{
				rtxtGenClass.Text+=generator.BuildAspxTable(chklColList,txtModelClassName.Text);
			}
			if(chkGenSetValue.Checked)
			{
				rtxtGenClass.Text+=generator.BuildFillControls(chklColList,txtModelClassName.Text);
			}
			if(txtGenClassName.Text.Length!=0)
			{
				rtxtGenClass.Text=rtxtGenClass.Text+"\n}";
			}
		}
		
		#endregion

		#region 
		/// <summary>
		/// Clears the catalog tree, reloads it from its XML file and leaves label editing off.
		/// </summary>
		private void LoadCodeCatalog()
		{
			xmlTree.Nodes.Clear();
			xmlTree.Xmlfile=@"\Data\CodeCatalog.xml";
			xmlTree.Load();
			xmlTree.LabelEdit=false;
			this.SetStatusText("常用代码载入完毕！");

		}

		/// <summary>
		/// Empties the text fields and the hidden Id; the type radio buttons and the date label
		/// keep their state.
		/// </summary>
		private void ClearArticleFields()
		{
			txtAuthor.Text=string.Empty;
			txtLang.Text=string.Empty;
			rtxtFavorCodeRemark.Text=string.Empty;
			rtxtFavorCodeShow.Text=string.Empty;
			lblCodeId.Text=string.Empty;
			this.txtCondition.Text=string.Empty;
			this.txtKeyWord.Text=string.Empty;
			this.txtOS.Text=string.Empty;
			this.txtTitle.Text=string.Empty;
		}

		/// <summary>
		/// Writes the current catalog tree to a file the user chooses; cancelling does nothing.
		/// </summary>
		private void mnuNetBackup_Click(object sender, System.EventArgs e) 
		{
			saveFileDialog.Filter="XML文件(*.xml)|*.xml|所有文件(*.*)|*.*";
			saveFileDialog.DefaultExt=".xml";
			if(saveFileDialog.ShowDialog(this)==DialogResult.OK)
			{
				xmlTree.SaveTree(saveFileDialog.FileName);
			}
		}


		/// <summary>
		/// Callers enable the Save and Delete buttons only while a code entry, not a folder, is
		/// selected.
		/// </summary>
		private void EnableArticleButtons( bool enabled )
		{
			btnDelete.Enabled=enabled;
			btnModify.Enabled=enabled;
			
		}


		/// <summary>
		/// Reads Data\&lt;articleId&gt;.xml under the startup folder with the system default
		/// encoding. The Article start tag fills the header fields and maps Type 1 to 6 onto a
		/// radio button; any other value selects the snippet button. GetSelectedType writes the
		/// same numbering back. External resources are not resolved and the DTD is ignored, and the
		/// reader is closed even when parsing fails.
		/// </summary>
		private void LoadArticle(string articleId) 
		{
			System.IO.StreamReader streamReader=new System.IO.StreamReader(Application.StartupPath+@"\Data\" +articleId+".xml",System.Text.Encoding.Default);
			System.Xml.XmlTextReader reader=new XmlTextReader(streamReader);
			reader.XmlResolver=null;
			reader.DtdProcessing=DtdProcessing.Ignore;
			try
			{
				while(reader.Read())
				{
					if(reader.NodeType==XmlNodeType.Element && reader.Name== "Article")
					{
						lblCodeId.Text=reader.GetAttribute("Id");
						txtCondition.Text=reader.GetAttribute("Condition");
						txtKeyWord.Text=reader.GetAttribute("KeyWords");
						txtLang.Text=reader.GetAttribute("Lang");
						txtOS.Text=reader.GetAttribute("OS");
						txtTitle.Text=reader.GetAttribute("Title");
						txtAuthor.Text=reader.GetAttribute("UserName");
						lblDatetime.Text =reader.GetAttribute("Datetime");
						switch(reader.GetAttribute("Type"))
						{
							case "1":
								rdoComp.Checked=true;
								break;
							case "2":
								rdoControl.Checked=true;
								break;
							case "3":
								rdoFunC.Checked=true;
								break;
							case "4":
								rdoModule.Checked=true;
								break;
							case "5":
								rdoThink.Checked=true;
								break;
							case "6":
								rdoSoftWare.Checked =true;
								break;
							default:
								rdoFunC.Checked=true;
								break;
	                    }
						// Skips the end check below, because at the start tag the name is also
						// Article and the loop would stop before Content and Info are read.
						continue;
					}
					else if(reader.NodeType==XmlNodeType.Element)
					{
						switch(reader.Name==null?String.Empty:reader.Name)
						{
							case "Content":
								// ReadString leaves the reader on the element's end tag, so the
								// next Read moves to the following node.
								rtxtFavorCodeShow.Text=reader.ReadString();
								break;
							case "Info":
								rtxtFavorCodeRemark.Text=reader.ReadString();
								break;
						}
					}
					// Reached for the Article end tag, since the start tag took the continue
					// above.
					if(reader.Name=="Article")
					{
						break;
					}
				}
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// For a code entry, makes sure its file exists before loading it; CreateArticleFile checks
		/// under the Data folder and leaves an existing file untouched. A folder node disables the
		/// buttons and clears the fields instead.
		/// </summary>
		private void xmlTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) 
		{
			if(!this.xmlTree.SelectedCatalogInfo.IsCatalog && !System.IO.File.Exists(this.xmlTree.SelectedCatalogInfo.Id+".xml"))
			{
				this.CreateArticleFile(xmlTree.SelectedCatalogInfo.Id,xmlTree.SelectedCatalogInfo.Id+".xml");
			}
			if(!this.xmlTree.SelectedCatalogInfo.IsCatalog)
			{
				this.EnableArticleButtons(true);
				this.LoadArticle(this.xmlTree.SelectedCatalogInfo.Id);
				this.lblDate.Visible=true;
				this.lblDatetime.Visible=true;
			}
			else
			{
				this.EnableArticleButtons(false);
				this.ClearArticleFields();
				this.lblDatetime.Visible=false;
				this.lblDate.Visible=false;
			}

		}

		/// <summary>
		/// Writes the entry as XML, overwriting Data\&lt;fileId&gt;.xml. Attribute values are
		/// escaped with SecurityElement.Escape. Any ]]&gt; inside Content or Info is split across
		/// two CDATA sections so the text reads back unchanged; for example a]]&gt;b becomes
		/// a]]]]&gt;&lt;![CDATA[&gt;b. A null Content or Info becomes empty through the
		/// concatenation, and carriage returns separate the elements.
		/// </summary>
		public void SaveArticle(ArticleInfo article,string fileId)
		{
			System.Text.StringBuilder builder=new System.Text.StringBuilder();
			builder.Append("<?xml version=\"1.0\" encoding=\"gb2312\"?>");
			builder.Append(Convert.ToChar(13));
			builder.AppendFormat("<Article Id=\"{0}\" Title=\"{1}\"",System.Security.SecurityElement.Escape(article.Id),System.Security.SecurityElement.Escape(article.Title));
			builder.AppendFormat(" Lang=\"{0}\" Condition=\"{1}\" OS=\"{2}\" KeyWords=\"{3}\"",System.Security.SecurityElement.Escape(article.Lang),System.Security.SecurityElement.Escape(article.Condition),System.Security.SecurityElement.Escape(article.OS),System.Security.SecurityElement.Escape(article.KeyWords));
			builder.AppendFormat(" Type=\"{0}\" Estimate=\"{1}\" UserName=\"{2}\" Datetime=\"{3}\"",article.Type.ToString(),article.Estimate.ToString(),System.Security.SecurityElement.Escape(article.UserName),System.Security.SecurityElement.Escape(article.Datetime));
			builder.Append(">"+Convert.ToChar(13));
			builder.AppendFormat("<Content><![CDATA[{0}]]></Content>",(article.Content+string.Empty).Replace("]]>","]]]]><![CDATA[>"));
			builder.Append(Convert.ToChar(13));
			builder.AppendFormat("<Info><![CDATA[{0}]]></Info>",(article.Info+string.Empty).Replace("]]>","]]]]><![CDATA[>"));
			builder.Append(Convert.ToChar(13));
			builder.AppendFormat("<Appraisal><![CDATA[{0}]]></Appraisal></Article>",article.Appraisal);
			System.IO.StreamWriter writer=new System.IO.StreamWriter(Application.StartupPath+@"\Data\"+fileId+".xml",false,System.Text.Encoding.Default);
			writer.Write(builder);
			writer.Flush();
			writer.Close();
		}
		
		/// <summary>
		/// Creates the Data folder if needed, then writes a stub entry titled 新文件 and dated today
		/// in long date format. The existence check uses fileName, but the file is written as
		/// articleId plus .xml, so callers pass articleId plus .xml as fileName. Returns false
		/// without writing when the file already exists.
		/// </summary>
		public bool CreateArticleFile(string articleId,string fileName)
		{
			if(! System.IO.Directory.Exists(Application.StartupPath+@"\Data"))
			{
				System.IO.Directory.CreateDirectory(Application.StartupPath+@"\Data");
			}
			if(!System.IO.File.Exists(Application.StartupPath+@"\Data\"+fileName))
			{
				ArticleInfo article=new ArticleInfo();
				article.Id=articleId;
				article.Title="新文件";
				article.Datetime=DateTime.Today.ToString("D"); 
				this.SaveArticle(article,articleId);
			}
			else
			{
				return false;
			}
			return true;
		}

		private void btnModify_Click(object sender, System.EventArgs e) 
		{
			this.SaveCurrentArticle();
			MessageBox.Show("修改成功！");
		}

		/// <summary>
		/// Rebuilds the entry from the form and overwrites its file, so fields not shown on the
		/// form are reset: Appraisal is always empty and Estimate is 0. The Id comes from the
		/// hidden label that LoadArticle fills, and the tree node is then renamed to the new title.
		/// </summary>
		private void SaveCurrentArticle()
		{
			ArticleInfo article=new ArticleInfo();
			article.Id=this.lblCodeId.Text;
			article.Appraisal=string.Empty;
			article.UserName=this.txtAuthor.Text;
			article.Condition=this.txtCondition.Text;
			article.Content=rtxtFavorCodeShow.Text;
			article.Datetime=this.lblDatetime.Text;
			article.Estimate=0;
			article.Info=rtxtFavorCodeRemark.Text;
			article.KeyWords=this.txtKeyWord.Text;
			article.Lang=this.txtLang.Text;
			article.OS=this.txtOS.Text;
			article.Title=this.txtTitle.Text;
			article.Type=this.GetSelectedType();
			this.SaveArticle(article,article.Id);
			this.xmlTree.ChangeSelectedNodeText(article.Title);
		}

		/// <summary>
		/// Maps the checked radio button to the stored type number; 3 is also the result when none
		/// is checked.
		/// </summary>
		private int GetSelectedType()
		{
			if(this.rdoComp.Checked)
			{
				return 1;//组件
			}
			else if(this.rdoControl.Checked)
			{
				return 2;//控件
			}
			else if(this.rdoFunC.Checked)
			{
				return 3;//功能片段
			}
			else if(this.rdoModule.Checked)
			{
				return 4;//模块
			}
			else if(this.rdoThink.Checked)
			{
				return 5;//设计思想
			}
			else if(this.rdoSoftWare.Checked)
			{
				return 6;//软件
			}
			return 3;
		}

		/// <summary>
		/// Reads the Id before DeleteNode, since the selection changes afterwards. A failure to
		/// delete the file is swallowed, and the success message appears either way.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e) 
		{
			string articleId= this.xmlTree.SelectedCatalogInfo.Id;
			this.xmlTree.DeleteNode();
			try
			{
				System.IO.File.Delete(Application.StartupPath+@"\Data\"+articleId+".xml");
			}
			catch{}
			MessageBox.Show("删除成功！");
		}
		
		private void rtxtFavorCodeRemark_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e) //超链接
		{
			System.Diagnostics.Process.Start(e.LinkText);
		}

		private void rtxtFavorCodeShow_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e) 
		{
			System.Diagnostics.Process.Start(e.LinkText);
		}

		/// <summary>
		/// A finished rename of a node whose selected image index is 2 copies the new label into
		/// the title box and saves the whole entry, which also sets the node text.
		/// </summary>
		private void xmlTree_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e) 
		{
			if(!e.CancelEdit && e.Node.SelectedImageIndex ==2)
			{
				this.txtTitle.Text=e.Label;
				this.SaveCurrentArticle();
			}
		}

		private void mnuNetAddRoot_Click(object sender, System.EventArgs e)
		{
			this.xmlTree.AddCatalogRoot();
		}

		private void mnuNetAdd_Click(object sender, System.EventArgs e) 
		{
			this.xmlTree.AddCatalogNode();
		}

		private void mnuNetReName_Click(object sender, System.EventArgs e) 
		{
			this.xmlTree.BeginEdit();
		}

		private void mnuNetDelete_Click(object sender, System.EventArgs e) 
		{
			this.xmlTree.DeleteNode();
		}

		private void mnuNetAddCode_Click(object sender, System.EventArgs e) 
		{
			this.xmlTree.AddFileNode();
		}

		private void mnuNetShare_Click(object sender, System.EventArgs e) 
		{
			// Passes the current user and the displayed title, code and remark to the share
			// dialog.
			ShareCodeForm form=new ShareCodeForm();
			form.mainForm=this;
			form.User_Name=this.UserName;
			form.Row_Title=this.txtTitle.Text;
			form.Row_Code=this.rtxtFavorCodeShow.Text;
			form.Row_Comment=this.rtxtFavorCodeRemark.Text;
			form.ShowDialog(this);
		}


		#endregion
		
		#region Menu
		private void mnuAboutCodePlus_Click(object sender,EventArgs e) //关于函数
		{
			UpdateForm form=new UpdateForm();
			form.mainForm=this;
			form.ShowDialog(this);
		}
		
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			// MainForm_Closed also disposes the trees and the form once Close completes.
			this.Close();
			this.Dispose();
		}

		private void mnuConnectDb_Click(object sender, System.EventArgs e) //打开数据库连接
		{
			// Only switches the left tab; tabLeftTree_SelectedIndexChanged does the mode change.
			this.tabLeftTree.SelectedTab=this.tapDefaultTree;
		}

		private void mnuFavorCode_Click(object sender, System.EventArgs e) //打开常用源码页
		{
			this.tabLeftTree.SelectedTab=this.tapCodeOnNet;
		}
		#endregion

		#region ToolBar



		/// <summary>
		/// Dispatches on the Tag strings set in the designer. Like the menu items, it only switches
		/// the left tab and leaves opening the mode to tabLeftTree_SelectedIndexChanged.
		/// </summary>
		private void tbarMainForm_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			ToolBarButton button=e.Button;
			switch(button.Tag.ToString())
			{
				case "tbBOpenFavorCode":
					this.tabLeftTree.SelectedTab=this.tapCodeOnNet;
					break;
				case "tbBConnectDB":
					this.tabLeftTree.SelectedTab=this.tapDefaultTree;
					break;
			}
			
		}
		#endregion
		#region TabControlPafe

		/// <summary>
		/// Index 0 is the server tree tab and index 1 the snippet tab, the order in which they were
		/// added. Neither call forces a reload.
		/// </summary>
		private void tabLeftTree_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.tabLeftTree.SelectedIndex ==0)
			{
				this.OpenDbConnection(false);
			}
			if(this.tabLeftTree.SelectedIndex==1)
			{
				this.OpenFavorCode(false);
			}
		}


		#endregion

		#region Menu About 
		private void mnuDonate_Click(object sender, System.EventArgs e)  //捐赠按钮
		{
			DonationForm form=new DonationForm();
			form.ShowDialog(this);
		}

		private void mnuHome_Click(object sender, System.EventArgs e) 
		{
			System.Diagnostics.Process.Start("http://www.product-home.example");
		}

		private void mnuHelp_Click(object sender, System.EventArgs e) //帮助系统
		{
			if(System.IO.File.Exists(Application.StartupPath+@"\CodePlus.chm"))
			{
				System.Diagnostics.Process.Start(Application.StartupPath+@"\CodePlus.chm");
			}
			else
			{
				MessageBox.Show("目前没有可用的帮助，您可以请上 http://www.product-home.example 上下载最新帮助文档！");
			}
		}

		private void statusInfo_PanelClick(object sender, System.Windows.Forms.StatusBarPanelClickEventArgs e) 
		{
			// Clicking the author panel swaps its text, and any mouse-up on the bar puts the
			// designer text back.
			if(e.StatusBarPanel.Equals(this.sbpAuthorInfo))
			{
				this.sbpAuthorInfo.Text="Designed by Elnevex (C) 2004.";
			}
		}

		private void statusInfo_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			this.sbpAuthorInfo.Text="torrirel出品";
		}

		#endregion

		#region login
		private void mnuLogin_Click(object sender, EventArgs e)
		{
			LoginForm form=new LoginForm();
			form.mainForm=this;
			form.ShowDialog();
		}

		private void mnuLogout_Click(object sender, System.EventArgs e) 
		{
			// UserName is cleared before IsLoggedIn, so the not-logged-in text set by the latter
			// is what stays on the panel.
			this.UserName=string.Empty;
			this.IsLoggedIn=false;
			loginPassword=string.Empty;
			this.SetStatusText("已经注销。");
		}

		private void mnuRegister_Click(object sender, System.EventArgs e) //注册新用户－
		{
			UserRegistrationForm form=new UserRegistrationForm();
			form.mainForm=this;
			form.ShowDialog();
		}
		

		#endregion

		#region //检查最新版本
		
		/// <summary>
		/// Runs CheckNewVersion on a new thread so the update service call does not block the UI;
		/// its status updates go through SetStatusText.
		/// </summary>
		private void mnuCheckNew_Click(object sender, System.EventArgs e) //检查更新线程开始
		{
			this.SetStatusText("开始检查更新...");
			System.Threading.ThreadStart start=new System.Threading.ThreadStart(this.CheckNewVersion);
			System.Threading.Thread thread= new System.Threading.Thread(start);
			thread.Start();
		}

		/// <summary>
		/// Compares the service's version string with ProductVersion as Version objects, part by
		/// part, so 1.10 counts as newer than 1.9. Any exception, including a version string
		/// Version cannot parse, is reported as a network problem.
		/// </summary>
		private void CheckNewVersion()
		{
			try
			{
				App.UpdateService.CodePlusService service=new  App.UpdateService.CodePlusService();
				this.SetStatusText("联网成功...");
				string lastVersionText=service.GetLastVersion();
				this.SetStatusText("获得最新版本号...");
				Version lastVersion=new Version(lastVersionText);
				Version currentVersion=new Version(this.ProductVersion);
				if(currentVersion<lastVersion)
				{
					MessageBox.Show("发现新的CodePlus版本："+lastVersionText+"\n请登录www.product-home.example网站下载最新版。","有新版本",MessageBoxButtons.YesNo,MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show("您现在使用的版本即是最新版本!","信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				this.SetStatusText("完毕!");
			}
			catch
			{
				MessageBox.Show("网络连接不正常，不能检查更新，请检查网络配置。","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.SetStatusText("检查更新失败!");
			}
		}

		#endregion

		private void rdoVer1_CheckedChanged(object sender, System.EventArgs e) 
		{
			// Version 1 disables the cache option and the model class name. CheckedChanged also
			// fires when choosing v2.0 unchecks rdoVer1, which enables them again.
			if(this.rdoVer1.Checked==true)
			{
				this.chkCachedPrams.Enabled=false;
				this.txtModelClassName.Enabled=false;
			}
			else
			{
				this.chkCachedPrams.Enabled=true;
				this.txtModelClassName.Enabled=true;
			}
		}

		private void mnuNetSetting_Click(object sender, System.EventArgs e) //设置网络访问
		{
			SettingsForm form=new SettingsForm();
			form.mainForm=this;
			form.ShowDialog();
		}

        /// <summary>
        /// Current mode of the window: 自动生成 while the server tree is active, 常用代码 for the snippet
        /// catalog, and 初始化 only during MainForm_Load.
        /// </summary>
        private enum WorkMode
        {
            初始化 = -1,
            自动生成 = 0,
            常用代码 = 1
        }
    }
}
