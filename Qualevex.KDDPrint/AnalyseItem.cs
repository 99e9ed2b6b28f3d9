/*
 * Parses free-form shipping text, which may contain HTML, into four fields held in ItemData:
 * recipient name, address, postcode and phone. The constructor first flattens the input into
 * content. For each field it then looks for a label from KeyData and takes the text after it, up
 * to a delimiter or another label. If an address was found, it splits that address on Chinese or
 * ASCII commas or semicolons and sorts the pieces; otherwise it splits the raw input on line
 * breaks and spaces. Remaining gaps are filled by taking a name that comes before a province from
 * Area, and by regex searches over content for the postcode and phone.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Qualevex.KDDPrint
{
	/// <summary>
	/// 收货信息分析
	/// </summary>
	public class AnalyseItem
	{
		#region 构造
		private string content;
		//0 收货人 1 收货地址 2 收货人邮编 3 收货人电话
		public string[] ItemData = new string[] {"","","",""};
		/// <summary>
		/// Rows line up with the ItemData indexes. Labels in a row are tried in order, so longer
		/// labels come before the shorter ones they contain, e.g. "收货人姓名" before "姓名". isEnd also
		/// treats every label in every row as a stop.
		/// </summary>
		public string[][] KeyData = new string[][] 
		{
            new string[]{"收货人姓名","收件人姓名","收件人名","收货人名","收件人","收货人","姓名"}, //0 收货人
			new string[]{"收货地址","收件地址","收货人地址","收件人地址","送货地址","配货地址","发货地址","收货信息","发货信息","地址","发到","送到"}, //1 收货人地址
            new string[]{"收件人邮编","收货人邮编","收件人邮政编码","收货人邮政编码","邮编","邮政编码"}	,//2 收货人邮政编码
            new string[]{"收件人电话","收货人电话","电话号码","联系电话","电话","手机"}	,//3 收货人电话
		};
		public string[] Area = new string[] {"北京", "天津", "上海", "重庆", "河北", "河南", "黑龙江", "吉林", "辽宁", "山东", "内蒙古", "江苏", "安徽", "山西", "陕西", "甘肃", "浙江", "江西", "湖北", "湖南", "贵州", "四川", "云南", "新疆", "宁夏", "青海", "西藏", "广西", "广东", "福建", "海南", "台湾", "香港", "澳门", "海外"};
		
		/// <summary>
		/// 地址分析结果
		/// </summary>
		/// <param name="input">待分析的数据</param>
		public AnalyseItem(string input) 
		{
			//原始数据
			content = DeleteHtml(input);

			//格式化收货人信息
			for(int i=0; i<ItemData.Length;i++)  ItemData[i] = GetItemText(i);

			//格式化带分割符的数据
			if(ItemData[1].Length>0) {
				// IndexOf > 0 ignores a separator at position 0. Each split runs on the current
				// ItemData[1], which an earlier split may already have overwritten through
				// GetDataByArray.
				if(ItemData[1].IndexOf("，")>0) {
                    GetDataByArray(ItemData[1].Split('，'));
				}

				if(ItemData[1].IndexOf(",")>0) {
					GetDataByArray(ItemData[1].Split(','));
				}

				if(ItemData[1].IndexOf("；")>0) {
					GetDataByArray(ItemData[1].Split('；'));
				}

				if(ItemData[1].IndexOf(";")>0) {
					GetDataByArray(ItemData[1].Split(';'));
				}
			} else {
				//无目标分隔符 使用空格来计算
				GetDataByArray(input.Split(new string[]{"\r\n"," "},StringSplitOptions.RemoveEmptyEntries));
			}

			//名称
			if(ItemData[0].Length==0) {
				foreach(string item in Area) {
					int index = ItemData[1].IndexOf(item);
					// An index of 2 or 3 means a name of two or three characters sits before the
					// province. For example, "张三北京市…" gives index 2, the name "张三" and the address
					// "北京市…". The first area in array order whose prefix passes isChineseName
					// wins.
					if(index>1 && index<4) {
						string tname = ItemData[1].Substring(0,index);
						if(isChineseName(tname)) {
							ItemData[0] = tname;
							ItemData[1] = ItemData[1].Substring(index);
							break;
						}
					}
				}
			}
			
			//邮编
			if(ItemData[2].Length==0) {
				ItemData[2] = GetPostcode();
			}
			//电话
			if(ItemData[3].Length==0) {
				ItemData[3] = GetPhone();
			}
        }
		#endregion
		/// <summary>
		/// 取得邮政编码
		/// </summary>
		/// <returns></returns>
		private string GetPostcode() {
			// A non-digit must sit on each side, so six digits at the very start or end of
			// content, or inside a longer number, are not taken. Group 1 is the digits, or "" if
			// there is no match.
			return GetHtmlValue(content,"[^\\d]([\\d]{6})[^\\d]",1);
		}
		/// <summary>
		/// 取得电话
		/// </summary>
		/// <returns></returns>
		private string GetPhone() {
			// Takes the first run of 11 to 18 digits or hyphens, or "" if there is none.
			return GetHtmlValue(content,"([\\d\\-]{11,18})",1);
		}

        #region 数据带分隔

        /// <summary>
        /// 用分隔符格式化数据
        /// </summary>
        /// <param name="arr">源数据</param>
        void GetDataByArray(string[] arr)
		{
			// Tests run in order name, phone, postcode, address. A later item in the same category
			// overwrites an earlier one, and an item becomes the address only if it is longer than
			// 6 characters and matched nothing else.
			foreach(string item in arr) {
				//去掉文本头尾的空格
				string trimItem = item.Trim();
				if(isChineseName(trimItem)) {
					ItemData[0] = trimItem;
				} else if(isPhone(trimItem)) {
					ItemData[3] = trimItem;
				} else if(isPostcode(trimItem)) {
					ItemData[2] = trimItem;
				} else if(trimItem.Length > 6) {
					ItemData[1] = trimItem;
				}
			}
		}

		/// <summary>
		/// 是否为中文姓名
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		bool isChineseName(string word) {
			// The range 一 to 龥 spans the common CJK ideographs; the whole word must be 2 to 4 of
			// them.
			Regex reCN = new Regex("^[一-龥]{2,4}$");
			return reCN.IsMatch(word);
		}

		/// <summary>
		/// 是否邮编
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
        private bool isPostcode(string word)
        {
            Regex reCN = new Regex(@"^[\d]{6}$");
            return reCN.IsMatch(word);
        }

		/// <summary>
		/// 是否电话
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		private bool isPhone(string word) {
			// The pattern is unanchored, so any item that contains such a run counts as a phone.
			Regex reCN = new Regex(@"[\d\-]{11,18}");

			return reCN.IsMatch(word);
		}
        
        #endregion 数据带分隔

		#region 正则抓取

		/// <summary>
		/// 取得HTML指定位置的文本
		/// </summary>
		/// <param name="input"></param>
		/// <param name="pattern"></param>
		/// <param name="group"></param>
		/// <returns></returns>
		private string GetHtmlValue(string input, string pattern,int group) {
			// A failed Match still has groups, whose Value is "", so callers get an empty string
			// rather than null.
			var mc = System.Text.RegularExpressions.Regex.Match(input, pattern, RegexOptions.IgnoreCase);
			return mc.Groups[group].Value;
		}

		/// <summary>
		/// 删除Html
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		private string DeleteHtml(string input)
		{
			//增加文本界限
			input = Regex.Replace(input,"<[^>]*>","|");
			// Tags and line breaks both become "|", which isEnd treats as a field boundary.
			input = input.Replace("\r\n","|");
			input = Regex.Replace(input, @"\s+", " "); //合并所有相连空格
			input = input.Replace("&nbsp;",""); //去掉特定字符
			// Whitespace is first collapsed and then removed, so content holds no spaces; that is
			// why the space-split fallback in the constructor splits the raw input instead.
			input = input.Replace(" ",""); //去掉特定字符
			return input;
		}


		#endregion

		#region 按规则抓取

		/// <summary>
		/// 根据收货规则往后抓取内容
		/// </summary>
		/// <returns></returns>
		private string GetItemText(int itemPreIndex) 
		{
			string txt = "";
			// Returns the value for the first label in the row that yields any text.
			for(int i=0; i<KeyData[itemPreIndex].Length; i++) {
                txt = GetKeyNext(KeyData[itemPreIndex][i]);
                if (txt.Length > 0) break;
			}
			return txt;
		}

		/// <summary>
		/// 取得关键字后面的内容
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		private string GetKeyNext(string key) {
			//遍历匹配
			StringBuilder pattern = new StringBuilder();
			StringBuilder replacement = new StringBuilder();
			for(int i=0;i<key.Length;i++) {
				// Lets whitespace sit between the characters of the key. For example, "邮编" builds
				// "(邮)\s*(编)\s*" with replacement "$1$2", which rewrites "邮 编" as "邮编" so IndexOf
				// can find it.
				pattern.AppendFormat("({0})\\s*",key.Substring(i,1));
				replacement.AppendFormat("${0}",i+1);
			}
			string data = Regex.Replace(content,pattern.ToString(),replacement.ToString()); //匹配的关键字

			// Only the first occurrence of the label is used.
			int index =  data.IndexOf(key);
			if(index==-1)  return ""; //未找到关键字，返回空
			index += key.Length;

			//找到之后往后判断
			StringBuilder sb = new StringBuilder();
			// Stop characters right after the label, such as "：", are skipped while nothing has
			// been collected yet. The first stop after text ends the value, e.g. "电话：138…|" yields
			// the digits before "|".
			for(int i=index;i<data.Length;i++) {
				if(!isEnd(data,i)) {
					sb.Append(data.Substring(i,1));
				} else if(sb.Length>0) { 
					break;
				}
			}

			return sb.Replace("|","").Replace("：","").Replace(":","").ToString();
		}

		/// <summary>
		/// 遇到指定字符结束
		/// </summary>
		/// <param name="testContent"></param>
		/// <param name="loc"></param>
		/// <returns></returns>
		private bool isEnd(string testContent,int loc) {

			string word = testContent.Substring(loc,1);
			if(word=="|" || word==":" || word=="：") {
				return true;
			}

			// A label starting at loc also ends the value, so "张三电话138" gives the name "张三".
			foreach(string[] item in KeyData) {
				foreach(string word2 in item) {
					// The length check keeps Substring within the string near its end.
					if(testContent.Length >= (loc + word2.Length)) {
						string itemtxt = testContent.Substring(loc,word2.Length);
						if(itemtxt == word2) {
							return true;
						}
					}
				}
			}

			return false;
		}
		#endregion


	}
}
