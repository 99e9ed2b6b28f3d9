/*
 * One positioned element of a print template: its key, X and Y position, raw value, format and
 * font settings, plus a type code. PrintDoc_PrintPage reads that code as 0 for text, 1 for an
 * image file path and 2 for a line. FormatValue runs the raw value through
 * DataHelper.GetFormatValue on every read, so text functions such as =Now() are evaluated when the
 * page is drawn. Items are stored as the values of Template.Items and serialized with it.
 */
using System;

namespace Qualevex.DllPrint
{
    [Serializable]
    public class DataItem
    {
        private string _ItemKey = "";
        /// <summary>
        /// New items start at position 1,1. A FontSize or FontColor of 0 makes printing fall back
        /// to the default font size or to black.
        /// </summary>
        private float _X = 1;
        private float _Y = 1;
        private string _ItemValue = "";
        private string _Format = "";
        private string _FontName = "";
        private float _FontSize = 0F;
        private int _FontColor = 0;
        private string _Style = "";
        private int _iType = 0;
        private string _Tag = "";
        private bool _isLock = false;

        public DataItem()
        {
        }

        /// <summary>
        /// These lists name the formats and text functions GetFormatValue recognises. The format
        /// names must match its case labels exactly, while the functions are matched ignoring case.
        /// </summary>
        public static string[] FormatArriy = new string[] { "普通文本", "年份(4位数字)", "月份(2位数字)", "日份(2位数字)", "短日期(yyyy-mm-dd)", "长日期(yyyy年mm月dd日)", "小时(24小时制)", "分钟", "秒", "大写数字", "大写数值", "中文大写数字", "中文大写数值", "中文大写金额" };
        public static string[] TextFunction = new string[] { "=Now()", "=Year()", "=Month()", "=Day()", "=Hour()", "=Minute()", "=Second()" };

        public string ItemKey
        {
            set { _ItemKey = value; }
            get { return _ItemKey; }
        }
        public float X
        {
            set { _X = value; }
            get { return _X; }
        }
        /// <summary>
        /// For a line item (iType 2), PrintDoc_PrintPage uses Y as the pen width and FontColor as
        /// the ARGB colour.
        /// </summary>
        public float Y
        {
            set { _Y = value; }
            get { return _Y; }
        }
        public string ItemValue
        {
            set { _ItemValue = value; }
            get { return _ItemValue; }
        }
        public string Format
        {
            set
            {
                _Format = value;
            }
            get
            {
                return _Format;
            }
        }

        /// <summary>
        /// Because it is recomputed on each read, a date format on a value that is not a date
        /// throws here rather than when the value is set.
        /// </summary>
        public string FormatValue
        {
            get
            {
                return DataHelper.GetFormatValue(_Format,_ItemValue);
            }
        }

        public string FontName
        {
            set { _FontName = value; }
            get { return _FontName; }
        }
        public float FontSize
        {
            set { _FontSize = value; }
            get { return _FontSize; }
        }
        public int FontColor
        {
            set { _FontColor = value; }
            get { return _FontColor; }
        }
        public string Style
        {
            set { _Style = value; }
            get { return _Style; }
        }
        public int iType
        {
            set { _iType = value; }
            get { return _iType; }
        }
        public string Tag
        {
            set { _Tag = value; }
            get { return _Tag; }
        }
        public bool isLock
        {
            set { _isLock = value; }
            get { return _isLock; }
        }

        /// <summary>
        /// Returns "" when the item is valid, otherwise a message for the first problem: a missing
        /// key, then a missing value, with a separate message for image items (iType 1).
        /// </summary>
        public string Check()
        {
            if (ItemKey.Length == 0)
            {
                return "信息项名称不能为空！";
            }
            if (ItemValue.Length == 0)
            {
                if (iType == 1)
                {
                    return "请选择图像文件！";
                }
                return "信息项内容不能为空！";
            }
            return "";
        }


        public static string GetDefaultValue(string format)
        {
            return DataHelper.GetDefaultFormatValue(format);
        }
     
    }
}
