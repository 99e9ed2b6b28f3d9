/*
 * This dialog edits a template's paper size in millimetres. The constructor copies PagerWidth and
 * PagerHeight into two spinners. OK writes them straight back into the same Template and closes
 * with DialogResult OK. Cancel closes without touching the template.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qualevex.DllPrint;

namespace Qualevex.KDDPrint
{
	/// <summary>
	/// 设置纸张大小窗体（单位：毫米）
	/// </summary>
	public class frmSetPager : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numWidth;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numHeight;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// This holds the caller's own Template object, so the sizes written on OK are seen by the
		/// caller directly.
		/// </summary>
		private Template Pager;

		public frmSetPager(Template pager)
		{
			InitializeComponent();
			Pager = pager;
			// Both spinners range from 0 to 10000 with one decimal place. A stored size outside
			// that range makes setting Value throw.
			numWidth.Value = Convert.ToDecimal(pager.PagerWidth);
			numHeight.Value = Convert.ToDecimal(pager.PagerHeight);
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Writing back happens only here, so closing by any other route leaves the template as
			// it was.
			Pager.PagerWidth = Convert.ToSingle(numWidth.Value);
			Pager.PagerHeight = Convert.ToSingle(numHeight.Value);
			this.DialogResult = DialogResult.OK;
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
			this.label1 = new System.Windows.Forms.Label();
			this.numWidth = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.numHeight = new System.Windows.Forms.NumericUpDown();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(30, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(89, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "纸张宽度(毫米)：";
			// 
			// numWidth
			// 
			this.numWidth.DecimalPlaces = 1;
			this.numWidth.Location = new System.Drawing.Point(125, 21);
			this.numWidth.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numWidth.Name = "numWidth";
			this.numWidth.Size = new System.Drawing.Size(80, 21);
			this.numWidth.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(30, 54);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(89, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "纸张高度(毫米)：";
			// 
			// numHeight
			// 
			this.numHeight.DecimalPlaces = 1;
			this.numHeight.Location = new System.Drawing.Point(125, 51);
			this.numHeight.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numHeight.Name = "numHeight";
			this.numHeight.Size = new System.Drawing.Size(80, 21);
			this.numHeight.TabIndex = 3;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(49, 90);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "确定(&O)";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(130, 90);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "取消(&C)";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// frmSetPager
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(254, 131);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.numHeight);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numWidth);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSetPager";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "纸张大小";
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
