/*
 * Two Windows Forms dialogs. The first shows a machine serial, made by joining every processor ID
 * that WMI reports and hashing the result with MD5, and opens donation pages in the default
 * browser. The second takes a new user through a two-step sign-up against a remote
 * CodePlusService. In that dialog, SetEnableCtl switches between step one (only the user name can
 * be edited) and step two (the details can be edited and the register button is enabled). The name
 * check and the account creation each run on a new thread, pass their UI work back through Invoke,
 * and report progress through the MainForm held in mainForm.
 */
using System.Management;
namespace App.Core
{
using System;
using System.Web.Security;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
    /// <summary>
    /// Dialog that shows the machine serial and the donation terms, with buttons that open the
    /// order page or close the dialog.
    /// </summary>
    public class DonationForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSN;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RichTextBox rtxtInfo;
        private System.Windows.Forms.Button btnBegin;
        private System.Windows.Forms.Button btnTryAgain;

        private System.ComponentModel.Container components = null;

        public DonationForm()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            txtSN = new System.Windows.Forms.TextBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            rtxtInfo = new System.Windows.Forms.RichTextBox();
            btnBegin = new System.Windows.Forms.Button();
            btnTryAgain = new System.Windows.Forms.Button();
            groupBox2.SuspendLayout();
            SuspendLayout();
            label1.Location = new System.Drawing.Point(24, 24);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(168, 16);
            label1.TabIndex = 0;
            label1.Text = "感谢您捐赠或购买CodePlus!";
            groupBox1.Location = new System.Drawing.Point(16, 40);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(336, 8);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            label2.Location = new System.Drawing.Point(40, 88);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(80, 24);
            label2.TabIndex = 2;
            label2.Text = "本机序列号：";
            txtSN.BackColor = System.Drawing.Color.AntiqueWhite;
            txtSN.Location = new System.Drawing.Point(128, 88);
            txtSN.Name = "txtSN";
            txtSN.ReadOnly = true;
            txtSN.Size = new System.Drawing.Size(224, 21);
            txtSN.TabIndex = 3;
            txtSN.Text = "";
            groupBox2.Controls.Add(rtxtInfo);
            groupBox2.Location = new System.Drawing.Point(24, 120);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(328, 112);
            groupBox2.TabIndex = 4;
            groupBox2.TabStop = false;
            groupBox2.Text = "捐赠或购买方式";
            rtxtInfo.Location = new System.Drawing.Point(8, 16);
            rtxtInfo.Name = "rtxtInfo";
            rtxtInfo.Size = new System.Drawing.Size(312, 88);
            rtxtInfo.TabIndex = 0;
            rtxtInfo.Text = "";
            rtxtInfo.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox1_LinkClicked);
            btnBegin.Location = new System.Drawing.Point(152, 248);
            btnBegin.Name = "btnBegin";
            btnBegin.Size = new System.Drawing.Size(112, 23);
            btnBegin.TabIndex = 5;
            btnBegin.Text = "现在就捐赠/购买";
            btnBegin.Click += new System.EventHandler(this.btnBegin_Click);
            btnTryAgain.Location = new System.Drawing.Point(280, 248);
            btnTryAgain.Name = "btnTryAgain";
            btnTryAgain.TabIndex = 6;
            btnTryAgain.Text = "取消";
            btnTryAgain.Click += new System.EventHandler(this.btnTryAgain_Click);
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ClientSize = new System.Drawing.Size(376, 277);
            Controls.Add(btnTryAgain);
            Controls.Add(btnBegin);
            Controls.Add(groupBox2);
            Controls.Add(txtSN);
            Controls.Add(label2);
            Controls.Add(groupBox1);
            Controls.Add(label1);
            Name = "Register";
            Text = "感谢您对我们的肯定和支持！";
            Load += new System.EventHandler(this.Register_Load);
            groupBox2.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        private void Register_Load(object sender, System.EventArgs e)
        {
            // The serial is computed each time the form loads, so every showing of the dialog runs
            // a fresh WMI query.
            txtSN.Text = GetProcessorHash();
            rtxtInfo.Text = "您可以在我们的网站：http://www.codeplus.example上进行在线捐赠或购买。去除一切限制！\n价格：\n捐赠(个人)：您随便给(限3Licenses)。\n购买(企业)：100元/5Licenses";
        }

        private void richTextBox1_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            // Hands the clicked link text to the shell, which opens it with the default handler
            // for that URL.
            System.Diagnostics.Process.Start(e.LinkText);
        }

        private void btnTryAgain_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnBegin_Click(object sender, System.EventArgs e)
        {
            // Process.Start with a URL returns at once; the browser runs independently of this
            // form.
            System.Diagnostics.Process.Start("http://www.codeplus.example/makeorder.aspx");
        }

        /// <summary>
        /// Builds one string from the ProcessorId of each Win32_Processor instance, in enumeration
        /// order, then returns its MD5 digest as hex text from FormsAuthentication. For example,
        /// two processors with IDs A and B produce the hash of "AB", so the serial depends on both
        /// the number and the order of the processors.
        /// </summary>
        public static String GetProcessorHash()
        {
            String strReturn=String.Empty;
            ManagementClass mcManagement=new ManagementClass("Win32_Processor");
            ManagementObjectCollection mocCollection = mcManagement.GetInstances();
            foreach (ManagementObject moManage in mocCollection)
            {
                strReturn+=moManage["ProcessorId"].ToString();
            }
            return FormsAuthentication.HashPasswordForStoringInConfigFile(strReturn, "md5");
        }
    }
}
namespace App.Core {
using System;
using System.Web.Security;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
    /// <summary>
    /// Sign-up dialog. The user name must pass a remote existence check before the detail fields
    /// and the register button become available.
    /// </summary>
    public class UserRegistrationForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblNickName;
        private System.Windows.Forms.TextBox txtNickName;
        private System.Windows.Forms.Label lblPassWord;
        private System.Windows.Forms.TextBox txtPassWord;
        private System.Windows.Forms.TextBox txtRePwd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTrueName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rdoSexMale;
        private System.Windows.Forms.RadioButton rdoSexFemale;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.TextBox txtQQ;
        private System.Windows.Forms.Label lblQQ;
        private System.Windows.Forms.Button btnRegUser;
        private System.Windows.Forms.Button btnCheckUser;
        private System.Windows.Forms.LinkLabel linkToServer;
        private System.Windows.Forms.GroupBox grpInfo;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.RichTextBox rtxtShowInfo;
        /// <summary>
        /// Must be assigned by the creator before any button is used; it receives status text, and
        /// on success the new login state.
        /// </summary>
        public MainForm mainForm;

        private System.ComponentModel.Container components = null;

        public UserRegistrationForm()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.grpInfo = new System.Windows.Forms.GroupBox();
            this.rtxtShowInfo = new System.Windows.Forms.RichTextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEMail = new System.Windows.Forms.TextBox();
            this.txtQQ = new System.Windows.Forms.TextBox();
            this.lblQQ = new System.Windows.Forms.Label();
            this.rdoSexFemale = new System.Windows.Forms.RadioButton();
            this.rdoSexMale = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtTrueName = new System.Windows.Forms.TextBox();
            this.txtPassWord = new System.Windows.Forms.TextBox();
            this.lblPassWord = new System.Windows.Forms.Label();
            this.txtNickName = new System.Windows.Forms.TextBox();
            this.lblNickName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtRePwd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnRegUser = new System.Windows.Forms.Button();
            this.btnCheckUser = new System.Windows.Forms.Button();
            this.linkToServer = new System.Windows.Forms.LinkLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpInfo
            // 
            this.grpInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.rtxtShowInfo,
                                                                                  this.lblEmail,
                                                                                  this.txtEMail,
                                                                                  this.txtQQ,
                                                                                  this.lblQQ,
                                                                                  this.rdoSexFemale,
                                                                                  this.rdoSexMale,
                                                                                  this.label3,
                                                                                  this.label2,
                                                                                  this.txtTrueName,
                                                                                  this.txtPassWord,
                                                                                  this.lblPassWord,
                                                                                  this.txtNickName,
                                                                                  this.lblNickName,
                                                                                  this.txtUserName,
                                                                                  this.lblUserName,
                                                                                  this.txtRePwd,
                                                                                  this.label1});
            this.grpInfo.Location = new System.Drawing.Point(8, 8);
            this.grpInfo.Name = "grpInfo";
            this.grpInfo.Size = new System.Drawing.Size(368, 288);
            this.grpInfo.TabIndex = 0;
            this.grpInfo.TabStop = false;
            this.grpInfo.Text = "请填写注册信息";
            // 
            // rtxtShowInfo
            // 
            this.rtxtShowInfo.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.rtxtShowInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxtShowInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtxtShowInfo.Location = new System.Drawing.Point(8, 24);
            this.rtxtShowInfo.Name = "rtxtShowInfo";
            this.rtxtShowInfo.ReadOnly = true;
            this.rtxtShowInfo.Size = new System.Drawing.Size(136, 248);
            this.rtxtShowInfo.TabIndex = 16;
            this.rtxtShowInfo.Text = "";
            // 
            // lblEmail
            // 
            this.lblEmail.Location = new System.Drawing.Point(172, 249);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(48, 16);
            this.lblEmail.TabIndex = 14;
            this.lblEmail.Text = "EMail：";
            // 
            // txtEMail
            // 
            this.txtEMail.Location = new System.Drawing.Point(224, 248);
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new System.Drawing.Size(128, 21);
            this.txtEMail.TabIndex = 9;
            this.txtEMail.Text = "";
            // 
            // txtQQ
            // 
            this.txtQQ.Location = new System.Drawing.Point(224, 216);
            this.txtQQ.Name = "txtQQ";
            this.txtQQ.Size = new System.Drawing.Size(128, 21);
            this.txtQQ.TabIndex = 8;
            this.txtQQ.Text = "";
            // 
            // lblQQ
            // 
            this.lblQQ.Location = new System.Drawing.Point(191, 223);
            this.lblQQ.Name = "lblQQ";
            this.lblQQ.Size = new System.Drawing.Size(32, 16);
            this.lblQQ.TabIndex = 11;
            this.lblQQ.Text = "QQ：";
            // 
            // rdoSexFemale
            // 
            this.rdoSexFemale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rdoSexFemale.Location = new System.Drawing.Point(280, 183);
            this.rdoSexFemale.Name = "rdoSexFemale";
            this.rdoSexFemale.Size = new System.Drawing.Size(40, 24);
            this.rdoSexFemale.TabIndex = 7;
            this.rdoSexFemale.Text = "女";
            // 
            // rdoSexMale
            // 
            this.rdoSexMale.Checked = true;
            this.rdoSexMale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rdoSexMale.Location = new System.Drawing.Point(232, 183);
            this.rdoSexMale.Name = "rdoSexMale";
            this.rdoSexMale.Size = new System.Drawing.Size(40, 24);
            this.rdoSexMale.TabIndex = 6;
            this.rdoSexMale.TabStop = true;
            this.rdoSexMale.Text = "男";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(179, 187);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 8;
            this.label3.Text = "性别：";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(155, 159);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "真实姓名：";
            // 
            // txtTrueName
            // 
            this.txtTrueName.Location = new System.Drawing.Point(224, 152);
            this.txtTrueName.Name = "txtTrueName";
            this.txtTrueName.Size = new System.Drawing.Size(128, 21);
            this.txtTrueName.TabIndex = 5;
            this.txtTrueName.Text = "";
            // 
            // txtPassWord
            // 
            this.txtPassWord.Location = new System.Drawing.Point(224, 56);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.PasswordChar = '*';
            this.txtPassWord.Size = new System.Drawing.Size(128, 21);
            this.txtPassWord.TabIndex = 2;
            this.txtPassWord.Text = "";
            // 
            // lblPassWord
            // 
            this.lblPassWord.Location = new System.Drawing.Point(179, 64);
            this.lblPassWord.Name = "lblPassWord";
            this.lblPassWord.Size = new System.Drawing.Size(44, 16);
            this.lblPassWord.TabIndex = 4;
            this.lblPassWord.Text = "密码：";
            // 
            // txtNickName
            // 
            this.txtNickName.Location = new System.Drawing.Point(224, 120);
            this.txtNickName.Name = "txtNickName";
            this.txtNickName.Size = new System.Drawing.Size(128, 21);
            this.txtNickName.TabIndex = 4;
            this.txtNickName.Text = "";
            // 
            // lblNickName
            // 
            this.lblNickName.Location = new System.Drawing.Point(179, 128);
            this.lblNickName.Name = "lblNickName";
            this.lblNickName.Size = new System.Drawing.Size(48, 16);
            this.lblNickName.TabIndex = 2;
            this.lblNickName.Text = "昵称：";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(224, 24);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(128, 21);
            this.txtUserName.TabIndex = 1;
            this.txtUserName.Text = "";
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(144, 32);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(80, 16);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "选择用户名：";
            // 
            // txtRePwd
            // 
            this.txtRePwd.Location = new System.Drawing.Point(224, 88);
            this.txtRePwd.Name = "txtRePwd";
            this.txtRePwd.PasswordChar = '*';
            this.txtRePwd.Size = new System.Drawing.Size(128, 21);
            this.txtRePwd.TabIndex = 3;
            this.txtRePwd.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(155, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "重复密码：";
            // 
            // btnRegUser
            // 
            this.btnRegUser.Enabled = false;
            this.btnRegUser.Location = new System.Drawing.Point(256, 304);
            this.btnRegUser.Name = "btnRegUser";
            this.btnRegUser.Size = new System.Drawing.Size(56, 23);
            this.btnRegUser.TabIndex = 11;
            this.btnRegUser.Text = "注册";
            this.btnRegUser.Click += new System.EventHandler(this.btnRegUser_Click);
            // 
            // btnCheckUser
            // 
            this.btnCheckUser.Location = new System.Drawing.Point(176, 304);
            this.btnCheckUser.Name = "btnCheckUser";
            this.btnCheckUser.TabIndex = 10;
            this.btnCheckUser.Text = "检查用户名";
            this.btnCheckUser.Click += new System.EventHandler(this.btnCheckUser_Click);
            // 
            // linkToServer
            // 
            this.linkToServer.Location = new System.Drawing.Point(13, 311);
            this.linkToServer.Name = "linkToServer";
            this.linkToServer.Size = new System.Drawing.Size(147, 16);
            this.linkToServer.TabIndex = 3;
            this.linkToServer.TabStop = true;
            this.linkToServer.Text = "http://www.CodePlus.example";
            this.linkToServer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkToServer_LinkClicked);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(319, 304);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(56, 23);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // RegUser
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(386, 335);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.btnClose,
                                                                          this.linkToServer,
                                                                          this.btnCheckUser,
                                                                          this.btnRegUser,
                                                                          this.grpInfo});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "RegUser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "注册成为CodePlus用户";
            this.Load += new System.EventHandler(this.RegUser_Load);
            this.grpInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// flag false gives step one: only the user name is editable and the step-one guide text is
        /// shown. flag true gives step two: the user name is locked and the other fields and
        /// register are enabled.
        /// </summary>
        private void SetEnableCtl(bool flag)
        {
            txtUserName.Enabled=!flag;
            txtEMail.Enabled=flag;
            txtNickName.Enabled = flag;
            txtPassWord.Enabled = flag;
            txtQQ.Enabled = flag;
            txtRePwd.Enabled = flag;
            txtTrueName.Enabled = flag;
            btnRegUser.Enabled = flag;

            if (!flag)
                rtxtShowInfo.Text = "欢迎您注册成为：\nCodePlus软件\n普通用户。\n\n注册后您可以：\n同步网络代码，\n共享您的代码等。\n\n第一步：\n选择一个用户名。\n请点击检查用户名\n进入下一步...\n\n易为感谢您支持！";
            else
                rtxtShowInfo.Text = "欢迎您注册成为：\nCodePlus软件\n普通用户。\n\n注册后您可以：\n同步网络代码，\n共享您的代码等。\n\n第二步：\n填写详细信息。\n\n\n\n\n易为感谢您支持！";
        }

        private void RegUser_Load(object sender, System.EventArgs e)
        {
            // The form always opens in step one.
            SetEnableCtl(false);
        }

        /// <summary>
        /// One button with two roles, chosen by its caption. With the check caption it starts a
        /// name check; with any other caption (the re-select caption set after a successful check)
        /// it returns to step one.
        /// </summary>
        private void btnCheckUser_Click(object sender, System.EventArgs e)
        {
            if (btnCheckUser.Text == "检查用户名")
            {
                if (txtUserName.Text != string.Empty && IsRight(txtUserName.Text))
                {
                    // The button stays disabled until CheckUserName re-enables it, so only one
                    // check can run at a time.
                    btnCheckUser.Enabled = false;
                    mainForm.SetStatusText("正在联网检查用户名...");
                    System.Threading.ThreadStart threadStart = new System.Threading.ThreadStart(this.CheckUserName);
                    System.Threading.Thread thread = new System.Threading.Thread(threadStart);
                    thread.Start();				
                }
                else
                {
                    MessageBox.Show("请输入合法的用户名","警告",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
            else
            {
                SetEnableCtl(false);
                btnCheckUser.Text = "检查用户名";
            }
        }

        /// <summary>
        /// Runs on a worker thread so the web service call does not block the UI. Every control
        /// change after the call goes through Invoke back onto the UI thread.
        /// </summary>
        private void CheckUserName()
        {
            try
            {
                App.UpdateService.CodePlusService wfsClient=new App.UpdateService.CodePlusService();
                bool exists = wfsClient.CheckUserExist(txtUserName.Text);
                this.Invoke(new MethodInvoker(delegate
                {
                    if (exists)
                    {
                        lblUserName.ForeColor=Color.Red;
                        MessageBox.Show("已经存在该用户名，请选择其他试试！","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
                        mainForm.SetStatusText("该用户名已经存在，请重新选择。");
                    }
                    else
                    {
                        // Name is free: the form moves to step two and the button switches to its
                        // re-select role.
                        lblUserName.ForeColor=Color.Black;
                        SetEnableCtl(true);
                                btnCheckUser.Text="重选用户名";
                                mainForm.SetStatusText("检查通过，请继续注册！");
                    }
                    // Re-enabled in both outcomes, so the user can try another name or re-select.
                    btnCheckUser.Enabled=true;
                }));
            }
            catch
            {
                // Any exception, for example a network failure, lands here. The form returns to
                // step one, and Retry calls the click handler again. Because the caption is still
                // the check caption, that call starts a new check thread.
                this.Invoke(new MethodInvoker(delegate
                {
                    DialogResult result = MessageBox.Show("网络连接不正常，不能验证用户名，请检查网络配置。","提示",System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore,System.Windows.Forms.MessageBoxIcon.Warning);
                    SetEnableCtl(false);
                    btnCheckUser.Enabled=true;
                    if (result == DialogResult.Retry)
                    {
                        btnCheckUser_Click(btnCheckUser, System.EventArgs.Empty);
                    }
                }));
            }
        }

        private bool IsRight(string p_str)
        {
            return true;
        }

        private void btnRegUser_Click(object sender, System.EventArgs e)
        {
            // Register requires matching passwords and a non-empty real name and QQ; the nickname
            // and email may be empty.
            if (txtPassWord.Text.Equals(txtRePwd.Text) && txtTrueName.Text != string.Empty && txtQQ.Text != string.Empty)
            {
                btnRegUser.Enabled = false;
                mainForm.SetStatusText("正在联网注册用户信息...");
                System.Threading.ThreadStart threadStart = new System.Threading.ThreadStart(this.CreateUser);
                System.Threading.Thread thread = new System.Threading.Thread(threadStart);
                thread.Start();					
            }
            else
            {
                // On failure both password boxes are cleared, so the user must type the password
                // twice again.
                txtPassWord.Text = string.Empty;
                txtRePwd.Text = string.Empty;
                btnRegUser.Enabled=true;
                MessageBox.Show("出现错误！可能的原因是：\n\n1、密码与重复密码不一致。\n2、有项目未填写。","出错信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on a worker thread and checks the user name again right before creation, because
        /// another user may have taken it after step one.
        /// </summary>
        private void CreateUser()
        {
            try
            {
                App.UpdateService.CodePlusService wfsClient=new App.UpdateService.CodePlusService();
                mainForm.SetStatusText("建立联接...");

                if (wfsClient.CheckUserExist(txtUserName.Text))
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        lblUserName.ForeColor = Color.Red;
                        MessageBox.Show("已经存在该用户名，请选择其他试试！","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
                        mainForm.SetStatusText("该用户名已经被其他人注册！");
                        btnRegUser.Enabled = true;
                    }));
                }
                else
                {
                    // The password is sent as its MD5 hex digest, and sex is sent as the caption
                    // of the selected radio button.
                    if (wfsClient.CreateNewUser(txtUserName.Text,this.GetMd5String(txtPassWord.Text),txtTrueName.Text,txtNickName.Text,rdoSexMale.Checked?"男":"女",txtQQ.Text,txtEMail.Text))
                    {
                        this.Invoke(new MethodInvoker(delegate
                        {
                            MessageBox.Show("成功创建用户！\n欢迎" + txtTrueName.Text + "加入CodePlus！","恭喜",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
                            // The main form gets the plain typed password, not the hash sent to
                            // the service.
                            mainForm.UserName=txtUserName.Text;
                            mainForm.IsLoggedIn=true;
                            mainForm.loginPassword=txtPassWord.Text;
                            mainForm.SetStatusText("成功创建新用户："+txtUserName.Text);
                            // Fields are cleared and the form is reset to step one before it
                            // closes.
                            this.ClearText();
                            this.SetEnableCtl(false);
                            this.Close();
                        }));
                    }
                    else
                    {
                        this.Invoke(new MethodInvoker(delegate
                        {
                            MessageBox.Show("创建失败！","出错信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
                            btnRegUser.Enabled = true;
                        }));
                    }
                }
            }
            catch(Exception e1)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    MessageBox.Show("网络连接不正常，不能验证用户名，请检查网络配置。\n\n" + e1.ToString(),"提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                    // On an exception the form drops back to the step-one control state, so
                    // registering again requires a new name check.
                    this.SetEnableCtl(false);
                }));
            }
        }

        private void ClearText()
        {
            txtEMail.Text=string.Empty;
            txtNickName.Text=string.Empty;
            txtPassWord.Text=string.Empty;
            txtQQ.Text=string.Empty;
            txtRePwd.Text=string.Empty;
            txtUserName.Text=string.Empty;
            txtTrueName.Text=string.Empty;
        }

        /// <summary>
        /// Uses the same FormsAuthentication MD5 hashing as GetProcessorHash.
        /// </summary>
        private string GetMd5String(string p_str)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(p_str,"md5");
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
            // Dispose after Close frees the form's handle and controls as well.
            this.Dispose();
        }

        private void linkToServer_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The link's own visible text is the address that gets opened.
            System.Diagnostics.Process.Start(this.linkToServer.Text);
        }

    }
}
