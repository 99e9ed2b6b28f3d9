/*
 * This dialog lists templates shared on the update web service and downloads one. Loading the form
 * requests the list asynchronously. kds_ViewCompleted fills the list and enables Download. The
 * chosen entry is requested by its list index, and kds_DownloadCompleted parses the result into a
 * Template. That template goes to DownloadComplete before the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qualevex.DllPrint;

namespace Qualevex.KDDPrint
{
	/// <summary>
	/// 下载他人共享的模板窗体
	/// </summary>
	public class frmDownload : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstTemplate;
		private System.Windows.Forms.Button btnDownload;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblStatus;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The client is created in Load and serves both the list request and the downloads. A
		/// download is requested by list index, so it relies on the list order matching the
		/// service's order.
		/// </summary>
		private Update.UpdateService.kdd kds;

		public delegate void DownloadCompleteHandler(Template t);
		public event DownloadCompleteHandler DownloadComplete;

		public frmDownload()
		{
			InitializeComponent();
		}

		private void frmDownload_Load(object sender, System.EventArgs e)
		{
			kds = new Update.UpdateService.kdd();
			kds.ViewCompleted += new Update.UpdateService.ViewCompletedEventHandler(kds_ViewCompleted);
			kds.DownloadCompleted += new Update.UpdateService.DownloadCompletedEventHandler(kds_DownloadCompleted);
			lblStatus.Text = "正在获取共享模板列表......";
			// Download stays disabled until this request succeeds. If it fails, only the status
			// text changes.
			kds.ViewAsync();
		}

		private void kds_ViewCompleted(object sender, Update.UpdateService.ViewCompletedEventArgs e)
		{
			if(e.Error!=null) 
			{
				lblStatus.Text = "获取模板列表失败！" + e.Error.Message;
				return;
			}
			lstTemplate.Items.AddRange(e.Result);
			lblStatus.Text = "共有" + e.Result.Length.ToString() + "个共享模板。";
			btnDownload.Enabled = true;
		}

		private void btnDownload_Click(object sender, System.EventArgs e)
		{
			// This handler is also wired to the list's DoubleClick. Double-clicking before the
			// list arrives, or with nothing selected, lands here.
			if(lstTemplate.SelectedIndex<0) 
			{
				MessageBox.Show("请选择要下载的模板！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			lblStatus.Text = "模板下载中......";
			// Disabled while a download runs so a second request cannot start.
			// kds_DownloadCompleted re-enables it on both success and failure.
			btnDownload.Enabled = false;
			kds.DownloadAsync(lstTemplate.SelectedIndex);
		}

		private void kds_DownloadCompleted(object sender, Update.UpdateService.DownloadCompletedEventArgs e)
		{
			btnDownload.Enabled = true;
			if(e.Error!=null) 
			{
				lblStatus.Text = "下载失败！" + e.Error.Message;
				return;
			}
			// A null result means the downloaded content could not be read as a template. The form
			// then stays open for another choice.
			Template t = Template.LoadTemplateByCode(e.Result);
			if(t==null) 
			{
				lblStatus.Text = "";
				MessageBox.Show("无效的模板文件！","出错",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// 下载的模板还不是本地文件，保存时需要另存为
			t.XmlFile = "";
			// Without a subscriber the template is dropped, but the form still closes.
			if(DownloadComplete!=null) DownloadComplete(t);
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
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
			this.lstTemplate = new System.Windows.Forms.ListBox();
			this.btnDownload = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lstTemplate
			// 
			this.lstTemplate.ItemHeight = 12;
			this.lstTemplate.Location = new System.Drawing.Point(12, 12);
			this.lstTemplate.Name = "lstTemplate";
			this.lstTemplate.Size = new System.Drawing.Size(310, 196);
			this.lstTemplate.TabIndex = 0;
			this.lstTemplate.DoubleClick += new System.EventHandler(this.btnDownload_Click);
			// 
			// btnDownload
			// 
			this.btnDownload.Enabled = false;
			this.btnDownload.Location = new System.Drawing.Point(166, 216);
			this.btnDownload.Name = "btnDownload";
			this.btnDownload.Size = new System.Drawing.Size(75, 23);
			this.btnDownload.TabIndex = 1;
			this.btnDownload.Text = "下载(&D)";
			this.btnDownload.UseVisualStyleBackColor = true;
			this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(247, 216);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "退出(&X)";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblStatus
			// 
			this.lblStatus.AutoSize = true;
			this.lblStatus.ForeColor = System.Drawing.Color.Red;
			this.lblStatus.Location = new System.Drawing.Point(12, 248);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(0, 12);
			this.lblStatus.TabIndex = 3;
			// 
			// frmDownload
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(334, 269);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnDownload);
			this.Controls.Add(this.lstTemplate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDownload";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "下载他人共享的模板";
			this.Load += new System.EventHandler(this.frmDownload_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
