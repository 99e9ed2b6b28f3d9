/*
 * Loads and saves print templates and turns item values into printable text. Templates are written
 * as XML through XmlSerializer. They are read back either from such XML or, for files ending in
 * .smb, from an OLE DB database whose tt and list tables supply the page and its text items.
 * GetFormatValue first replaces a text function such as =Now() with the current time, then applies
 * a named format from DataItem.FormatArriy or a composite format string. The Chinese numeral
 * formats go through private converters that split the integer part into four-digit groups. All
 * members are static and share no state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Data;
using System.Data.OleDb;

namespace Qualevex.DllPrint
{
    static class DataHelper
    {
        /// <summary>
        /// 保存模板
        /// </summary>
        /// <param name="Pager">页面模板</param>
        /// <param name="filename">保存文件的位置）</param>
        public static string SaveTemplate(Template Pager, string filename)
        {
            // The template is serialized to memory before any file is touched, and the bytes are
            // decoded as UTF-8 into the text that is written out.
            MemoryStream ms = new MemoryStream();
            XmlSerializer xs = new XmlSerializer(typeof(Template));
            xs.Serialize(ms, Pager);
            string xmlString = Encoding.GetEncoding("utf-8").GetString(ms.ToArray());
            ms.Dispose();
            try
            {
                // An empty name falls back to the path stored in the template's XmlFile; a null
                // name throws inside the try and gives "".
                if (filename.Length == 0)
                {
                    filename = Pager.XmlFile;
                }
                // File.WriteAllText creates or overwrites the file. The returned path tells the
                // caller where the file went, and "" stands for any write failure.
                File.WriteAllText(filename, xmlString);
                return filename;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 从模板文件中获取打印模板对象
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Template LoadTemplate(string filename)
        {
            // Every failure here ends as null, including an unreadable file or text that does not
            // deserialize: a null from LoadTemplateByCode makes the XmlFile assignment throw, and
            // the catch turns that into null too.
            try
            {
                //通过扩展名判断是加载SMB模板还是XML模板
                if (string.Equals(".smb", Path.GetExtension(filename), StringComparison.CurrentCultureIgnoreCase))
                {
                    // The SMB loader sets no XmlFile, so saving such a template with an empty file
                    // name writes to "" and returns "".
                    return LoadTemplateBySMB(filename);
                }
                string mbcode = File.ReadAllText(filename);
                Template mb = DataHelper.LoadTemplateByCode(mbcode);
                // XmlFile records the source path so that a later save with an empty name writes
                // back to this file.
                mb.XmlFile = filename;
                return mb;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 加载早期的SMB模板
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <returns></returns>
        public static Template LoadTemplateBySMB(string filename)
        {
            // Only a failure to open the database is turned into null here; errors in the queries
            // below reach the caller.
            OleDbConnection con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;;Data Source=" + filename + ";jet OleDB:Database Password=YOUR_DB_PASSWORD;User ID=Admin;");
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return null;
            }
            Template mb = new Template();
            // Only the first row of tt is read. When tt is empty, the template keeps its defaults:
            // an empty title and a size of zero. The picture bytes are kept as Base64 in ImgData,
            // which BackImg decodes on demand.
            string sqlselect = "select top 1 [name],[wh],[ht],[pic] from [tt]";
            OleDbCommand com = new OleDbCommand(sqlselect, con);
            OleDbDataReader reader = com.ExecuteReader();
            if (reader.Read())
            {
                mb.title = (string)reader["name"];
                mb.PagerWidth = Convert.ToSingle(reader["wh"]);
                mb.PagerHeight = Convert.ToSingle(reader["ht"]);
                mb.ImgData = Convert.ToBase64String((byte[])reader["pic"]);
            }

            reader.Close();
            // Each row of list becomes one text item (iType 0) holding its label, font and
            // position.
            sqlselect = "select [id],[lb],[px],[py],[font],[fontsize] from [list] order by [id] asc";
            com.CommandText = sqlselect;
            reader = com.ExecuteReader();
            while (reader.Read())
            {
                DataItem dt = new DataItem();
                dt.FontName = (string)reader["font"];
                dt.FontSize = Convert.ToSingle(reader["fontsize"]);
                // Keys are "item" plus the id, for example id 7 gives "item7". Items.Add throws on
                // a repeated key, so ids must be unique.
                dt.ItemKey = "item" + Convert.ToString(reader["id"]);
                dt.ItemValue = (string)reader["lb"];
                dt.iType = 0;
                // Positions are divided by 56.7, so px 567 becomes X 10, the value
                // PrintDoc_PrintPage then draws in millimetres.
                dt.X = Convert.ToSingle(reader["px"]) / 56.7F;
                dt.Y = Convert.ToSingle(reader["py"]) / 56.7F;

                mb.Items.Add(dt.ItemKey, dt);

            }
            con.Close();
            return mb;
        }
        /// <summary>
        /// 根据编码加载模板对象
        /// </summary>
        /// <param name="mbcode"></param>
        /// <returns></returns>
        public static Template LoadTemplateByCode(string mbcode)
        {

            try
            {
                // The text is encoded to UTF-8 bytes and deserialized from a stream. Any parse
                // error or type mismatch returns null instead of throwing.
                byte[] mbc = Encoding.GetEncoding("utf-8").GetBytes(mbcode);
                MemoryStream ms = new MemoryStream(mbc);
                XmlSerializer xs = new XmlSerializer(typeof(Template));
                return (Template)xs.Deserialize(ms);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 根据格式化字符串返回格式化后的值
        /// </summary>
        /// <param name="format"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetFormatValue(string format,string value)
        {
            // A backslash followed by n typed in the value (two characters) becomes a real line
            // break before anything else is checked, so A\nB prints on two lines.
            string outValue = value.Replace("\\n","\n");
            // The value is compared in lower case, so =NOW() and =now() both match. The
            // replacement is the current local time; for =Now() it is DateTime.ToString() in the
            // current culture, which the date formats below parse back.
            switch (outValue.ToLower())
            {
                case "=now()":
                    outValue = System.DateTime.Now.ToString();
                    break;
                case "=year()":
                    outValue = System.DateTime.Now.Year.ToString();
                    break;
                case "=month()":
                    outValue = System.DateTime.Now.Month.ToString();
                    break;
                case "=day()":
                    outValue = System.DateTime.Now.Day.ToString();
                    break;
                case "=hour()":
                    outValue = System.DateTime.Now.Hour.ToString();
                    break;
                case "=minute()":
                    outValue = System.DateTime.Now.Minute.ToString();
                    break;
                case "=second()":
                    outValue= System.DateTime.Now.Second.ToString();
                    break;
                default:
                    break;
            }
            // The format applies to the result of the first step, so a function value can be
            // reformatted: =Now() with 月份(2位数字) prints the current month as two digits. The date
            // formats parse outValue with Convert.ToDateTime, so a value that is not a date throws
            // to the caller.
            switch (format)
            {
                case "年份(4位数字)":
                    outValue = String.Format("{0:yyyy}", Convert.ToDateTime(outValue));
                    break;
                case "月份(2位数字)":
                    outValue = String.Format("{0:MM}", Convert.ToDateTime(outValue));
                    break;
                case "日份(2位数字)":
                    outValue = String.Format("{0:dd}", Convert.ToDateTime(outValue));
                    break;
                case "短日期(yyyy-mm-dd)":
                    // {0:d} gives the current culture's short date pattern.
                    outValue = String.Format("{0:d}", Convert.ToDateTime(outValue));
                    break;
                case "长日期(yyyy年mm月dd日)":
                    outValue = Convert.ToDateTime(outValue).ToString("yyyy年MM月dd日");
                    break;
                case "小时(24小时制)":
                    outValue = String.Format("{0:HH}", Convert.ToDateTime(outValue));
                    break;
                case "分钟":
                    outValue = String.Format("{0:mm}", Convert.ToDateTime(outValue));
                    break;
                case "秒":
                    outValue = String.Format("{0:ss}", Convert.ToDateTime(outValue));
                    break;
                // The numeral formats differ. 大写数字 and 中文大写数字 replace each digit on its own, 大写数值
                // and 中文大写数值 read the number with place units, and 中文大写金额 adds 元, 角, 分 and 整.
                case "大写数字":
                    outValue = ToUcaseNumber(outValue);
                    break;
                case "大写数值":
                    outValue = ToUcaseValue(outValue);
                    break;
                case "中文大写数字":
                    outValue = ToChinaNumber(outValue);
                    break;
                case "中文大写数值":
                    outValue = ToChinaValue(outValue);
                    break;
                case "中文大写金额":
                    outValue = ToChinaMoney(outValue);
                    break;
                case "普通文本":
                    break;
                default:
                    // Any other non-empty format is used as a .NET composite format string such as
                    // "{0:F2}". A numeric value is formatted as a number; any other value is
                    // formatted as a date if it parses as one.
                    if (format.Length > 0)
                    {
                        // A double is tried first, so "3.5" with format "{0:F2}" gives "3.50". A
                        // value that is neither a number nor a date is left as it is. A format
                        // without {0} replaces the value with the format text.
                        if (isDouble(outValue))
                        {
                            outValue = string.Format(format, Convert.ToDouble(outValue));
                        }
                        else if (isDateTime(outValue))
                        {
                            outValue = string.Format(format, Convert.ToDateTime(outValue));
                        }
                    }
                    break;
            }
            return outValue;
        }

        #region 大小写转换程序

        //小写换大写数字
        private static string ToUcaseNumber(string value)
        {

            // Each ASCII digit (the characters between '/' and ':') is swapped for its numeral by
            // index, and every other character is copied, so "2.05" gives 二.零五.
            string[] Yarry = new string[11] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
            char[] zarry = value.ToCharArray();
            StringBuilder sb = new StringBuilder();
            foreach (char z in zarry)
            {
                if (z > '/' && z < ':')
                {
                    sb.Append(Yarry[Convert.ToInt32(z.ToString())]);
                }
                else
                {
                    sb.Append(z);
                }
            }
            return sb.ToString();
        }
        //小写换中文大写
        private static string ToChinaNumber(string value)
        {
            // Same digit-by-digit swap as ToUcaseNumber but with the formal numerals, so "309"
            // gives 叁零玖.
            string[] Yarry = new string[11] { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖", "拾" };
            char[] zarry = value.ToCharArray();
            StringBuilder sb = new StringBuilder();
            foreach (char z in zarry)
            {
                if (z > '/' && z < ':')
                {
                    sb.Append(Yarry[Convert.ToInt32(z.ToString())]);
                }
                else
                {
                    sb.Append(z);
                }
            }
            return sb.ToString();
        }
        //小写换大些数字
        private static string ToUcaseValue(string value)
        {

            // bigw holds the unit placed between four-digit groups; with three entries the integer
            // part may have at most 12 digits.
            string[] bigw = new string[3] { "", "万", "亿" };

            // Only the text before the first '.' is read with place units. Every character of it
            // must be a digit, since Convert4Value converts each one with Convert.ToInt32.
            string[] value2 = value.Split('.');
            StringBuilder sb = new StringBuilder();
            int l = value2[0].Length;
            int b = 1;
            int m = 0;
            int i = l;
            // Groups are cut from the right. For "123456789", i goes from 9 to 5 taking "6789",
            // then from 5 to 1 taking "2345", then to -3, where m becomes 1 and i becomes 0 to
            // take "1". Each group is inserted at the front. While digits remain to its left, the
            // next unit (万, then 亿) goes before it, giving 一亿二千三百四十五万六千七百八十九.
            while (i > 0)
            {
                i -= 4;
                if (i < 0)
                {
                    m = i + 4;
                    i = 0;
                }
                else
                {
                    m = 4;
                }
                sb.Insert(0, Convert4Value(value2[0].Substring(i, m)));
                if (i > 0)
                {
                    sb.Insert(0, bigw[b]);
                }
                b++;
            }
            // Exactly one '.' gives two parts. The fraction then follows 点 and is read digit by
            // digit, so "3.14" gives 三点一四.
            if (value2.Length == 2)
            {
                sb.Append("点");
                sb.Append(ToUcaseNumber(value2[1]));
            }
            return sb.ToString();
        }
        //转换四位数值 将数字转换成大写数值
        private static string Convert4Value(string value)
        {
            // Each digit's place unit comes from its distance to the end of the group, and a zero
            // digit gets 零 with no unit, so "305" gives 三百零五.
            string[] xarry = new string[11] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
            string[] yarry = new string[4] { "", "十", "百", "千" };

            char[] zarry = value.ToCharArray();
            int len = zarry.Length;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                sb.Append(xarry[Convert.ToInt32(zarry[i].ToString())]);
                if (zarry[i] > '0')
                {
                    sb.Append(yarry[len - i - 1]);

                }
            }
            // Only a two-digit group from 10 to 19 yields exactly three characters starting with 一
            // (for example 一十五 or 一十零), and that leading 一 is dropped. So "15" gives 十五, and "10"
            // gives 十 once the trailing 零 below is removed.
            if (sb.Length == 3 && sb[0] == '一')
            {
                sb.Remove(0, 1);
            }
            // Repeated twice to collapse runs of zeros, for example "1005" gives 一千零零五, which
            // becomes 一千零五. A trailing 零 is dropped, so "0000" gives ""; only a lone "0"
            // keeps it.
            sb.Replace("零零", "零");
            sb.Replace("零零", "零");
            if (len > 1 && sb[sb.Length - 1] == '零')
            {
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();

        }

        //小写换中文大写
        private static string ToChinaValue(string value)
        {

            // Same grouping as ToUcaseValue, but with the formal numerals from ConvertSiValue and
            // the units 萬 and 億; after 点 the fraction is read by ToChinaNumber.
            string[] bigw = new string[3] { "", "萬", "億" };

            string[] value2 = value.Split('.');
            StringBuilder sb = new StringBuilder();
            int l = value2[0].Length;
            int b = 1;
            int m = 0;
            int i = l;
            while (i > 0)
            {
                i -= 4;
                if (i < 0)
                {
                    m = i + 4;
                    i = 0;
                }
                else
                {
                    m = 4;
                }
                sb.Insert(0, ConvertSiValue(value2[0].Substring(i, m)));
                if (i > 0)
                {
                    sb.Insert(0, bigw[b]);
                }
                b++;
            }
            if (value2.Length == 2)
            {
                sb.Append("点");
                sb.Append(ToChinaNumber(value2[1]));
            }
            return sb.ToString();
        }

        //小写换中文金额
        private static string ToChinaMoney(string value)
        {

            // The integer part is read as in ToChinaValue, followed by 元, the fraction as 角 and 分,
            // and always a closing 整, so "12.34" gives 拾贰元叁角肆分整.
            string[] bigw = new string[3] { "", "萬", "億" };

            string[] value2 = value.Split('.');
            StringBuilder sb = new StringBuilder();
            int l = value2[0].Length;
            int b = 1;
            int m = 0;
            int i = l;
            while (i > 0)
            {
                i -= 4;
                if (i < 0)
                {
                    m = i + 4;
                    i = 0;
                }
                else
                {
                    m = 4;
                }
                sb.Insert(0, ConvertSiValue(value2[0].Substring(i, m)));
                if (i > 0)
                {
                    sb.Insert(0, bigw[b]);
                }
                b++;
            }
            sb.Append("元");

            if (value2.Length == 2)
            {
                sb.Append(ToChinaYuanJiao(value2[1]));
            }
            sb.Append("整");
            return sb.ToString();


        }

        /// <summary>
        /// Only the first two fraction digits count, as 角 then 分, and further digits are ignored. A
        /// zero digit gives 零 without a unit, and a trailing 零 is dropped: "05" gives 零伍分, "50"
        /// gives 伍角 and "00" gives "".
        /// </summary>
        private static string ToChinaYuanJiao(string value)
        {
            string[] xarry = new string[11] { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖", "拾" };
            string[] yarry = new string[2] { "角", "分" };

            char[] zarry = value.ToCharArray();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < value.Length && i < 2; i++)
            {
                sb.Append(xarry[Convert.ToInt32(zarry[i].ToString())]);
                if (zarry[i] > '0')
                {
                    sb.Append(yarry[i]);

                }
            }
            sb.Replace("零零", "零");
            if (sb.Length > 0 && sb[sb.Length - 1] == '零')
            {
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();

        }

        /// <summary>
        /// Formal-numeral counterpart of Convert4Value using 拾, 佰 and 仟. The same 10 to 19
        /// shortening (壹拾伍 becomes 拾伍) and zero collapsing apply, so "2005" gives 贰仟零伍.
        /// </summary>
        private static string ConvertSiValue(string value)
        {
            string[] xarry = new string[11] { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖", "拾" };
            string[] yarry = new string[4] { "", "拾", "佰", "仟" };

            char[] zarry = value.ToCharArray();
            int len = zarry.Length;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                sb.Append(xarry[Convert.ToInt32(zarry[i].ToString())]);
                if (zarry[i] > '0')
                {
                    sb.Append(yarry[len - i - 1]);

                }
            }
            if (sb.Length == 3 && sb[0] == '壹')
            {
                sb.Remove(0, 1);
            }
            sb.Replace("零零", "零");
            sb.Replace("零零", "零");
            if (len > 1 && sb[sb.Length - 1] == '零')
            {
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();

        }

        #endregion


        #region 判断类型，是否是数字型

        /// <summary>
        /// Both checks call the Convert method and treat any exception as "no", so an empty string
        /// counts as neither a number nor a date.
        /// </summary>
        private static bool isDouble(string value)
        {
            try
            {
                Convert.ToDouble(value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool isDateTime(string value)
        {
            try
            {
                Convert.ToDateTime(value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// 获取预设数值函数计算的值
        /// </summary>
        /// <param name="format">预设类型</param>
        /// <returns></returns>
        public static string GetDefaultFormatValue(string format)
        {
            // Unknown names return "". Month and day are padded to two digits, so month 3 gives
            // "03", and the full date uses the fixed yyyy-MM-dd pattern.
            string value = "";
            switch (format)
            {
                case "当前年份(4位数字)":
                    value = System.DateTime.Today.Year.ToString();
                    break;
                case "当前月份(2位数字)":
                    value = System.DateTime.Today.Month.ToString("00");
                    break;
                case "当前日份(2位数字)":
                    value = System.DateTime.Today.Day.ToString("00");
                    break;
                case "当前年月日(yyyy-mm-dd)":
                    value = System.DateTime.Today.ToString("yyyy-MM-dd");
                    break;
            }
            return value;
        }

    }
}
