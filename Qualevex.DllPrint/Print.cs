/*
 * Wraps a Template and a PrintDocument so a caller can fill in item values and print them. Either
 * constructor sets up the template, then InitPrint creates the document with zero margins and
 * hooks PrintDoc_PrintPage, which draws every non-empty item in millimetres on one page. All the
 * AddInfo overloads go through GetItem, so a key already in the template is updated in place and a
 * new key adds an item. Saving and ChangeTemplate use and update _TemplateFileName, the path the
 * template is written to.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
namespace Qualevex.DllPrint
{
    public class Print
    {
        private Template _Pager;
        private PrintDocument _Document;
        /// <summary>
        /// Stays null after the parameterless constructor, so SaveTemplate returns "" until
        /// SaveAsTemplate sets a path.
        /// </summary>
        private string _TemplateFileName;

        public PrintDocument Document
        {
            get { return _Document; }
        }

        /// <summary>
        /// Both constructors create the document through InitPrint, so these accessors always reach
        /// a document.
        /// </summary>
        public PrinterSettings PrinterSettings
        {
            get
            {
                return _Document.PrinterSettings;
            }
            set
            {
                _Document.PrinterSettings = value;
            }
        }
        /// <summary>
        /// 实例化页面对象
        /// </summary>
        public Template Pager
        {
            get { return _Pager; }
        }

        public Print()
        {
            _Pager = new Template();
            InitPrint();
        }

        /// <summary>
        /// 创建模板，指定模板文件
        /// </summary>
        /// <param name="TemplateFileName"></param>
        public Print(string TemplateFileName)
        {
            _TemplateFileName = TemplateFileName;
            _Pager = DataHelper.LoadTemplate(_TemplateFileName);            //创建模板对象
            // When the file can't be loaded, a blank 297 by 210 template is used instead.
            // _TemplateFileName still names the file, so SaveTemplate will create it.
            if (_Pager == null)
            {
                _Pager = new Template();
                _Pager.PagerWidth = 297;
                _Pager.PagerHeight = 210;
            }
            InitPrint();
        }

        /// <summary>
        /// 初始化打印控件
        /// </summary>
        private void InitPrint()
        {
            _Document = new PrintDocument();
            SetPagerSize();
            // Each Print call raises this handler once, since it never sets HasMorePages.
            _Document.PrintPage += new PrintPageEventHandler(PrintDoc_PrintPage);
            
        }

        /// <summary>
        /// 设置页面打印边距
        /// </summary>
        public void SetPagerSize()
        {
            _Document.DefaultPageSettings.Margins.Top = 0;
            _Document.DefaultPageSettings.Margins.Left = 0;
            _Document.DefaultPageSettings.Margins.Right = 0;
            _Document.DefaultPageSettings.Margins.Bottom = 0;
        }

        /// <summary>
        /// 开始打印
        /// </summary>
        public void StartPrint()
        {
            // Orientation is read from the template at print time, so a template swapped in by
            // ChangeTemplate prints with its own orientation.
            _Document.DefaultPageSettings.Landscape = _Pager.Landscape;
            _Document.Print();
        }

        private void PrintDoc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Millimeter;        //通过设置够证实系统测量单位为毫米。 
            // HardMarginX and HardMarginY are in hundredths of an inch, and dividing by 10 then
            // multiplying by 2.54 gives millimetres, so 25 gives 6.35. Subtracting them makes text
            // and image positions measure from the paper edge rather than from the printable area
            // where the Graphics origin sits.
            float x = e.PageSettings.HardMarginX/10F * 2.54F;
            float y=e.PageSettings.HardMarginY/10F * 2.54F;
            foreach(DataItem dt in _Pager.Items.Values)
            {
                // Empty values are skipped for every type, so clearing an item's value hides it.
                if (dt.ItemValue.Length == 0)
                {
                    continue;
                }
                switch(dt.iType)
                {
                    case 0:
                        // An item with no font or colour yet (empty Style, size 0, colour 0), as
                        // the short AddInfo overloads leave it, prints in the regular default font
                        // in black, as the main window shows it.
                        FontStyle fs = dt.Style.Length > 0 ? (FontStyle)Enum.Parse(typeof(FontStyle), dt.Style) : FontStyle.Regular; 
                        Font ft= new Font(dt.FontName,dt.FontSize > 0 ? dt.FontSize : SystemFonts.DefaultFont.Size,fs);
                        SolidBrush sb = new SolidBrush(dt.FontColor != 0 ? Color.FromArgb(dt.FontColor) : Color.Black);
                        g.DrawString(dt.FormatValue, ft, sb, dt.X-x,dt.Y-y);
                        ft.Dispose();
                        sb.Dispose();
                        break;
                    case 1:
                        try
                        {
                            // The value is an image path. A file that is missing or is not an
                            // image is skipped, so the rest of the page still prints.
                            using (Image img = Image.FromFile(dt.ItemValue))
                                g.DrawImage(img, dt.X-x, dt.Y-y);
                        }
                        catch
                        {
 
                        }
                      break;
                    case 2:
                        // A line item holds "x1,y1,x2,y2" in millimetres. Too few parts or a part
                        // that is not a number makes float.Parse or the index throw, and the line
                        // is skipped.
                        string[] xy=dt.ItemValue.Split(',');
                        try
                        {
                            using (Pen p = new Pen(Color.FromArgb(dt.FontColor), dt.Y))
                                g.DrawLine(p, float.Parse(xy[0]), float.Parse(xy[1]), float.Parse(xy[2]), float.Parse(xy[3]));
                        }
                        catch
                        {
 
                        }
                        break;
                }
            }
       }

        private DataItem GetItem(string key)
        {
            // When the key is absent, an item with that key is created and registered, so later
            // changes to the returned object land in the template. A null key throws from the
            // dictionary.
            if (_Pager.Items.ContainsKey(key))
            {
                return _Pager.Items[key];
            }
            DataItem item = new DataItem();
            item.ItemKey = key;
            _Pager.Items.Add(key, item);
            return item;
        }

        /// <summary>
        /// 添加信息到模板
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public DataItem AddInfo(DataItem item)
        {
            // The caller's object is not stored. Its fields are copied onto the item held under
            // its key, and that held item is returned.
            DataItem dt = GetItem(item.ItemKey);
            dt.FontColor = item.FontColor;
            dt.FontName = item.FontName;
            dt.FontSize = item.FontSize;
            dt.ItemKey = item.ItemKey;
            dt.ItemValue = item.ItemValue;
            dt.iType = item.iType;
            dt.Style = item.Style;
            dt.Tag = item.Tag;
            dt.X = item.X;
            dt.Y = item.Y;
            dt.Format = item.Format;
            dt.isLock = item.isLock;
            return dt;
        }

        /// <summary>
        /// 添加信息到模板
        /// </summary>
        /// <param name="key"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public DataItem AddInfo(string key, string info)
        {
            // The short overloads set only the named fields. An existing item keeps its position,
            // font and format, while a new item keeps the DataItem defaults.
            DataItem dt = GetItem(key);
            dt.ItemValue = info;
            return dt;
        }

        /// <summary>
        /// 添加信息到模板
        /// </summary>
        /// <param name="key"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public DataItem AddInfo(string key, int itype,string info)
        {
            DataItem dt = GetItem(key);
            dt.iType = itype;
            dt.ItemValue = info;
            return dt;
        }
      
        /// <summary>
        /// 添加信息到模板
        /// </summary>
        /// <param name="Info">信息项内容</param>
        /// <param name="X">X坐标</param>
        /// <param name="Y">Y坐标</param>
        /// <returns></returns>
        public DataItem AddInfo(string key, string Info, float X, float Y)
        {
            DataItem dt = GetItem(key);
            dt.ItemValue = Info;
            dt.X = X;
            dt.Y = Y;
            return dt;
        }

        /// <summary>
        /// 添加信息到模板
        /// </summary>
        /// <param name="Info">信息项内容</param>
        /// <param name="X">X坐标</param>
        /// <param name="Y">Y坐标</param>
        /// <param name="itype">信息类型</param>
        /// <returns></returns>
        public DataItem AddInfo(string key, string Info, float X, float Y,int itype)
        {
            DataItem dt = GetItem(key);
            dt.ItemValue = Info;
            dt.X = X;
            dt.Y = Y;
            dt.iType = itype;
            return dt;
        }

        /// <summary>
        /// 保存模板
        /// </summary>
        /// <param name="FileName">文件名【全路径】</param>
        public string SaveAsTemplate(string FileName)
        {
            // SaveTemplate returns "" on failure; the current file then stays as it was.
            string saved = DataHelper.SaveTemplate(_Pager, FileName);
            if (saved.Length > 0)
            {
                _TemplateFileName = saved;
                _Pager.XmlFile = _TemplateFileName;
            }
            return saved;
        }

        /// <summary>
        /// 保存模板
        /// </summary>
        /// <returns>the file written, or "" when the write failed</returns>
        public string SaveTemplate()
        {
            return DataHelper.SaveTemplate(_Pager, _TemplateFileName);
        }
        /// <summary>
        /// 加载模板
        /// </summary>
        /// <param name="TemplateFileName">模板文件的路径 （支持.smb和.xml格式）</param>
        /// <returns></returns>
        public static Template LoadTemplate(string TemplateFileName)
        {
            // Returns null when the file cannot be loaded; DataHelper.LoadTemplate already yields
            // null for its own failures.
            Template info = null;
            try
            {
                info = DataHelper.LoadTemplate(TemplateFileName);
            }
            catch
            {
            }
            return info;
        }

        /// <summary>
        /// 更改模板
        /// </summary>
        /// <param name="newTemp"></param>
        /// <returns></returns>
        public void ChangeTemplate(Template newTemp)
        {
            // Only ItemValue is carried over, and only for keys present in both templates. The
            // values are written into newTemp's own items, so the passed object changes and keeps
            // its positions, fonts and formats. Items found only in the old template are dropped.
            DataItem dts;
            foreach (DataItem dt in _Pager.Items.Values)
            {
                if (newTemp.Items.ContainsKey(dt.ItemKey))
                {
                    dts = newTemp.Items[dt.ItemKey];
                    dts.ItemValue = dt.ItemValue;
                }
            }
            _Pager = newTemp;
            // The new template's XmlFile becomes the save path, so SaveTemplate writes back to
            // where the new template came from.
            _TemplateFileName = newTemp.XmlFile;
        }

        /// <summary>
        /// 更改模板
        /// </summary>
        /// <param name="TemplateFileName">模板文件的路径 （支持.smb和.xml格式）</param>
        /// <returns>false when the file could not be loaded and the current template stays</returns>
        public bool ChangeTemplate(string TemplateFileName)
        {
            try
            {
                Template newTemp = DataHelper.LoadTemplate(TemplateFileName);
                ChangeTemplate(newTemp);
                return true;
            }
            catch
            { return false; }
        }
    }

}
