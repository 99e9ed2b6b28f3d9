/*
 * This dialog adds or edits an image item. One constructor prefills a name and a position for a
 * new item. The other loads an existing item and keeps it as SourceItem. On OK the fields become a
 * DataItem with iType 1 and go to ItemDialog.Confirm. Confirm raises AddItemOkHandle when
 * SourceItem is null and EditImageOkHandle otherwise. The form closes only if the handler reports
 * success.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qualevex.DllPrint;

namespace Qualevex.KDDPrint
{
	/// <summary>
	/// 增加或修改图像信息项窗体
	/// </summary>
	public class frmAddImage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown numX;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numY;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog ofdImage;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// This stays null in add mode and is set only by the editing constructor. Its value
		/// decides which of the two events Confirm raises.
		/// </summary>
		private DataItem SourceItem;

		public delegate void AddImageItemOk(object sender, AddItemEventArgs e);
		public event AddImageItemOk AddItemOkHandle;
		public delegate void EditImageItemOk(object sender, EditItemEventArgs e);
		public event EditImageItemOk EditImageOkHandle;

		/// <summary>
		/// 增加图像项：名称和位置（毫米）
		/// </summary>
		public frmAddImage(string key, float x, float y)
		{
			InitializeComponent();
			txtName.Text = key;
			// The X and Y spinners accept -10000 to 10000 with one decimal place. Setting Value
			// outside that range makes NumericUpDown throw.
			numX.Value = Convert.ToDecimal(x);
			numY.Value = Convert.ToDecimal(y);
		}

		/// <summary>
		/// 修改图像项：各项内容取自原信息项
		/// </summary>
		public frmAddImage(DataItem item)
		{
			InitializeComponent();
			SourceItem = item;
			this.Text = "图像项属性";
			txtName.Text = item.ItemKey;
			txtFile.Text = item.ItemValue;
			// Editing inherits the same range limit, so an item stored outside ±10000 mm cannot be
			// opened here.
			numX.Value = Convert.ToDecimal(item.X);
			numY.Value = Convert.ToDecimal(item.Y);
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			if(ofdImage.ShowDialog(this)==DialogResult.OK) 
			{
				txtFile.Text = ofdImage.FileName;
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			DataItem item = new DataItem();
			item.ItemKey = txtName.Text.Trim();
			// The image file path is stored as the item's value. Text items keep their content in
			// this same field.
			item.ItemValue = txtFile.Text.Trim();
			item.X = Convert.ToSingle(numX.Value);
			item.Y = Convert.ToSingle(numY.Value);
			// iType 1 marks an image item. The text dialog uses 0.
			item.iType = 1;
			// The anonymous methods raise an event only if it has subscribers. With none, isOk
			// stays false and the dialog remains open.
			ItemDialog.Confirm(this, item, SourceItem,
				delegate(AddItemEventArgs add) { if(AddItemOkHandle!=null) AddItemOkHandle(this,add); },
				delegate(EditItemEventArgs edit) { if(EditImageOkHandle!=null) EditImageOkHandle(this,edit); });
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
			this.label1 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.numX = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.numY = new System.Windows.Forms.NumericUpDown();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.ofdImage = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.numX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numY)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "信息项名称：";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(107, 19);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(200, 21);
			this.txtName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "图像文件：";
			// 
			// txtFile
			// 
			this.txtFile.Location = new System.Drawing.Point(107, 49);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(160, 21);
			this.txtFile.TabIndex = 3;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(273, 48);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(34, 23);
			this.btnBrowse.TabIndex = 4;
			this.btnBrowse.Text = "...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(24, 82);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(77, 12);
			this.label5.TabIndex = 5;
			this.label5.Text = "X坐标(毫米)：";
			// 
			// numX
			// 
			this.numX.DecimalPlaces = 1;
			this.numX.Location = new System.Drawing.Point(107, 79);
			this.numX.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numX.Minimum = new decimal(new int[] {10000, 0, 0, -2147483648});
			this.numX.Name = "numX";
			this.numX.Size = new System.Drawing.Size(70, 21);
			this.numX.TabIndex = 6;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(24, 112);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(77, 12);
			this.label6.TabIndex = 7;
			this.label6.Text = "Y坐标(毫米)：";
			// 
			// numY
			// 
			this.numY.DecimalPlaces = 1;
			this.numY.Location = new System.Drawing.Point(107, 109);
			this.numY.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numY.Minimum = new decimal(new int[] {10000, 0, 0, -2147483648});
			this.numY.Name = "numY";
			this.numY.Size = new System.Drawing.Size(70, 21);
			this.numY.TabIndex = 8;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(151, 147);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 9;
			this.btnOk.Text = "确定(&O)";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(232, 147);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "取消(&C)";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ofdImage
			// 
			this.ofdImage.Filter = "图像文件|*.bmp;*.jpg;*.gif;*.png|所有文件|*.*";
			this.ofdImage.Title = "选择图像文件";
			// 
			// frmAddImage
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(334, 188);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.numY);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.numX);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddImage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "增加图像信息项";
			((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
