/*
 * Runs an online update: on load it reads the version of the program executable in this folder and
 * asks the update web service, asynchronously, for the files to fetch. It starts one FileDownload
 * per returned URL, saving into the program's folder. Download threads report through events: an
 * error is shown on the UI thread while the download thread waits for the answer, and each
 * completion is marshalled back and counted there. A 200 ms timer redraws the progress bar from
 * the summed lengths of all downloads until the last completion stops it and sets the final
 * status.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Update
{
	/// <summary>
	/// 在线升级窗体：向服务询问新版本文件，并用 FileDownload 多线程下载到程序目录
	/// </summary>
	public class frmUpdate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar pbDownload;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// One entry per URL the service returned; it is created in kds_UpdateCompleted and stays
		/// null until then, and the timer only starts after it exists.
		/// </summary>
		private FileDownload[] Downloads;
		/// <summary>
		/// Counts finished downloads, whether they succeeded or failed; it is only changed inside
		/// BeginInvoke on the UI thread, so no lock is needed.
		/// </summary>
		private int CompleteCount;
		/// <summary>
		/// Set when any download ends without a saved file name; it picks the final status text.
		/// </summary>
		private bool isFail;

		public frmUpdate()
		{
			InitializeComponent();
		}

		private void frmUpdate_Load(object sender, System.EventArgs e)
		{
			// Stays empty when the executable is missing, so the service is then asked with an
			// empty version.
			string version = "";
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Qualevex.KDDPrint.exe");
			if(File.Exists(exe)) version = AssemblyName.GetAssemblyName(exe).Version.ToString();
			UpdateService.kdd kds = new UpdateService.kdd();
			kds.UpdateCompleted += new UpdateService.UpdateCompletedEventHandler(kds_UpdateCompleted);
			lblStatus.Text = "正在检查新版本......";
			// In this event-based proxy the completion handler runs on the calling UI thread,
			// which is why kds_UpdateCompleted sets control text directly.
			kds.UpdateAsync(version);
		}

		private void kds_UpdateCompleted(object sender, UpdateService.UpdateCompletedEventArgs e)
		{
			if(e.Error!=null) 
			{
				lblStatus.Text = "升级失败！" + e.Error.Message;
				return;
			}
			// A null or empty list means the service has nothing newer for this version, so no
			// download or timer starts.
			if(e.Result==null || e.Result.Length==0) 
			{
				lblStatus.Text = "已是最新版本。";
				return;
			}
			lblStatus.Text = "正在下载新版本......";
			Downloads = new FileDownload[e.Result.Length];
			// Started before the downloads so progress shows from the first bytes; only the last
			// completion stops it.
			timer1.Start();
			for(int i=0;i<e.Result.Length;i++) 
			{
				string name = Path.GetFileName(new Uri(e.Result[i]).LocalPath);
				Downloads[i] = new FileDownload(e.Result[i], 3, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name));
				Downloads[i].tag = name;
				Downloads[i].DownloadError += new FileDownload.DownloadErrorHandler(fd_DownloadError);
				Downloads[i].CompleteDownload += new FileDownload.CompleteDownloadHandler(fd_CompleteDownload);
				Downloads[i].Start();
			}
		}

		/// <summary>
		/// 由下载线程调用：询问用户是否重试
		/// </summary>
		private void fd_DownloadError(object sender, DownloadErrorEventArgs e)
		{
			// Invoke runs the message box on the UI thread and blocks this download thread until
			// the user answers.
			DialogResult r = (DialogResult)this.Invoke(new Func<DialogResult>(delegate
			{
				return MessageBox.Show(e.tag + "：" + e.Message, "下载出错", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
			}));
			e.isCancel = (r == DialogResult.Retry);
		}

		/// <summary>
		/// 由下载线程调用，转到界面线程计数
		/// </summary>
		private void fd_CompleteDownload(object sender, CompleteDownloadEventArgs e)
		{
			// BeginInvoke queues the counting on the UI thread without blocking the download
			// thread, so CompleteCount and isFail are only touched there.
			this.BeginInvoke(new MethodInvoker(delegate
			{
				if(e.SaveFileName.Length==0) isFail = true;
				CompleteCount++;
				// With three downloads, the first two completions return here, and the third stops
				// the timer, draws the final progress and sets the status.
				if(CompleteCount<Downloads.Length) return;
				timer1.Stop();
				ShowProgress();
				lblStatus.Text = isFail ? "升级失败！" : "升级完成！";
			}));
		}

		private void ShowProgress()
		{
			long length = 0, down = 0;
			foreach(FileDownload fd in Downloads) 
			{
				length += fd.FileLength;
				down += fd.DownloadLength;
			}
			// Progress is total bytes received over total length: 150 of 600 gives 25. It is
			// capped at 100 and left unchanged while no length is known yet.
			if(length>0) pbDownload.Value = (int)Math.Min(100, down * 100 / length);
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			ShowProgress();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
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
			this.components = new System.ComponentModel.Container();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pbDownload = new System.Windows.Forms.ProgressBar();
			this.btnClose = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.AutoSize = true;
			this.lblStatus.Location = new System.Drawing.Point(20, 20);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(0, 12);
			this.lblStatus.TabIndex = 0;
			// 
			// pbDownload
			// 
			this.pbDownload.Location = new System.Drawing.Point(20, 45);
			this.pbDownload.Name = "pbDownload";
			this.pbDownload.Size = new System.Drawing.Size(310, 20);
			this.pbDownload.TabIndex = 1;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(255, 78);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "关闭(&X)";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 200;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmUpdate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(350, 115);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.pbDownload);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmUpdate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "在线升级";
			this.Load += new System.EventHandler(this.frmUpdate_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
