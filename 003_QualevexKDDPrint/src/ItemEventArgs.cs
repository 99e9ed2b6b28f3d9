using System;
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
	/// 修改信息项事件参数：SoruceItem 为原信息项，NewItem 为修改后的信息项
	/// </summary>
	public class EditItemEventArgs : EventArgs
	{
		public DataItem SoruceItem;
		public DataItem NewItem;
		public string ErrMessage;
		public bool isOk;
	}
}
