/*
 * Shows an about dialog with the running version and lets the user check a web service for a newer
 * release. The check button starts a new thread running CheckForUpdatesFunction, so the blocking
 * network call does not hold up the dialog. That method builds the service client, fetches the
 * latest version string and compares it with ProductVersion as System.Version values. Progress is
 * reported through the mainForm field, which must be assigned before the check button is clicked
 * because both the handler and the worker dereference it. An exception anywhere in the try block
 * ends in a single warning box and a failure status.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Core
{
	public partial class UpdateForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button cmdCheck;
		public MainForm mainForm;

		private System.ComponentModel.Container components = null;

		public UpdateForm()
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
			// Owned components are released only on an explicit Dispose call, not when the
			// finalizer runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void UpdateForm_Load(object sender, System.EventArgs e)
		{
			// ProductVersion comes from the assembly's metadata and is the same value
			// CheckForUpdatesFunction compares against the server's version.
			this.richTextBox1.Text = "示例软件工作室出品\nCopyRight (c)2003-2004\n保留一切权利\n当前版本：" + this.ProductVersion ;
		}

		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.codeshare.example");
		}

		private void cmdCheck_Click(object sender, System.EventArgs e)
		{
			this.mainForm.SetStatusText("开始检查更新...");

			System.Threading.ThreadStart updatethreadstart=new System.Threading.ThreadStart(   this.CheckForUpdatesFunction );

			// A new Thread is a foreground thread by default, so the process does not exit until
			// an update check already in progress finishes.
			System.Threading.Thread updatethread=new System.Threading.Thread(updatethreadstart);
			updatethread.Start();
		}

		private void CheckForUpdatesFunction()
		{
				try
				{
					App.UpdateService.CodePlusService cp = new App.UpdateService.CodePlusService();

					this.mainForm.SetStatusText("联网成功...");

					string lastversion=cp.GetLastVersion();

					this.mainForm.SetStatusText("获得最新版本号...");

					// The Version constructor throws on a malformed string such as an empty reply,
					// and that lands in the catch below; parts compare numerically, so 1.10 is
					// newer than 1.9.
					System.Version newversion=new System.Version(lastversion);
					System.Version nowversion=new System.Version(this.ProductVersion);

					if(nowversion<newversion)
					{
						System.Windows.Forms.MessageBox.Show("发现新的CodePlus版本："+lastversion +"\n请登录www.codeshare.example网站下载最新版。","有新版本",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Information);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("您现在使用的版本即是最新版本!","信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
					}

					this.mainForm.SetStatusText("完毕!");
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show("网络连接不正常，不能检查更新，请检查网络配置。","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
					this.mainForm.SetStatusText("检查更新失败!");
				}

		}
	}
}
