/*
 * Label that the user can drag around its parent panel and select. Mouse down records the grab
 * point and moves the single FixedSingle border from the previous selection to this label. Mouse
 * move with the left button shifts the label by the cursor delta unless Locked is set. UpClickTime
 * and iType are only stored here for other code to use.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Qualevex.KDDPrint
{

	public class myLabel : System.Windows.Forms.Label 
	{
		private int MouseDownX;
		private int MouseDownY;
		//标志最后一次按下的时间
		public System.DateTime UpClickTime = System.DateTime.Now;
		//标签的类型
		public int iType = 0;
		//是否锁定（锁定后不能拖动）
		public bool Locked = false;
		public myLabel() {

		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			//按下鼠标左键移动时移动控件
			if(e.Button==MouseButtons.Left) 
			{
				//已锁定则不能移动
				if(this.Locked) {
					this.Cursor = Cursors.No;
					return;
				}
				this.Cursor = Cursors.Default;
				Point mouseXY = new Point();
				// e.X is relative to the label, so adding e.X − MouseDownX keeps the grab point
				// under the cursor. For example, grabbed at 10 and moved to 15, the label shifts 5
				// pixels right.
				mouseXY.X = this.Location.X + (e.X - this.MouseDownX);
				mouseXY.Y = this.Location.Y + (e.Y - this.MouseDownY);
				this.Location = mouseXY;

			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.MouseDownX = e.X;
			this.MouseDownY = e.Y;


			//找到当前带边框的标签
			myLabel o = null;
			Panel par = this.Parent as Panel;
			// The parent must be a Panel whose controls are all myLabel; otherwise the cast in
			// foreach fails.
			foreach(myLabel lbl in par.Controls) {
				if(lbl.BorderStyle == BorderStyle.FixedSingle) {
					o = lbl;
					break;
				}
			}
			//去除原先的边框
			if(o != this) {
				if(o!=null) o.BorderStyle = BorderStyle.None;
				this.BorderStyle = BorderStyle.FixedSingle;
			}

			
			base.OnMouseDown(e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.Cursor = Cursors.Default;
		}
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover (e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
		}

		//图片项的图像由本标签加载，随标签一起释放
		protected override void Dispose(bool disposing)
		{
			// The Image is read before base.Dispose and released only when disposing is true.
			Image img = this.Image;
			base.Dispose(disposing);
			if (disposing && img != null)
				img.Dispose();
		}

		private void InitializeComponent() 
		{
			this.SuspendLayout();
			
			this.ResumeLayout(false);
		}
	}
}
