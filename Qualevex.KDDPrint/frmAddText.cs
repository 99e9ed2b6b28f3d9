/*
 * This dialog adds or edits a text item with its content, display format and position in
 * millimetres. The add constructor prefills the name and position and selects the first format.
 * The edit constructor copies every field from the item and keeps it as SourceItem. Picking a
 * preset from cboDefault overwrites the content box. On OK the fields become a DataItem with iType
 * 0 and go to ItemDialog.Confirm, which raises the add or edit event depending on SourceItem.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qualevex.DllPrint;

namespace Qualevex.KDDPrint
{
	/// <summary>
	/// 增加或修改文字信息项窗体
	/// </summary>
	public class frmAddText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cboValue;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cboFormat;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cboDefault;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.NumericUpDown numX;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numY;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// This stays null in add mode and is set only by the editing constructor. Its value
		/// decides whether Confirm raises AddItemOkHandle or EditItemOkHandle.
		/// </summary>
		private DataItem SourceItem;

		public delegate void AddItemOk(object sender, AddItemEventArgs e);
		public event AddItemOk AddItemOkHandle;
		public delegate void EditItemOk(object sender, EditItemEventArgs e);
		public event EditItemOk EditItemOkHandle;

		/// <summary>
		/// 增加信息项：名称和位置（毫米）
		/// </summary>
		public frmAddText(string key, float x, float y)
		{
			InitializeComponent();
			txtName.Text = key;
			numX.Value = Convert.ToDecimal(x);
			numY.Value = Convert.ToDecimal(y);
			// A new item starts on the first entry of DataItem.FormatArriy.
			cboFormat.SelectedIndex = 0;
		}

		/// <summary>
		/// 修改信息项：各项内容取自原信息项
		/// </summary>
		public frmAddText(DataItem item)
		{
			InitializeComponent();
			SourceItem = item;
			this.Text = "信息项属性";
			txtName.Text = item.ItemKey;
			cboValue.Text = item.ItemValue;
			// Setting Text rather than choosing an index keeps a stored format even when it is not
			// one of the listed entries.
			cboFormat.Text = item.Format;
			numX.Value = Convert.ToDecimal(item.X);
			// The spinners accept -10000 to 10000 mm with one decimal place. An item stored
			// outside that range makes setting Value throw.
			numY.Value = Convert.ToDecimal(item.Y);
		}

		private void cboDefault_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The preset list is drop-down only, so the text passed here is always one of its four
			// fixed labels. The returned value replaces whatever was typed.
			cboValue.Text = DataItem.GetDefaultValue(cboDefault.Text);
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			DataItem item = new DataItem();
			item.ItemKey = txtName.Text.Trim();
			// Unlike the name, the content is not trimmed, so spaces around it are kept.
			item.ItemValue = cboValue.Text;
			item.Format = cboFormat.Text;
			item.X = Convert.ToSingle(numX.Value);
			item.Y = Convert.ToSingle(numY.Value);
			// iType 0 marks a text item. The image dialog uses 1.
			item.iType = 0;
			ItemDialog.Confirm(this, item, SourceItem,
				delegate(AddItemEventArgs add) { if(AddItemOkHandle!=null) AddItemOkHandle(this,add); },
				delegate(EditItemEventArgs edit) { if(EditItemOkHandle!=null) EditItemOkHandle(this,edit); });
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
			this.cboValue = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cboFormat = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cboDefault = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.numX = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.numY = new System.Windows.Forms.NumericUpDown();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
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
			this.label2.Text = "信息项内容：";
			// 
			// cboValue
			// 
			this.cboValue.Items.AddRange(DataItem.TextFunction);
			this.cboValue.Location = new System.Drawing.Point(107, 49);
			this.cboValue.Name = "cboValue";
			this.cboValue.Size = new System.Drawing.Size(200, 20);
			this.cboValue.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 82);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(77, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "显示格式：";
			// 
			// cboFormat
			// 
			this.cboFormat.Items.AddRange(DataItem.FormatArriy);
			this.cboFormat.Location = new System.Drawing.Point(107, 79);
			this.cboFormat.Name = "cboFormat";
			this.cboFormat.Size = new System.Drawing.Size(200, 20);
			this.cboFormat.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(77, 12);
			this.label4.TabIndex = 6;
			this.label4.Text = "预设内容：";
			// 
			// cboDefault
			// 
			this.cboDefault.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDefault.Items.AddRange(new object[] {
			"当前年份(4位数字)",
			"当前月份(2位数字)",
			"当前日份(2位数字)",
			"当前年月日(yyyy-mm-dd)"});
			this.cboDefault.Location = new System.Drawing.Point(107, 109);
			this.cboDefault.Name = "cboDefault";
			this.cboDefault.Size = new System.Drawing.Size(200, 20);
			this.cboDefault.TabIndex = 7;
			this.cboDefault.SelectedIndexChanged += new System.EventHandler(this.cboDefault_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(24, 142);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(77, 12);
			this.label5.TabIndex = 8;
			this.label5.Text = "X坐标(毫米)：";
			// 
			// numX
			// 
			this.numX.DecimalPlaces = 1;
			this.numX.Location = new System.Drawing.Point(107, 139);
			this.numX.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numX.Minimum = new decimal(new int[] {10000, 0, 0, -2147483648});
			this.numX.Name = "numX";
			this.numX.Size = new System.Drawing.Size(70, 21);
			this.numX.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(24, 172);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(77, 12);
			this.label6.TabIndex = 10;
			this.label6.Text = "Y坐标(毫米)：";
			// 
			// numY
			// 
			this.numY.DecimalPlaces = 1;
			this.numY.Location = new System.Drawing.Point(107, 169);
			this.numY.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numY.Minimum = new decimal(new int[] {10000, 0, 0, -2147483648});
			this.numY.Name = "numY";
			this.numY.Size = new System.Drawing.Size(70, 21);
			this.numY.TabIndex = 11;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(151, 207);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 12;
			this.btnOk.Text = "确定(&O)";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(232, 207);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "取消(&C)";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmAddText
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(334, 248);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.numY);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.numX);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cboDefault);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cboFormat);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cboValue);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddText";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "增加文字信息项";
			((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
