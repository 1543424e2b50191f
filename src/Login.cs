/*
 * A fixed-size login dialog: the login button checks the name and password with the
 * App.UpdateService web service. When they are accepted, it records the user on the MainForm held
 * in mainForm and closes. A rejected login, or any exception, is shown in a warning box and in
 * that form's status bar. mainForm must be set before a non-empty name is submitted, because the
 * handler uses it without a check.
 */
using System;
using System.Windows.Forms;

namespace App.Core
{
	/// <summary>
	/// 登录CodePlus.Net
	/// </summary>
	public class LoginForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpInfo;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label lblPassWord;
		private System.Windows.Forms.TextBox txtPassWord;
		private System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.Button btnCancel;
		public MainForm mainForm;

		private System.ComponentModel.Container components = null;

		public LoginForm()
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
			this.lblUserName = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.lblPassWord = new System.Windows.Forms.Label();
			this.txtPassWord = new System.Windows.Forms.TextBox();
			this.btnLogin = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpInfo
			// 
			this.grpInfo.Controls.Add(this.lblUserName);
			this.grpInfo.Controls.Add(this.txtUserName);
			this.grpInfo.Controls.Add(this.lblPassWord);
			this.grpInfo.Controls.Add(this.txtPassWord);
			this.grpInfo.Location = new System.Drawing.Point(8, 8);
			this.grpInfo.Name = "grpInfo";
			this.grpInfo.Size = new System.Drawing.Size(256, 88);
			this.grpInfo.TabIndex = 0;
			this.grpInfo.TabStop = false;
			this.grpInfo.Text = "请输入用户名和密码";
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 28);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(56, 16);
			this.lblUserName.TabIndex = 0;
			this.lblUserName.Text = "用户名：";
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(80, 24);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(160, 21);
			this.txtUserName.TabIndex = 1;
			this.txtUserName.Text = "";
			// 
			// lblPassWord
			// 
			this.lblPassWord.Location = new System.Drawing.Point(16, 60);
			this.lblPassWord.Name = "lblPassWord";
			this.lblPassWord.Size = new System.Drawing.Size(56, 16);
			this.lblPassWord.TabIndex = 2;
			this.lblPassWord.Text = "密码：";
			// 
			// txtPassWord
			// 
			this.txtPassWord.Location = new System.Drawing.Point(80, 56);
			this.txtPassWord.Name = "txtPassWord";
			this.txtPassWord.PasswordChar = '*';
			this.txtPassWord.Size = new System.Drawing.Size(160, 21);
			this.txtPassWord.TabIndex = 3;
			this.txtPassWord.Text = "";
			// 
			// btnLogin
			// 
			this.btnLogin.Location = new System.Drawing.Point(128, 104);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(64, 23);
			this.btnLogin.TabIndex = 4;
			this.btnLogin.Text = "登录";
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(200, 104);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// LoginForm
			// 
			this.AcceptButton = this.btnLogin;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(274, 135);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnLogin);
			this.Controls.Add(this.grpInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "登录CodePlus";
			this.grpInfo.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnLogin_Click(object sender, System.EventArgs e)
		{
			if (txtUserName.Text == string.Empty)
			{
				MessageBox.Show("请输入合法的用户名","警告",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			mainForm.SetStatusText("正在联网登录...");
			try
			{
				App.UpdateService.CodePlusService wfsClient=new App.UpdateService.CodePlusService();
				// Only the AppConfig hash of the password goes to the service, together with the
				// processor hash; the plain password is stored on the main form only after the
				// service accepts it.
				if (wfsClient.CheckIn(txtUserName.Text,AppConfig.HashPassword(txtPassWord.Text),DonationForm.GetProcessorHash()))
				{
					mainForm.UserName=txtUserName.Text;
					mainForm.IsLoggedIn=true;
					mainForm.loginPassword=txtPassWord.Text;
					mainForm.SetStatusText("登录成功："+txtUserName.Text);
					this.Close();
				}
				else
				{
					MessageBox.Show("用户名或密码错误，登录失败！","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
					mainForm.SetStatusText("登录失败。");
				}
			}
			catch
			{
				MessageBox.Show("网络连接不正常，不能登录，请检查网络配置。","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				mainForm.SetStatusText("登录失败。");
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
