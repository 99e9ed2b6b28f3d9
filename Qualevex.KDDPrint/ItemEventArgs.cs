/*
 * These types carry the result of adding or editing a data item between the text and image dialogs
 * and their owner. A dialog builds a DataItem, and Confirm validates it and calls the add or edit
 * callback. The handler reports back through isOk and ErrMessage, and Confirm then either closes
 * the dialog with OK or shows the handler's message.
 */
using System;
using System.Windows.Forms;
using Qualevex.DllPrint;

namespace Qualevex.KDDPrint
{
	/// <summary>
	/// 增加信息项事件参数：处理者设置 isOk，失败时给出 ErrMessage
	/// </summary>
	public class AddItemEventArgs : EventArgs
	{
		public DataItem NewItem;
		public string ErrMessage;
		public bool isOk;
	}

	/// <summary>
	/// 修改信息项事件参数：SourceItem 为原信息项，NewItem 为修改后的信息项
	/// </summary>
	public class EditItemEventArgs : EventArgs
	{
		public DataItem SourceItem;
		public DataItem NewItem;
		public string ErrMessage;
		public bool isOk;
	}

	/// <summary>
	/// 文字项和图像项窗体的确定：检查新信息项，交给增加或修改的处理者，成功则关闭窗体，否则显示原因
	/// </summary>
	internal static class ItemDialog
	{
		public static void Confirm(Form dialog, DataItem item, DataItem source, Action<AddItemEventArgs> add, Action<EditItemEventArgs> edit)
		{
			string msg = item.Check();
			// A non-empty message from Check stops here, before any add or edit handler runs.
			if(msg.Length>0) 
			{
				MessageBox.Show(msg,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			bool isOk;
			string errMessage;
			// A null source means the dialog was opened to add a new item. Otherwise the handler
			// receives both the original and the changed item.
			if(source==null) 
			{
				AddItemEventArgs a = new AddItemEventArgs();
				a.NewItem = item;
				add(a);
				isOk = a.isOk;
				errMessage = a.ErrMessage;
			}
			else
			{
				EditItemEventArgs e = new EditItemEventArgs();
				e.SourceItem = source;
				e.NewItem = item;
				edit(e);
				isOk = e.isOk;
				errMessage = e.ErrMessage;
			}
			// isOk starts false, so a handler that never sets it leaves the dialog open.
			if(isOk) 
			{
				dialog.DialogResult = DialogResult.OK;
				dialog.Close();
			}
			else
			{
				MessageBox.Show(errMessage,"提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
	}
}
