/*
 * Dialog that sends the template file, passed in as a path, to the update web service. The
 * constructor stores the first argument and the path, and Load prefills the title from the file
 * name and the user from the machine name. Upload checks that both boxes are filled, reads the
 * file and starts an asynchronous call. It disables both buttons until kds_UploadCompleted reports
 * the outcome in lblStatus and re-enables Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Qualevex.KDDPrint
{
	/// <summary>
	/// 上传模板窗体
	/// </summary>
	public class frmUpload :System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Button btnUpload;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblStatus;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private string UpComp;
		private string MbFileName;
		public frmUpload(string comp, string mbfile)
		{
			InitializeComponent();
			UpComp = comp;
			MbFileName = mbfile;
		}

		
		private void btnUpload_Click(object sender, System.EventArgs e)
		{
			if(txtUser.Text.Trim().Length==0) 
			{
				MessageBox.Show("请输入您的姓名！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtUser.Focus();
				return;
			}
			if(txtTitle.Text.Trim().Length==0) 
			{
				MessageBox.Show("请输入当前模板名称！", "提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				txtTitle.Focus();
				return;
			}

			string txt = File.ReadAllText(MbFileName);
			try 
			{
				Update.UpdateService.kdd kds = new Update.UpdateService.kdd();
				kds.UploadCompleted += new Update.UpdateService.UploadCompletedEventHandler(kds_UploadCompleted);
				// UploadAsync returns at once; the result arrives later in kds_UploadCompleted.
				kds.UploadAsync(UpComp,txtUser.Text.Trim(),txtTitle.Text.Trim(),txt);
				lblStatus.Text = "模板上传中......";
				lblStatus.Visible = true;
				btnUpload.Enabled = false;
				// Upload stays disabled after completion as well, so the dialog sends at most one
				// upload per opening.
				btnCancel.Enabled =false;
			}
			catch(Exception ex) 
			{
				MessageBox.Show(ex.Message,"出错",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// Any error while creating or starting the call closes the dialog after the
				// message.
				this.Dispose();
			}
		}

		private void kds_UploadCompleted(object sender, Update.UpdateService.UploadCompletedEventArgs e)
		{
			// e.Error is set when the call failed, and its message is shown inline instead of in a
			// message box.
			if(e.Error!=null) 
			{
				lblStatus.Text = "上传失败！" + e.Error.Message;
			}
			else
			{
				lblStatus.Text = "模板上传中......上传完成！非常感谢您的奉献。";
			}
			btnCancel.Enabled = true;
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		private void frmUpload_Load(object sender, System.EventArgs e)
		{
			// Defaults are set on Load; the user can still edit both before uploading.
			txtTitle.Text = Path.GetFileNameWithoutExtension(MbFileName);
			txtUser.Text = System.Environment.MachineName;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpload));
			this.label1 = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.btnUpload = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(46, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "您的姓名：";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(117, 34);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(148, 21);
			this.txtUser.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(46, 68);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "模板名称：";
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(117, 65);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(148, 21);
			this.txtTitle.TabIndex = 3;
			// 
			// btnUpload
			// 
			this.btnUpload.Location = new System.Drawing.Point(86, 102);
			this.btnUpload.Name = "btnUpload";
			this.btnUpload.Size = new System.Drawing.Size(75, 23);
			this.btnUpload.TabIndex = 4;
			this.btnUpload.Text = "上传(U)";
			this.btnUpload.UseVisualStyleBackColor = true;
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(167, 102);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "退出(&X)";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblStatus
			// 
			this.lblStatus.AutoSize = true;
			this.lblStatus.ForeColor = System.Drawing.Color.Red;
			this.lblStatus.Location = new System.Drawing.Point(26, 130);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(0, 12);
			this.lblStatus.TabIndex = 6;
			this.lblStatus.Visible = false;
			// 
			// frmUpload
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 151);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnUpload);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUpload";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "上传当前模板与他人共享";
			this.Load += new System.EventHandler(this.frmUpload_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


	}
}
