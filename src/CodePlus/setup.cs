/*
 * A settings dialog that fills its controls from the application's config file on load, lets the
 * user test a proxy or a SQL Server login, and writes every value back when the OK button is
 * clicked. The radio buttons decide which control groups are enabled, through
 * SetProxyControlsEnabled and SetDbControlsEnabled. Choosing a custom database turns off the OK
 * button until a connection test succeeds. The remote user name and password are stored
 * DES-encrypted, with a key taken from the hash of the server address, so saving and loading
 * derive the same key only when the address matches. The proxy test runs on its own thread and
 * reports progress through mainForm.
 */
namespace App.Core
{
	/// <summary>
	/// Settings 的摘要说明。
	/// </summary>
	public class SettingsForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null; 
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtIP;
		private System.Windows.Forms.Button btnDefaultIP;
		private System.Windows.Forms.GroupBox gpbProxySettings;
		private System.Windows.Forms.CheckBox chkEnableProxy;
		private System.Windows.Forms.RadioButton rdoProxySameAsIE;
		private System.Windows.Forms.RadioButton rdoProxyUseCustom;
		private System.Windows.Forms.TextBox txtProxyIP;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.TextBox txtProxyPort;
		private System.Windows.Forms.Button btnTest;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.GroupBox gpbServicesSettings;
		private System.Windows.Forms.Button btnSetProxy;
	    /// <summary>
	    /// Receives the status text from the proxy test, so the caller has to assign it before the
	    /// test button is used.
	    /// </summary>
	    public MainForm mainForm = null;
        private System.Windows.Forms.Label lblCproxyAddr;
        private System.Windows.Forms.GroupBox gbpMsSqlServerSettings;
        private System.Windows.Forms.RadioButton rdoSqlLocal;
        private System.Windows.Forms.RadioButton rdoDBCustom;
        private System.Windows.Forms.Label lblSQLAddr;
        private System.Windows.Forms.TextBox txtDBUser;
        private System.Windows.Forms.TextBox txtDBIP;
        private System.Windows.Forms.TextBox txtDBPWD;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnTestDbConnect;

		public SettingsForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			// disposing is true only for an explicit Dispose call, and only then are the managed
			// components released.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.gpbServicesSettings = new System.Windows.Forms.GroupBox();
			this.btnDefaultIP = new System.Windows.Forms.Button();
			this.txtIP = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.gpbProxySettings = new System.Windows.Forms.GroupBox();
			this.lblCproxyAddr = new System.Windows.Forms.Label();
			this.btnTest = new System.Windows.Forms.Button();
			this.txtProxyPort = new System.Windows.Forms.TextBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.txtProxyIP = new System.Windows.Forms.TextBox();
			this.rdoProxyUseCustom = new System.Windows.Forms.RadioButton();
			this.rdoProxySameAsIE = new System.Windows.Forms.RadioButton();
			this.chkEnableProxy = new System.Windows.Forms.CheckBox();
			this.btnSetProxy = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.gbpMsSqlServerSettings = new System.Windows.Forms.GroupBox();
			this.btnTestDbConnect = new System.Windows.Forms.Button();
			this.txtDBUser = new System.Windows.Forms.TextBox();
			this.lblSQLAddr = new System.Windows.Forms.Label();
			this.rdoDBCustom = new System.Windows.Forms.RadioButton();
			this.rdoSqlLocal = new System.Windows.Forms.RadioButton();
			this.txtDBIP = new System.Windows.Forms.TextBox();
			this.txtDBPWD = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.gpbServicesSettings.SuspendLayout();
			this.gpbProxySettings.SuspendLayout();
			this.gbpMsSqlServerSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// gpbServicesSettings
			// 
			this.gpbServicesSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
																			 this.btnDefaultIP,
																			 this.txtIP,
																			 this.label1});
			this.gpbServicesSettings.Location = new System.Drawing.Point(8, 8);
			this.gpbServicesSettings.Name = "gpbServicesSettings";
			this.gpbServicesSettings.Size = new System.Drawing.Size(488, 64);
			this.gpbServicesSettings.TabIndex = 0;
			this.gpbServicesSettings.TabStop = false;
			this.gpbServicesSettings.Text = "CodePlus.Net服务器地址设置";
			// 
			// btnDefaultIP
			// 
			this.btnDefaultIP.Location = new System.Drawing.Point(368, 24);
			this.btnDefaultIP.Name = "btnDefaultIP";
			this.btnDefaultIP.Size = new System.Drawing.Size(72, 23);
			this.btnDefaultIP.TabIndex = 3;
			this.btnDefaultIP.Text = "默认值";
			this.btnDefaultIP.Click += new System.EventHandler(this.btnDefaultIP_Click);
			// 
			// txtIP
			// 
			this.txtIP.Location = new System.Drawing.Point(144, 24);
			this.txtIP.Name = "txtIP";
			this.txtIP.Size = new System.Drawing.Size(208, 21);
			this.txtIP.TabIndex = 1;
			this.txtIP.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "服务器(IP或DNS)：";
			// 
			// gpbProxySettings
			// 
			this.gpbProxySettings.Controls.AddRange(new System.Windows.Forms.Control[] {
																			 this.lblCproxyAddr,
																			 this.btnTest,
																			 this.txtProxyPort,
																			 this.lblPort,
																			 this.txtProxyIP,
																			 this.rdoProxyUseCustom,
																			 this.rdoProxySameAsIE,
																			 this.chkEnableProxy});
			this.gpbProxySettings.Location = new System.Drawing.Point(8, 192);
			this.gpbProxySettings.Name = "gpbProxySettings";
			this.gpbProxySettings.Size = new System.Drawing.Size(488, 136);
			this.gpbProxySettings.TabIndex = 1;
			this.gpbProxySettings.TabStop = false;
			this.gpbProxySettings.Text = "代理服务器设置";
			// 
			// lblCproxyAddr
			// 
			this.lblCproxyAddr.Location = new System.Drawing.Point(96, 104);
			this.lblCproxyAddr.Name = "lblCproxyAddr";
			this.lblCproxyAddr.Size = new System.Drawing.Size(48, 16);
			this.lblCproxyAddr.TabIndex = 8;
			this.lblCproxyAddr.Text = "地址：";
			// 
			// btnTest
			// 
			this.btnTest.Location = new System.Drawing.Point(368, 96);
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(72, 23);
			this.btnTest.TabIndex = 6;
			this.btnTest.Text = "测试";
			this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// txtProxyPort
			// 
			this.txtProxyPort.Location = new System.Drawing.Point(312, 96);
			this.txtProxyPort.Name = "txtProxyPort";
			this.txtProxyPort.Size = new System.Drawing.Size(40, 21);
			this.txtProxyPort.TabIndex = 5;
			this.txtProxyPort.Text = "";
			// 
			// lblPort
			// 
			this.lblPort.Location = new System.Drawing.Point(272, 104);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(48, 16);
			this.lblPort.TabIndex = 4;
			this.lblPort.Text = "端口：";
			// 
			// txtProxyIP
			// 
			this.txtProxyIP.Location = new System.Drawing.Point(144, 96);
			this.txtProxyIP.Name = "txtProxyIP";
			this.txtProxyIP.Size = new System.Drawing.Size(120, 21);
			this.txtProxyIP.TabIndex = 3;
			this.txtProxyIP.Text = "";
			// 
			// rdoProxyUseCustom
			// 
			this.rdoProxyUseCustom.Location = new System.Drawing.Point(32, 40);
			this.rdoProxyUseCustom.Name = "rdoProxyUseCustom";
			this.rdoProxyUseCustom.Size = new System.Drawing.Size(232, 24);
			this.rdoProxyUseCustom.TabIndex = 2;
			this.rdoProxyUseCustom.Text = "我希望CodePlus采用定制的Proxy设置";
			this.rdoProxyUseCustom.CheckedChanged += new System.EventHandler(this.rdoProxyUseCustom_CheckedChanged);
			// 
			// rdoProxySameAsIE
			// 
			this.rdoProxySameAsIE.Checked = true;
			this.rdoProxySameAsIE.Location = new System.Drawing.Point(32, 16);
			this.rdoProxySameAsIE.Name = "rdoProxySameAsIE";
			this.rdoProxySameAsIE.Size = new System.Drawing.Size(288, 24);
			this.rdoProxySameAsIE.TabIndex = 1;
			this.rdoProxySameAsIE.TabStop = true;
			this.rdoProxySameAsIE.Text = "我希望CodePlus采用Internet选项里的Http设置";
			this.rdoProxySameAsIE.CheckedChanged += new System.EventHandler(this.rdoProxySameAsIE_CheckedChanged);
			// 
			// chkEnableProxy
			// 
			this.chkEnableProxy.Location = new System.Drawing.Point(32, 64);
			this.chkEnableProxy.Name = "chkEnableProxy";
			this.chkEnableProxy.Size = new System.Drawing.Size(448, 24);
			this.chkEnableProxy.TabIndex = 0;
			this.chkEnableProxy.Text = "为连接CodePlus.Net服务使用代理服务器(建议非教育网用户采用教育网代理)";
			// 
			// btnSetProxy
			// 
			this.btnSetProxy.Location = new System.Drawing.Point(344, 336);
			this.btnSetProxy.Name = "btnSetProxy";
			this.btnSetProxy.Size = new System.Drawing.Size(72, 23);
			this.btnSetProxy.TabIndex = 7;
			this.btnSetProxy.Text = "确定";
			this.btnSetProxy.Click += new System.EventHandler(this.btnSetProxy_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(424, 336);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 23);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "退出(&C)";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// gbpMsSqlServerSettings
			// 
			this.gbpMsSqlServerSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
																			 this.btnTestDbConnect,
																			 this.txtDBUser,
																			 this.lblSQLAddr,
																			 this.rdoDBCustom,
																			 this.rdoSqlLocal,
																			 this.txtDBIP,
																			 this.txtDBPWD,
																			 this.label2});
			this.gbpMsSqlServerSettings.Location = new System.Drawing.Point(8, 80);
			this.gbpMsSqlServerSettings.Name = "gbpMsSqlServerSettings";
			this.gbpMsSqlServerSettings.Size = new System.Drawing.Size(488, 104);
			this.gbpMsSqlServerSettings.TabIndex = 8;
			this.gbpMsSqlServerSettings.TabStop = false;
			this.gbpMsSqlServerSettings.Text = "MSSQL SERVER 地址设置";
			// 
			// btnTestDbConnect
			// 
			this.btnTestDbConnect.Location = new System.Drawing.Point(368, 64);
			this.btnTestDbConnect.Name = "btnTestDbConnect";
			this.btnTestDbConnect.Size = new System.Drawing.Size(72, 23);
			this.btnTestDbConnect.TabIndex = 5;
			this.btnTestDbConnect.Text = "连接";
			this.btnTestDbConnect.Click += new System.EventHandler(this.btnTestDbConnect_Click);
			// 
			// txtDBUser
			// 
			this.txtDBUser.Location = new System.Drawing.Point(125, 67);
			this.txtDBUser.Name = "txtDBUser";
			this.txtDBUser.TabIndex = 3;
			this.txtDBUser.Text = "";
			// 
			// lblSQLAddr
			// 
			this.lblSQLAddr.Location = new System.Drawing.Point(80, 72);
			this.lblSQLAddr.Name = "lblSQLAddr";
			this.lblSQLAddr.Size = new System.Drawing.Size(48, 16);
			this.lblSQLAddr.TabIndex = 2;
			this.lblSQLAddr.Text = "帐户：";
			// 
			// rdoDBCustom
			// 
			this.rdoDBCustom.Location = new System.Drawing.Point(32, 40);
			this.rdoDBCustom.Name = "rdoDBCustom";
			this.rdoDBCustom.Size = new System.Drawing.Size(152, 24);
			this.rdoDBCustom.TabIndex = 1;
			this.rdoDBCustom.Text = "自定义SQLServer地址：";
			this.rdoDBCustom.CheckedChanged += new System.EventHandler(this.rdoDBCustom_CheckedChanged);
			// 
			// rdoSqlLocal
			// 
			this.rdoSqlLocal.Checked = true;
			this.rdoSqlLocal.Location = new System.Drawing.Point(32, 16);
			this.rdoSqlLocal.Name = "rdoSqlLocal";
			this.rdoSqlLocal.Size = new System.Drawing.Size(328, 24);
			this.rdoSqlLocal.TabIndex = 0;
			this.rdoSqlLocal.TabStop = true;
			this.rdoSqlLocal.Text = "本地SQLServer，采用系统帐户连接(默认)";
			this.rdoSqlLocal.CheckedChanged += new System.EventHandler(this.rdoSqlLocal_CheckedChanged);
			// 
			// txtDBIP
			// 
			this.txtDBIP.Location = new System.Drawing.Point(184, 40);
			this.txtDBIP.Name = "txtDBIP";
			this.txtDBIP.Size = new System.Drawing.Size(168, 21);
			this.txtDBIP.TabIndex = 2;
			this.txtDBIP.Text = "";
			// 
			// txtDBPWD
			// 
			this.txtDBPWD.Location = new System.Drawing.Point(264, 68);
			this.txtDBPWD.Name = "txtDBPWD";
			this.txtDBPWD.PasswordChar = '*';
			this.txtDBPWD.Size = new System.Drawing.Size(88, 21);
			this.txtDBPWD.TabIndex = 4;
			this.txtDBPWD.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(224, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "密码：";
			// 
			// Settings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(506, 367);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.gbpMsSqlServerSettings,
																		  this.btnClose,
																		  this.gpbProxySettings,
																		  this.gpbServicesSettings,
																		  this.btnSetProxy});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Settings";
			this.Text = "设置";
			this.Load += new System.EventHandler(this.Settings_Load);
			this.gpbServicesSettings.ResumeLayout(false);
			this.gpbProxySettings.ResumeLayout(false);
			this.gbpMsSqlServerSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
        /// <summary>
        /// Begins with built-in defaults, so a missing file or a failed read still leaves the
        /// controls filled. If a read throws partway, the values already read are kept and the rest
        /// stay at their defaults.
        /// </summary>
        private void LoadSettings()
        {
            string serviceUri = "www.codeservice.example";
            string proxy = string.Empty;
            int proxyPort = 0;
            string dbAddress = string.Empty;
            string dbUser = string.Empty;
            string dbPwd = string.Empty;
            bool enableProxy = false;
            bool sameAsInternetSettings = true;
            bool linkLocalSQLServer = true;
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\CodePlus.exe.config"))
            {
                try
                {
                    serviceUri = AppConfig.GetConfigValue("InternetServicesUri");
                    proxy = AppConfig.GetConfigValue("Proxy");
                    string portText = AppConfig.GetConfigValue("ProxyPort");
                    // A port that is missing or not a number leaves proxyPort at 0, which below
                    // means "leave the port box empty".
                    int.TryParse(portText, out proxyPort);
                    // Only the exact text "true" turns a flag on; any other stored value reads as
                    // false.
                    enableProxy = (AppConfig.GetConfigValue("EnableCustomProxy") == "true");
                    sameAsInternetSettings = (AppConfig.GetConfigValue("SameAsInternetSettings") == "true");
                    linkLocalSQLServer = (AppConfig.GetConfigValue("LinkLocalSQLServer") == "true");
                    dbAddress = AppConfig.GetConfigValue("RemoteSQLServerUri");
                    dbUser = AppConfig.GetConfigValue("RemoteSQLServerUser");
                    dbPwd = AppConfig.GetConfigValue("RemoteSQLServerPWD");
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
            }
            else
            {
                // After the default file is written, the controls still get the defaults set above
                // rather than values read back from it.
                System.Windows.Forms.MessageBox.Show("create a new config_file");
                AppConfig.WriteDefaultConfig();
            }
            this.txtIP.Text = serviceUri;
            this.txtProxyIP.Text = proxy;
            if (proxyPort != 0)
            {
                this.txtProxyPort.Text = proxyPort.ToString();
            }
            // Setting Checked raises CheckedChanged only when the value actually changes. The
            // designer already checks rdoProxySameAsIE, so the explicit call below is what sets
            // the proxy controls when the stored value matches that default.
            this.rdoProxySameAsIE.Checked = sameAsInternetSettings;
            this.rdoProxyUseCustom.Checked = !sameAsInternetSettings;
            this.SetProxyControlsEnabled(!sameAsInternetSettings);
            if (enableProxy)
            {
                this.chkEnableProxy.Checked = true;
            }
            else
            {
                this.chkEnableProxy.Checked = false;
            }
            // The local choice returns early, so the remote address and login fields stay empty
            // and are not decrypted.
            if (linkLocalSQLServer)
            {
                this.rdoDBCustom.Checked = false;
                this.rdoSqlLocal.Checked = true;
                this.SetDbControlsEnabled(false);
                return;
            }
            this.txtDBIP.Text = dbAddress;
            // The key is the first eight characters of the hash of the address. For example, a
            // login saved under "db1" decrypts correctly only while the address box also reads
            // "db1".
            this.txtDBUser.Text = AppConfig.DecryptDes(dbUser, AppConfig.HashPassword(dbAddress).Substring(0, 8));
            this.txtDBPWD.Text = AppConfig.DecryptDes(dbPwd, AppConfig.HashPassword(dbAddress).Substring(0, 8));
            this.rdoDBCustom.Checked = true;
            this.rdoSqlLocal.Checked = false;
            this.SetDbControlsEnabled(true);
        }
        private void SetDbControlsEnabled(bool enabled)
        {
            this.txtDBIP.Enabled = enabled;
            this.txtDBPWD.Enabled = enabled;
            this.txtDBUser.Enabled = enabled;
            this.btnTestDbConnect.Enabled = enabled;
        }
        private void SetProxyControlsEnabled(bool enabled)
        {
            this.txtProxyIP.Enabled = enabled;
            this.txtProxyPort.Enabled = enabled;
            this.btnTest.Enabled = enabled;
            this.chkEnableProxy.Enabled = enabled;
        }
        private void Settings_Load(object sender, System.EventArgs e)
        {
            this.LoadSettings();
        }
        /// <summary>
        /// Writes the config at once, unlike the other fields, which are saved only by the OK
        /// button, so leaving through btnClose still keeps this change.
        /// </summary>
        private void btnDefaultIP_Click(object sender, System.EventArgs e)
        {
            this.txtIP.Text = "www.codeservice.example";
            AppConfig.SetConfigValue("InternetServicesUri", "www.codeservice.example");
        }
        /// <summary>
        /// Saves every field whatever mode is chosen, including the remote database fields when the
        /// local server is selected.
        /// </summary>
        private void btnSetProxy_Click(object sender, System.EventArgs e)
        {
            AppConfig.SetConfigValue("InternetServicesUri", this.txtIP.Text);
            AppConfig.SetConfigValue("Proxy", this.txtProxyIP.Text);
            // The port is stored as raw text. A non-numeric value such as "80a" reads back as 0 in
            // LoadSettings and shows as an empty box.
            AppConfig.SetConfigValue("ProxyPort", this.txtProxyPort.Text);
            // Only the IE choice is stored; LoadSettings derives the custom option as its inverse.
            AppConfig.SetConfigValue("SameAsInternetSettings", this.rdoProxySameAsIE.Checked ? "true" : "false");
            AppConfig.SetConfigValue("EnableCustomProxy", this.chkEnableProxy.Checked ? "true" : "false");
            AppConfig.SetConfigValue("LinkLocalSQLServer", this.rdoSqlLocal.Checked ? "true" : "false");
            AppConfig.SetConfigValue("RemoteSQLServerUri", this.txtDBIP.Text);
            AppConfig.SetConfigValue("RemoteSQLServerUser", AppConfig.EncryptDes(this.txtDBUser.Text, AppConfig.HashPassword(this.txtDBIP.Text).Substring(0, 8)));
            AppConfig.SetConfigValue("RemoteSQLServerPWD", AppConfig.EncryptDes(this.txtDBPWD.Text, AppConfig.HashPassword(this.txtDBIP.Text).Substring(0, 8)));
            base.Close();
        }
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            base.Close();
        }
        private void btnTest_Click(object sender, System.EventArgs e)
        {
            if (this.txtProxyIP.Text.Length > 6)
            {
                int port = -1;
                try
                {
                    // A parse failure leaves port at -1. That value, or a typed 0 or a negative
                    // number, fails the check below, so no test runs.
                    port = System.Convert.ToInt32(this.txtProxyPort.Text);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("端口必须是数字", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                if (port > 0)
                {
                    this.mainForm.SetStatusText("开始验证代理...");
                    System.Threading.ThreadStart start = new System.Threading.ThreadStart(this.TestProxy);
                    System.Threading.Thread thread = new System.Threading.Thread(start);
                    // The click returns immediately, and the result is shown later by TestProxy on
                    // the worker thread.
                    thread.Start();
                    return;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("代理地址不正常！", "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Runs on the thread started by btnTest_Click. It reads the proxy boxes again at that
        /// point and parses the port a second time.
        /// </summary>
        private void TestProxy()
        {
            try
            {
                this.mainForm.SetStatusText("尝试连接CodePlus.Net...");
                App.UpdateService.CodePlusService server = new App.UpdateService.CodePlusService();
                server.Proxy = new System.Net.WebProxy(this.txtProxyIP.Text, int.Parse(this.txtProxyPort.Text));
                string lastVersion = server.GetLastVersion();
                this.mainForm.SetStatusText("连接CodePlus.Net成功...");
                // A null version is reported with the same failure message as an exception.
                if (lastVersion != null)
                {
                    System.Windows.Forms.MessageBox.Show("该代理能成功连接CodePlus.Net服务！", "成功", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("该代理不能连接CodePlus.Net服务！\n或连接超时！", "失败", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("该代理不能连接CodePlus.Net服务！\n或连接超时！", "失败", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            // Runs after success and failure alike, so the status line always ends with the
            // finished text.
            this.mainForm.SetStatusText("完毕!");
        }
        private void rdoProxySameAsIE_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetProxyControlsEnabled(false);
        }
        private void rdoProxyUseCustom_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetProxyControlsEnabled(true);
        }
        /// <summary>
        /// CheckedChanged is raised both when a button becomes checked and when it is cleared, so
        /// this handler also runs when rdoSqlLocal is unchecked.
        /// </summary>
        private void rdoSqlLocal_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetDbControlsEnabled(false);
            // Picking the local server lifts the OK lock that rdoDBCustom_CheckedChanged sets.
            this.btnSetProxy.Enabled = true;
        }
        private void rdoDBCustom_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetDbControlsEnabled(true);
            // OK stays disabled until btnTestDbConnect_Click reports a successful connection.
            this.btnSetProxy.Enabled = false;
        }
        private void btnTestDbConnect_Click(object sender, System.EventArgs e)
        {
            if (TestDbConnection())
            {
                // After a successful test, the address and login fields are locked, so the tested
                // values are what OK saves.
                SetDbControlsEnabled(false);
                btnSetProxy.Enabled = true;
                System.Windows.Forms.MessageBox.Show("连接成功！");
            }
        }
        /// <summary>
        /// Uses SQL Server login credentials from the text boxes against the master database. It
        /// opens and closes one connection. Any exception, such as an empty address or a refused
        /// login, returns false after showing the error. The using block disposes the connection
        /// even when Open throws.
        /// </summary>
        private bool TestDbConnection()
        {
            bool rt = true;
            try
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder();
                builder.DataSource = txtDBIP.Text;
                builder.UserID = txtDBUser.Text;
                builder.Password = txtDBPWD.Text;
                builder.InitialCatalog = "master";
                using (System.Data.SqlClient.SqlConnection sqlcon = new System.Data.SqlClient.SqlConnection(builder.ConnectionString))
                {
                    sqlcon.Open();
                    sqlcon.Close();
                }
            }
            catch(System.Exception e)
            {
                rt = false;
                System.Windows.Forms.MessageBox.Show("不能正常连接数据库，返回如下错误信息：\n" + e.ToString());
            }
            return rt;
        }

	}		  
}
