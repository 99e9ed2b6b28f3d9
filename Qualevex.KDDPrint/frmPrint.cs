/*
 * A Windows Forms designer for courier-slip print templates: a Print document holds a template
 * (Pager) with a page size in millimetres and a keyed set of DataItem entries, and each entry is
 * shown as a myLabel inside panel1, which stands for the page. SetPrintPager turns the form's DPI
 * into pixels-per-millimetre factors, and SetWorkArea uses them to size the nested panels, rulers
 * and guide lines. Label Name and DataItem ItemKey are the same string, which keys both
 * panel1.Controls and Pager.Items. Edits change only the labels, so GetTemplateData must copy them
 * back into the template before any save, preview, print or property edit. Open, new and download
 * each call ChangeTemplate, then SetPrintPager, then ViewAllInfoItem, in that order, to rebuild
 * the page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qualevex.DllPrint;
using Qualevex.KDDPrint.Properties;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.Security.Cryptography;
using System.IO;
using Microsoft.Win32;

namespace Qualevex.KDDPrint
{ 
	/// <summary>
	/// 快递打印助手
	/// </summary>
	public class frmPrint : Form
	{        
        //实际工作区的宽度和高度像素
        public float PagerWidth = 297;
        /// <summary>
        /// Page size in millimetres, mirrored from the template by SetWorkArea and
        /// SetPagerByTemplate and written back into it by GetTemplateData.
        /// </summary>
        public float PagerHeight = 210;
        //界面打印区域宽度
        private int WorkAreaWidth;
        /// <summary>
        /// Page size in screen pixels; for example 297 mm at 96 DPI gives about 1123 pixels.
        /// </summary>
        private int WorkAreaHeight;
        //界面打印区域到实际打印区域宽度高度的比例
        private float WPagerToWork;
        /// <summary>
        /// Pixels per millimetre, worked out from the DPI in SetPrintPager; dividing a pixel offset
        /// by it gives millimetres.
        /// </summary>
        private float HPagerToWork;

        /// <summary>
        /// Owns the current template; every menu and toolbar action reads and writes it through
        /// PrintDoc.Pager.
        /// </summary>
        private Print PrintDoc;
        /// <summary>
        /// The selected label, or null; SetItemBtnStatus enables the item buttons from it, and
        /// DeleteItem and ViewAllInfoItem clear it when its label goes away.
        /// </summary>
        private myLabel SelectLabel;


        //标尺图片
        private Image HXBC;
        /// <summary>
        /// Ruler bitmaps rebuilt by CreateBiaoChi on every layout.
        /// </summary>
        private Image SXBC;
        //标尺宽度或高
        private const int BCWidthOrHeight = 12;
        private const int BCMargin = 2;         //距离左边缘
        private const int AreaMargin = 20;       //需要边距
        /// <summary>
        /// Width kept free at the left of the toolbar row; the ad browser starts at this x.
        /// </summary>
        private const int TnWidth = 465;
        private const string AutoAddByTemplate = "AUTO";
        /// <summary>
        /// Minimum window size, set only in frmPrint_Load; until then both are zero, so
        /// frmPrint_Resize enforces no minimum.
        /// </summary>
        private int WindowMinHeight;
        private int WindowMinWidth;

        /// <summary>
        /// Mouse position over the page in millimetres, set by panel1_MouseMove and used as the
        /// position of a text item added by double-clicking the page.
        /// </summary>
        private float MouseX, MouseY;       //当前鼠标位置相对打印区域的位置
        private string AdUrl;
        private string AppDir;
        private string AppTitle;
        /// <summary>
        /// Hex volume serial of drive C from GetDriverNumber, sent with the ad page request and to
        /// frmUpload.
        /// </summary>
        private string ComputerKey;

        private bool isChange;

        #region 界面控件
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private PictureBox hBC;
        private PictureBox sBc;
        private Label HLine;
        private Label SLine;
        private Panel panel2;
        private Panel panel3;
        private ToolTip toolTip1;
        private ToolStrip tn;
        private ToolStripButton tnFont;
        private ToolStripButton tnColor;
        private ToolStripButton tnDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tnSave;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tnPrint;
        private ToolStripButton tnPrintPreview;
        private ToolStripButton tnOpen;
        private ToolStripSeparator toolStripSeparator3;
        private OpenFileDialog ofdOpen;
        private SaveFileDialog sfdSave;
        private ToolStripSplitButton tnAdd;
        private ToolStripMenuItem tnAddText;
        private ToolStripMenuItem tnAddImage;
        private ToolStripButton tnCopy;
        private ToolStripButton tnInfo;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem tmnu;
        private ToolStripMenuItem tmnuNewMB;
        private ToolStripMenuItem tmnuOpenMB;
        private ToolStripMenuItem tmnuSaveMB;
        private ToolStripMenuItem tmnuSaveAsMB;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem tmnuUpMB;
        private ToolStripMenuItem tmnuDownMB;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem tmnuExit;
        private ToolStripMenuItem imnu;
        private ToolStripMenuItem imnuAddText;
        private ToolStripMenuItem imnuAddPic;
        private ToolStripMenuItem imnuDel;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem imnuInfo;
        private ToolStripMenuItem imnuFont;
        private ToolStripMenuItem imnuColor;
        private ToolStripMenuItem omnu;
        private ToolStripMenuItem omnuPager;
        private ToolStripMenuItem omnuPreview;
        private ToolStripMenuItem omnuPrint;
        private ToolStripMenuItem hmnu;
        private ToolStripMenuItem hmnuHelp;
        private ToolStripMenuItem hmnuUpdate;
        private ToolStripMenuItem hmnuAbout;
        private ToolStripMenuItem omnuCopy;
        private WebBrowser webAd;
        private PrintDialog printDialog1;
        private ToolStripMenuItem imnuLock;
        #endregion

        #region 初始化和初始设定
        /// <summary>
        /// Opens an empty template with the given page size in millimetres.
        /// </summary>
        public frmPrint(Single width, Single height)
        {
            this.PrintDoc = new Print();
            // The page is laid out from the template, so the size goes there first.
            this.PrintDoc.Pager.PagerWidth = width;
            this.PrintDoc.Pager.PagerHeight = height;
            this.InitializeComponent();
            this.PagerWidth = width;
            this.PagerHeight = height;
        }

        /// <summary>
        /// Builds the Print document from a template file; the labels appear when frmPrint_Load
        /// runs.
        /// </summary>
        public frmPrint(string TemplateFileName)
        {
            this.PrintDoc = new Print(TemplateFileName);
            this.InitializeComponent();
        }

        public frmPrint()
        {
            this.PrintDoc = new Print();
            this.InitializeComponent();
        }

        private void frmPrint_Load(object sender, EventArgs e)
        {
            AppDir = Application.StartupPath;
            AppTitle = ConfigurationManager.AppSettings["AppTitle"];
            // ComputerKey must be set before any upload, because UploadTemplate passes it to
            // frmUpload.
            ComputerKey = GetDriverNumber("C");
            AdUrl = "http://www.printhelper.example/kdad.aspx?uid=" + ComputerKey;
            webAd.Navigate(AdUrl);

            // The page must be sized before the labels are built, because ViewDataItem places them
            // with the factors SetPrintPager computes; SetItemBtnStatus then disables the item
            // buttons, since nothing is selected yet.
            SetPrintPager();
            ViewAllInfoItem();
            SetItemBtnStatus();

            WindowMinHeight = 564;
            WindowMinWidth = 665;
            // The ad browser sits to the right of the toolbar buttons and is as tall as the menu
            // and toolbar together.
            webAd.Left = TnWidth;
            webAd.Top = 0;
            webAd.Height = tn.Height + tn.Top;
        }

        [DllImport("kernel32.dll")]
        private static extern int GetVolumeInformation(string lpRootPathName,
        string lpVolumeNameBuffer, int nVolumeNameSize, ref int lpVolumeSerialNumber,
        int lpMaximumComponentLength, int lpFileSystemFlags,
        string lpFileSystemNameBuffer, int nFileSystemNameSize);
        /// <summary>  
        /// 获得盘符为Driver的硬盘的序列号,多个硬盘的情况下适用  
        /// </summary>  
        /// <param name="driver">盘符</param>  
        /// <returns>硬盘序列号</returns>  
        public string GetDriverNumber(string driver)
        {
            int intDriverNumber = 0;
            GetVolumeInformation(driver + ":\\", null, 256, ref intDriverNumber, 0, 0, null, 256);
            return intDriverNumber.ToString("X");
        }
        

        /// <summary>
        /// Swaps the template and returns whether the swap succeeded; it does not redo the layout,
        /// so the labels are rebuilt only when SetPrintPager and ViewAllInfoItem next run, as in
        /// frmPrint_Load.
        /// </summary>
        public bool UseThisTemplate(string mbfile)
        {
            return PrintDoc.ChangeTemplate(mbfile);
        }

        public void SetPrintPager()
        {
            Graphics g = this.CreateGraphics();
            // One inch is 25.4 mm, so at 96 DPI this gives 96 / 25.4 ≈ 3.78 pixels per millimetre.
            WPagerToWork = g.DpiX / 25.4f;
            HPagerToWork = g.DpiY / 25.4f;
            g.Dispose(); g = null;

            //真实的宽度高度转换成屏幕上的宽度高度
            WorkAreaWidth = Convert.ToInt32(PrintDoc.Pager.PagerWidth * WPagerToWork);
            WorkAreaHeight = Convert.ToInt32(PrintDoc.Pager.PagerHeight * HPagerToWork);
            SetWorkArea();
            PrintDoc.SetPagerSize();
        }

        /// <summary>
        /// panel3 is the scrolling viewport below the toolbar, panel2 is the grey canvas inside it,
        /// and panel1 is the page, with the rulers on its top and left. panel3 is hidden while its
        /// children move and is shown again at the end.
        /// </summary>
        public void SetWorkArea()
        {
            // The page plus one ruler thickness on each side, for example 1123 + 24 = 1147.
            int AreaWidth = WorkAreaWidth + BCWidthOrHeight * 2;
            int AreaHeight = WorkAreaHeight + BCWidthOrHeight * 2;

            panel3.Visible = false;
            //调整打印区域容器大小
            panel3.Width = this.ClientRectangle.Width - panel3.Left * 2;
            panel3.Height = this.ClientRectangle.Height - tn.Height - tn.Top - panel3.Left * 2;
            panel3.Top = tn.Height + tn.Top + panel3.Left;

            webAd.Width = panel3.Width - TnWidth + panel3.Left;

            //根据打印区域容器大小调整显示工作区容器大小
            panel2.Top = 0;
            panel2.Left = 0;
            // If the page and rulers fit with AreaMargin to spare, the page is centred in panel2.
            // Otherwise panel2 grows to the page size and the scroll bars of panel3 take over.
            if (AreaWidth + AreaMargin < panel3.Width)    //如果有边距足以显示
            {
                panel2.Width = panel3.Width - AreaMargin;               //那工作区将显示有边距，且宽度为打印区域容器的宽度减两倍边距和两个标尺
                //左标尺不用设置
                panel1.Left = (panel2.Width - WorkAreaWidth + BCWidthOrHeight) / 2;    //工作区边距
            }
            else
            {
                panel2.Width = AreaWidth;                      //如果显示不下，那就只能牺牲边距，工作区宽度为打印区域容器 减去工作区的宽度(宽度也是调整过纸张方向的)
                panel1.Left = BCWidthOrHeight;
            }

            if (AreaHeight + AreaMargin < panel3.Height)
            {
                panel2.Height = panel3.Height - AreaMargin;
                panel1.Top = (panel2.Height - WorkAreaHeight + BCWidthOrHeight) / 2;
            }
            else
            {
                panel2.Height = AreaHeight;
                panel1.Top = BCWidthOrHeight;
            }
            // The background picture is loaded on every layout; LoadBackImg releases the one
            // loaded before.
            LoadBackImg(PrintDoc.Pager.BackImage);

            //调整打印工作区大小
            panel1.Width = WorkAreaWidth;
            panel1.Height = WorkAreaHeight;
                   
            //调整横向标尺的大小
            hBC.Width = WorkAreaWidth;
            hBC.Height = BCWidthOrHeight;
            // The horizontal ruler sits directly above the page and the vertical one directly to
            // its left; the guide lines start beside them until Info_Move places them at a label.
            hBC.Top = panel1.Top - BCWidthOrHeight;
            hBC.Left = panel1.Left;
            HLine.Top = hBC.Top - BCMargin;
            HLine.Left = hBC.Left;

            //调整纵向标尺
            sBc.Height = WorkAreaHeight;
            sBc.Width = BCWidthOrHeight;
            sBc.Top = panel1.Top;
            sBc.Left = panel1.Left - BCWidthOrHeight;
            SLine.Top = sBc.Top;
            SLine.Left = sBc.Left - BCMargin;

            PagerWidth = PrintDoc.Pager.PagerWidth;
            PagerHeight = PrintDoc.Pager.PagerHeight;
            CreateBiaoChi();
            panel3.Visible = true;
        }

        /// <summary>
        /// Draws one number per centimetre on each ruler. The step is 10 mm times pixels per
        /// millimetre, for example 38 pixels at 96 DPI, so a 1123-pixel ruler shows 0 through 29.
        /// </summary>
        private void CreateBiaoChi()
        {
            Graphics g;
            Font f = new Font(SystemFonts.CaptionFont.FontFamily, 8, FontStyle.Regular);
            SolidBrush b = new SolidBrush(Color.Black);
            
            //处理横向标尺
            int w = WorkAreaWidth;
            //如果需要，换行处理        
            hBC.Width = w;
            HXBC = new Bitmap(w, BCWidthOrHeight);
            g = Graphics.FromImage(HXBC);
            int xp = 0;
            for (int i = 0; i < w; xp++)
            {
                g.DrawString(xp.ToString(), f, b, i, BCMargin);    //显示最下面
                i += Convert.ToInt32(10 * WPagerToWork);
            }
            g.Dispose();
            // The ruler drawn on the last layout is released once replaced.
            Image old = hBC.Image;
            hBC.Image = HXBC;
            if (old != null) old.Dispose();

            //处理纵向标尺
            int h = WorkAreaHeight;
            //如果需要，换行处理
            sBc.Height = h;
            SXBC = new Bitmap(BCWidthOrHeight, h);
            g = Graphics.FromImage(SXBC);
            xp = 0;
            for (int j = 0; j < h; xp++)
            {
                // Numbers are shifted left 4 pixels for each digit past the first; "10" is drawn
                // at x = 2 - 4 = -2 so it fits the 12-pixel ruler.
                g.DrawString(xp.ToString(), f, b, BCMargin - (xp.ToString().Length - 1) * 4, j);
                j += Convert.ToInt32(10 * HPagerToWork);
            }
            g.Dispose();
            old = sBc.Image;
            sBc.Image = SXBC;        
            if (old != null) old.Dispose();
            // The font and brush are shared by both rulers, so they are disposed only after both
            // bitmaps are drawn.
            f.Dispose();
            b.Dispose();
        }

        /// <summary>
        /// Copies the template's size into the form fields and redoes the layout; with no template
        /// nothing changes.
        /// </summary>
        private void SetPagerByTemplate()
        {
            if (PrintDoc.Pager == null)
                return;
            PagerWidth = PrintDoc.Pager.PagerWidth;
            PagerHeight = PrintDoc.Pager.PagerHeight;
            SetPrintPager();
        }

        /// <summary>
        /// The title is the AppTitle setting followed by the template's file, or by the
        /// new-template text when there is no file yet.
        /// </summary>
        private void SetFormTitle()
        {
            if (PrintDoc.Pager.XmlFile != null && PrintDoc.Pager.XmlFile.Length > 0)
                this.Text =  ConfigurationManager.AppSettings["AppTitle"] + " - " + PrintDoc.Pager.XmlFile;
            else
                this.Text = ConfigurationManager.AppSettings["AppTitle"] + " - 新模板";
        }

        /// <summary>
        /// Rebuilds every label from the template; panel1 stays hidden while its labels are
        /// swapped.
        /// </summary>
        private void ViewAllInfoItem()
        {
            SetFormTitle();
            panel1.Visible = false;
            SetPagerByTemplate();
            // The controls are copied to an array first, so they can be disposed after Clear
            // without walking the collection being emptied.
            Control[] removed = new Control[panel1.Controls.Count];
            panel1.Controls.CopyTo(removed, 0);
            panel1.Controls.Clear();
            // The removed labels are disposed, each with the picture it loaded.
            foreach (Control lb in removed)
                lb.Dispose();
            // The old selection pointed at a disposed label.
            SelectLabel = null;
            SetItemBtnStatus();

            foreach (DataItem item in PrintDoc.Pager.Items.Values)
            {
                ViewDataItem(item);
            }
            panel1.Visible = true;
        }

        /// <summary>
        /// Updates the label whose Name matches the item key, or creates and wires a new one, then
        /// places it from the item's millimetre position and returns it.
        /// </summary>
        private myLabel ViewDataItem(DataItem item)
        {
            myLabel label;
            if (panel1.Controls.ContainsKey(item.ItemKey))
            {
                label = (myLabel)panel1.Controls[item.ItemKey];
                label.iType = item.iType;
                label.Text = item.FormatValue;
                if (label.iType == 1)      //图片
                {
                    // For an image item the label's Tag holds the picture path: a non-empty value
                    // replaces it, and otherwise the path stored by an earlier call is loaded
                    // again.
                    if (label.Text.Length > 0)
                        label.Tag = label.Text;
                    Image image = Image.FromFile(label.Tag.ToString());
                    label.Image = image;
                    label.Text = "";
                    label.Size = new Size(image.Width, image.Height);
                }
                else       //否则是文字
                {
                    // A stored colour of 0 leaves the label's current colour in place.
                    if (item.FontColor != 0)
                        label.ForeColor = Color.FromArgb(item.FontColor);

                    if (item.Style.Length > 0)
                    {
                        // Style holds FontStyle text as written by GetTemplateData, for example
                        // "Bold, Italic", which Enum.Parse reads back as combined flags.
                        FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle), item.Style);
                        Font font = new Font(item.FontName, item.FontSize, style);
                        label.Font = font;
                    }
                }
            }
            else            //如果不存在，就新建立项目
            {
                // New labels are wired for moving, clicking and double-clicking so the guide
                // lines, selection and property dialogs follow them.
                label = new myLabel();
                label.Name = item.ItemKey;
                label.iType = item.iType;
                label.Text = item.FormatValue;
                label.Move += new EventHandler(Info_Move);
                label.MouseClick += new MouseEventHandler(newInfo_MouseClick);
                label.MouseDoubleClick += new MouseEventHandler(newInfo_MouseDoubleClick);
                if (label.iType == 1)      //图片
                {
                    // Image labels are sized to their picture, while text labels size themselves
                    // to their text.
                    label.AutoSize = false;
                    if (item.ItemValue.Length > 0)
                        label.Tag = item.ItemValue;
                    Image image = Image.FromFile(label.Tag.ToString());
                    label.Image = image;
                    label.Text = "";
                    label.Size = new Size(image.Width, image.Height);
                }
                else
                {
                    label.AutoSize = true;
                    if (item.FontColor != 0)
                        label.ForeColor = Color.FromArgb(item.FontColor);

                    if (item.Style.Length > 0)
                    {
                        FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle), item.Style);
                        Font font = new Font(item.FontName, item.FontSize, style);
                        label.Font = font;
                    }
                }
                panel1.Controls.Add(label);
            }
            label.Locked = item.isLock;
            // Millimetres to pixels: Y = 50 mm at 96 DPI gives 50 × 3.78 ≈ 189.
            label.Top = Convert.ToInt32(item.Y * HPagerToWork);
            label.Left = Convert.ToInt32(item.X * WPagerToWork);
            toolTip1.SetToolTip(label, "信息项：" + item.ItemKey);
            return label;
        }

        /// <summary>
        /// Each AddInfoPrint overload adds the item to the Print document first, then shows it and
        /// returns its label.
        /// </summary>
        public myLabel AddInfoPrint(string key, string info)
        {
            DataItem item = PrintDoc.AddInfo(key, info);
            return ViewDataItem(item);
        }

        public myLabel AddInfoPrint(DataItem dataItem)
        {
            DataItem item = PrintDoc.AddInfo(dataItem);
            return ViewDataItem(item);
        }

        public myLabel AddInfoPrint(string key, string info, float X, float Y)
        {
            DataItem item = PrintDoc.AddInfo(key, info, X, Y);
            return ViewDataItem(item);
        }

        public myLabel AddInfoPrint(string key, string info, float X, float Y, int itype)
        {
            DataItem item = PrintDoc.AddInfo(key, info, X, Y, itype);
            return ViewDataItem(item);
        }

        #endregion

        #region 操作模板文件

        /// <summary>
        /// Copies each label's state into its DataItem, matched by label Name, so every label's
        /// Name must be a key in Pager.Items.
        /// </summary>
        private void GetTemplateData()
        {
            PrintDoc.Pager.PagerWidth = PagerWidth;
            PrintDoc.Pager.PagerHeight = PagerHeight;

            foreach (object o in panel1.Controls)
            {
                if (o is myLabel)
                {
                    myLabel info = (myLabel)o;
                    DataItem item = PrintDoc.Pager.Items[info.Name];
                    item.FontColor = info.ForeColor.ToArgb();
                    item.FontName = info.Font.Name;
                    item.FontSize = info.Font.Size;
                    item.Style = info.Font.Style.ToString();
                    // Pixels to millimetres: Left = 189 at 96 DPI gives about 50.0 mm.
                    item.X = info.Left / WPagerToWork;
                    item.Y = info.Top / HPagerToWork;
                    item.isLock = info.Locked;
                    item.iType = info.iType;
                }
            }
        }

        /// <summary>
        /// Callers treat an empty returned string as a failed save.
        /// </summary>
        private string SaveTemplate()
        {
            GetTemplateData();
            return PrintDoc.SaveTemplate();
        }

        private string SaveAsTemplate(string filename)
        {
            //将界面上的信息项保存到打印文档
            GetTemplateData();
            //打印文档保存到文件
            string saved = PrintDoc.SaveAsTemplate(filename);
            // The title is refreshed so it shows the file just written.
            SetFormTitle();
            return saved;
        }
        #endregion

        #region 界面事件处理与响应

        /// <summary>
        /// The window is held at its minimum size before the page is laid out again.
        /// </summary>
        private void frmPrint_Resize(object sender, EventArgs e)
        {
            if (this.Width < WindowMinWidth)
                this.Width = WindowMinWidth;
            if (this.Height < WindowMinHeight)
                this.Height = WindowMinHeight;
            SetPrintPager();
            hBC.Refresh();
            sBc.Refresh();
        }
        
        /// <summary>
        /// Selects the label and moves the guide lines to it; a second click within 500 ms of the
        /// previous one on the same label opens its properties.
        /// </summary>
        private void newInfo_MouseClick(object sender, MouseEventArgs e)
        {
            myLabel lbl = (myLabel)sender;
            SelectLabel = lbl;
            Info_Move(SelectLabel, e);
            
            SetItemBtnStatus();   
         
            // For example, clicks 300 ms apart give 300 < 500 and open the dialog; UpClickTime is
            // kept on each label, so clicks on different labels do not count together.
            TimeSpan mspan = DateTime.Now - lbl.UpClickTime;
            lbl.UpClickTime = DateTime.Now;
            if (mspan.TotalMilliseconds < 500)
            {
                SetItemPropty();
            }
        }

        private void newInfo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SetItemPropty();
        }

        /// <summary>
        /// GetTemplateData runs first so the dialog sees the label's current position and font.
        /// iType 0 opens the text editor, 1 opens the image editor, and any other value does
        /// nothing.
        /// </summary>
        private void SetItemPropty()
        {
            if (SelectLabel != null)
            {
                GetTemplateData();
                DataItem item = PrintDoc.Pager.Items[SelectLabel.Name];
                if (item.iType == 0)      //文字
                {
                    GotoEditTextItem(item);
                    return;
                }
                if (item.iType == 1)      //图片
                {
                    GotoEditImageItem(item);
                }
            }           
        }

        /// <summary>
        /// Puts the blue guide lines on the rulers at the label's left and top edges, and hides
        /// each one when that edge is at 0 or outside the page.
        /// </summary>
        private void Info_Move(object sender, EventArgs e)
        {
            myLabel lbl = (myLabel)sender;
            HLine.Top = hBC.Top + BCMargin;
            HLine.Left = hBC.Left + lbl.Left;
            HLine.Visible = (lbl.Left > 0 && lbl.Left < WorkAreaWidth);

            SLine.Top = sBc.Top + lbl.Top;
            SLine.Left = sBc.Left + BCMargin;
            SLine.Visible = (lbl.Top > 0 && lbl.Top < WorkAreaHeight); 
        }

        /// <summary>
        /// Clicking empty page clears the selection.
        /// </summary>
        private void panel1_Click(object sender, EventArgs e)
        {
            if (SelectLabel != null)
            {
                SelectLabel.BorderStyle = BorderStyle.None;
                SelectLabel = null;
                SetItemBtnStatus();
            }
        }

        /// <summary>
        /// Adds a text item at the last mouse position, in millimetres.
        /// </summary>
        private void panel1_DoubleClick(object sender, EventArgs e)
        {
            GotoAddTextItem(MouseX, MouseY);
        }

        /// <summary>
        /// Delete, properties and lock follow whether a label is selected; font and colour are
        /// enabled only for a selected text item (iType 0). The EnabledChanged handlers copy each
        /// button's state to its menu item.
        /// </summary>
        private void SetItemBtnStatus()
        {
            bool b = (SelectLabel != null);
            tnDelete.Enabled = b;
            tnInfo.Enabled = b;
            imnuLock.Enabled = b;
            if (b)
            {
                b = (SelectLabel.iType == 0);
                imnuLock.Checked = SelectLabel.Locked;
            }
            tnColor.Enabled = b;
            tnFont.Enabled = b;
        }
       
        /// <summary>
        /// A key is usable when it is not blank after trimming and no label on the page already has
        /// it as its Name.
        /// </summary>
        private bool CheckItemKey(string key)
        {
            if (key.Trim().Length == 0)
                return false;
            return !(panel1.Controls.ContainsKey(key));
        }

        /// <summary>
        /// Returns the first free name of the form NewInfoN; with NewInfo1 and NewInfo2 taken it
        /// returns NewInfo3.
        /// </summary>
        private string GetNewInfoKey()
        {
            int i = 1;
            string str;
            do
            {
                str = "NewInfo" + i.ToString();
                i++;
            }
            while (!CheckItemKey(str));
            return str;          
        }

        /// <summary>
        /// Opens the image dialog modally with a fresh key; the dialog calls addimg_AddItemOkHandle
        /// and reads isOk and ErrMessage back.
        /// </summary>
        private void GotoAddImageItem(float x, float y)
        {
            frmAddImage addimg = new frmAddImage(GetNewInfoKey(), x, y);
            addimg.AddItemOkHandle += new frmAddImage.AddImageItemOk(this.addimg_AddItemOkHandle);
            addimg.ShowDialog(this);
        }

        private void addimg_AddItemOkHandle(object sender, AddItemEventArgs e)
        {
            // Setting isOk to false with a message tells the dialog the key was refused.
            if (!CheckItemKey(e.NewItem.ItemKey))       //主键不能为空
            {
                e.ErrMessage = "无效的信息项名称！";
                e.isOk = false;
                return;
            }
            AddInfoPrint(e.NewItem);
            e.isOk = true;
        }

        private void GotoEditImageItem(DataItem item)
        {
            frmAddImage edit = new frmAddImage(item);
            edit.EditImageOkHandle += new frmAddImage.EditImageItemOk(edit_EditImageOkHandle);
            edit.ShowDialog(this);
        }

        /// <summary>
        /// The key is checked only when it has changed, because the item being edited still holds
        /// the old one. The lock state is carried over, and the old item is removed before the new
        /// one is added so the key can be reused.
        /// </summary>
        private void edit_EditImageOkHandle(object sender, EditItemEventArgs e)
        {
            if (e.SourceItem.ItemKey != e.NewItem.ItemKey)
            {
                if (!CheckItemKey(e.NewItem.ItemKey))
                {
                    e.ErrMessage = "此信息项名称已被使用！";
                    e.isOk = false;
                    return;
                }
            }
            e.NewItem.isLock = e.SourceItem.isLock;
            DeleteItem(e.SourceItem);           
            AddInfoPrint(e.NewItem);
            e.isOk = true;          
        }

        private void GotoEditTextItem(DataItem item)
        {
            frmAddText edit = new frmAddText(item);
            edit.EditItemOkHandle += new frmAddText.EditItemOk(edit_EditItemOkHandle);
            edit.ShowDialog(this);
        }

        private void edit_EditItemOkHandle(object sender, EditItemEventArgs e)
        {
            if (e.SourceItem.ItemKey != e.NewItem.ItemKey)
            {
                if (!CheckItemKey(e.NewItem.ItemKey))
                {
                    e.ErrMessage = "此信息项名称已被使用！";
                    e.isOk = false;
                    return;
                }
            }
            // The text dialog's result gets the source item's font, colour and lock, so editing
            // the text keeps its look.
            e.NewItem.FontColor = e.SourceItem.FontColor;
            e.NewItem.FontName = e.SourceItem.FontName;
            e.NewItem.FontSize = e.SourceItem.FontSize;
            e.NewItem.Style = e.SourceItem.Style;
            e.NewItem.isLock = e.SourceItem.isLock;
            DeleteItem(e.SourceItem);
            AddInfoPrint(e.NewItem);
            e.isOk = true;
        }

        private void GotoAddTextItem(float x, float y)
        {
            frmAddText add = new frmAddText(GetNewInfoKey(), x, y);
            add.AddItemOkHandle += new frmAddText.AddItemOk(add_AddItemOkHandle);
            add.ShowDialog(this);
        }

        private void add_AddItemOkHandle(object sender, AddItemEventArgs e)
        {
            if (!CheckItemKey(e.NewItem.ItemKey))       //主键不能为空
            {
                e.ErrMessage = "此信息项名称已被使用！";
                e.isOk = false;
                return;
            }
            AddInfoPrint(e.NewItem);
            e.isOk = true;   
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            MouseX = e.X / WPagerToWork;
            MouseY = e.Y / HPagerToWork;
        }

        /// <summary>
        /// A background picture file named by the template is looked up in the program folder; when
        /// it is not there, the template's own BackImg is used.
        /// </summary>
        private void LoadBackImg(string file)
        {
            Image old = panel1.BackgroundImage;
            //如果新模板中有背景图像，不为空,并且有文件名
            if (System.IO.File.Exists(AppDir + "\\" + file))
            {
                Image img = Image.FromFile(AppDir + "\\" + file);
                panel1.BackgroundImage = img;                
            }
            else
                panel1.BackgroundImage = PrintDoc.Pager.BackImg;            
            // A picture loaded from the file on the last layout is released; a template's own
            // BackImg is not.
            if (old != null && old != panel1.BackgroundImage && old != PrintDoc.Pager.BackImg)
                old.Dispose();
        }

        /// <summary>
        /// The dialog result is not checked; after Cancel, fd.Font keeps the font assigned above,
        /// so the label is unchanged. The change reaches the template only through GetTemplateData.
        /// </summary>
        private void SetItemFont()
        {
            FontDialog fd = new FontDialog();
            fd.Font = SelectLabel.Font;
            fd.ShowDialog();
            SelectLabel.Font = fd.Font;
        }

        /// <summary>
        /// Locked labels ignore the arrow keys in ProcessDialogKey; the menu check mark follows the
        /// toggle.
        /// </summary>
        private void SetItemLock()
        {
            SelectLabel.Locked = !SelectLabel.Locked;
            imnuLock.Checked = SelectLabel.Locked;                  
        }

        private void tnFont_Click(object sender, EventArgs e)
        {
            SetItemFont();
        }

        private void SetItemColor()
        {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = SelectLabel.ForeColor;
            dlg.ShowDialog();
            SelectLabel.ForeColor = dlg.Color;
        }

        private void tnColor_Click(object sender, EventArgs e)
        {
            SetItemColor();
        }

        /// <summary>
        /// Does nothing when no label is selected.
        /// </summary>
        private void DeleteItemEvent()
        {
            if (SelectLabel == null)
                return;
            DeleteItem(SelectLabel.Name);
            SelectLabel = null;
            SetItemBtnStatus();
        }

        private void tnDelete_Click(object sender, EventArgs e)
        {
            DeleteItemEvent();
        }

        private void DeleteItem(string p)
        {
            DataItem item = PrintDoc.Pager.Items[p];
            DeleteItem(item);
        }

        /// <summary>
        /// Removes the item from the template and its label from the page, clears the selection
        /// when that label was selected, and disposes the label.
        /// </summary>
        private void DeleteItem(DataItem item)
        {
            PrintDoc.Pager.Items.Remove(item.ItemKey);
            myLabel lb = (myLabel)panel1.Controls[item.ItemKey];
            panel1.Controls.Remove(lb);
            if (lb == SelectLabel)
            {
                SelectLabel = null;
                SetItemBtnStatus();
            }
            lb.Dispose();
            lb = null;          
        }

        /// <summary>
        /// frmSetPager edits Pager directly, and the page is laid out again on OK; any exception,
        /// including one from the new layout, shows the invalid-size message.
        /// </summary>
        private void SetPagerSizeEvent()
        {
            try
            {
                frmSetPager set = new frmSetPager(PrintDoc.Pager);
                if (set.ShowDialog(this.Owner) == DialogResult.OK)
                {
                    SetPrintPager();
                }
            }
            catch
            {
                MessageBox.Show("无效的纸张大小设置！", "出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tnPager_Click(object sender, EventArgs e)
        {
            SetPagerSizeEvent();
        }

        private void SaveAs()
        {
            sfdSave.DefaultExt = "kdd";
            sfdSave.Filter = "模板文件|*.kdd|所有文件|*.*";
            sfdSave.InitialDirectory = AppDir;
            sfdSave.OverwritePrompt = true;
            sfdSave.Title = "保存模板为";
            // The suggested file name is the template's title.
            sfdSave.FileName = PrintDoc.Pager.title;
            if (sfdSave.ShowDialog(this) == DialogResult.OK)
            {
                if (SaveAsTemplate(sfdSave.FileName).Length > 0)
                    System.Windows.Forms.MessageBox.Show("新模板已保存！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show("模板保存失败！", "出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Save()
        {
            // A template never saved has no file, so Save falls through to SaveAs.
            if (PrintDoc.Pager.XmlFile == null || PrintDoc.Pager.XmlFile.Length == 0)
            {
                SaveAs();
            }
            else
            {
                if (SaveTemplate().Length > 0)
                    System.Windows.Forms.MessageBox.Show("模板已保存！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show("模板保存失败！", "出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
     
        private void tnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void tnPrint_Click(object sender, EventArgs e)
        {
            // Prints straight away without a printer dialog, after copying the labels into the
            // template.
            GetTemplateData();
            PrintDoc.StartPrint();
        }

        private void PrintPreview()
        {
            //以获取界面模板最新信息
            GetTemplateData();
            PrintPreviewDialog dlg = new PrintPreviewDialog();
            // A zoom of 1 shows the preview at 100 percent.
            dlg.PrintPreviewControl.Zoom = 1;
            dlg.Document = PrintDoc.Document;

            try
            {
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "打印出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            dlg.Dispose();
        }

        private void tnPrintPreview_Click(object sender, EventArgs e)
        {
            PrintPreview();
        }
                
        private void OpenTemplate()
        {
            ofdOpen.Multiselect = false;
            if (ofdOpen.ShowDialog() == DialogResult.OK && ofdOpen.FileName.Length > 0)
            {                
                Template template = Print.LoadTemplate(ofdOpen.FileName);
                // LoadTemplate gives null for a file it cannot read, and then the current template
                // is kept.
                if (template != null)
                {
                    PrintDoc.ChangeTemplate(template);
                    SetPrintPager();
                    ViewAllInfoItem();
                }
                else
                {
                    MessageBox.Show("无效的模板文件！", "出错");
                }
            }            
        }
        
        private void NewTemplate()
        {
            Template template = new Template();
            // A new template starts as a 297 by 210 mm page.
            template.PagerWidth = 297;
            template.PagerHeight = 210;
            PrintDoc.ChangeTemplate(template);
            SetPrintPager();
            ViewAllInfoItem();
        }

        private void tnOpen_Click(object sender, EventArgs e)
        {
            OpenTemplate();
        }

        private void tnExit_Click(object sender, EventArgs e)
        {
            // Disposes this form, whereas tmnuExit_Click ends the whole application.
            Dispose();
        }

        private void tnAddText_Click(object sender, EventArgs e)
        {
            // New items added from the toolbar or menu start at the page origin.
            GotoAddTextItem(0, 0);
        }

        private void tnAdd_ButtonClick(object sender, EventArgs e)
        {
            GotoAddTextItem(0, 0);
        }

        private void tnAddImage_Click(object sender, EventArgs e)
        {
            GotoAddImageItem(0, 0);
        }

        private void frmPrint_Paint(object sender, PaintEventArgs e)
        {
            // The rulers are repainted with the form.
            hBC.Refresh();
            sBc.Refresh();
        }

        /// <summary>
        /// AnalyseItem splits clipboard text into four fields: recipient name, address, postal code
        /// and phone, at indices 0 to 3. Each non-empty field is written into the template item
        /// with the matching recipient key, if the template has one. The menu item also has Ctrl+V.
        /// </summary>
        private void CopyInfo()
        {
            string text = Clipboard.GetText();
            if (text.Length > 0)
            {
                AnalyseItem item = new AnalyseItem(text);                  
                if (item.ItemData[0].Length > 0)
                {
                    SetItemData("收件人姓名", item.ItemData[0]);
                }
                if (item.ItemData[1].Length > 0)
                {
                    SetItemData("收件人地址", item.ItemData[1]);
                }
                if (item.ItemData[2].Length > 0)
                {
                    SetItemData("收件人邮编", item.ItemData[2]);
                }
                if (item.ItemData[3].Length > 0)
                {
                    SetItemData("收件人电话", item.ItemData[3]);
                }
            }
        }

        private void tnCopy_Click(object sender, EventArgs e)
        {
            CopyInfo();
        }

        /// <summary>
        /// Changes ItemValue and the label text only; keys not in the template are ignored.
        /// </summary>
        private void SetItemData(string name, string value)
        {
            if (PrintDoc.Pager.Items.ContainsKey(name))
            {
                DataItem item = PrintDoc.Pager.Items[name];
                item.ItemValue = value;
                myLabel mylb = (myLabel)panel1.Controls[name];
                mylb.Text = value;
            }
        }
    
        private void tnInfo_Click(object sender, EventArgs e)
        {
            SetItemPropty();
        }
    
        /// <summary>
        /// Only a template already saved to a file can be uploaded; the computer key goes with it.
        /// </summary>
        private void UploadTemplate()
        {
            if (PrintDoc.Pager.XmlFile == null || PrintDoc.Pager.XmlFile.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("您需要先保存模板，才能上传。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            frmUpload upl = new frmUpload(ComputerKey, PrintDoc.Pager.XmlFile);
            upl.ShowDialog();
            upl = null;
        }

        /// <summary>
        /// The download dialog hands the received template to frm_DownloadComplete.
        /// </summary>
        private void DownloadTemplate()
        {
            frmDownload dow = new frmDownload();
            dow.DownloadComplete += new frmDownload.DownloadCompleteHandler(this.frm_DownloadComplete);
            dow.ShowDialog();
            dow = null;
        }

        private void tnUpload_Click(object sender, EventArgs e)
        {
            UploadTemplate();
        }

        private void tnDownload_Click(object sender, EventArgs e)
        {
            DownloadTemplate();
        } 

        /// <summary>
        /// Same three steps as opening a file: swap the template, size the page, rebuild the
        /// labels.
        /// </summary>
        private void frm_DownloadComplete(Template t)
        {
            PrintDoc.ChangeTemplate(t);
            SetPrintPager();
            ViewAllInfoItem();
        }

        private void tnDelete_EnabledChanged(object sender, EventArgs e)
        {
            imnuDel.Enabled = tnDelete.Enabled;
        }

        private void tnFont_EnabledChanged(object sender, EventArgs e)
        {
            imnuFont.Enabled = tnFont.Enabled;
        }

        private void tnColor_EnabledChanged(object sender, EventArgs e)
        {
            imnuColor.Enabled = tnColor.Enabled;
        }
        #endregion

        #region 菜单响应

        private void tmnuOpenMB_Click(object sender, EventArgs e)
        {
            OpenTemplate();
        }

        private void tmnuSaveMB_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void tmnuSaveAsMB_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        private void tmnuUpMB_Click(object sender, EventArgs e)
        {
            UploadTemplate();
        }

        private void tmnuDownMB_Click(object sender, EventArgs e)
        {
            DownloadTemplate();
        }

        private void tmnuExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void imnuAddText_Click(object sender, EventArgs e)
        {
            GotoAddTextItem(0, 0);
        }

        private void imnuAddPic_Click(object sender, EventArgs e)
        {
            GotoAddImageItem(0, 0);
        }

        private void imnuDel_Click(object sender, EventArgs e)
        {
            DeleteItemEvent();
        }

        private void imnuInfo_Click(object sender, EventArgs e)
        {
            SetItemPropty();
        }

        private void imnuFont_Click(object sender, EventArgs e)
        {
            SetItemFont();
        }

        private void imnuColor_Click(object sender, EventArgs e)
        {
            SetItemColor();
        }

        private void imnuLock_Click(object sender, EventArgs e)
        {
            SetItemLock();
        }

        private void omnuPager_Click(object sender, EventArgs e)
        {
            SetPagerSizeEvent();
        }

        private void omnuPreview_Click(object sender, EventArgs e)
        {
            PrintPreview();
        }

        /// <summary>
        /// The printer dialog is given the same PrintDocument first, so the choices made there are
        /// on that document when StartPrint runs.
        /// </summary>
        private void omnuPrint_Click(object sender, EventArgs e)
        {
            GetTemplateData();
            printDialog1.Document = PrintDoc.Document;
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                PrintDoc.StartPrint();
            }
        }

        private void omnuCopy_Click(object sender, EventArgs e)
        {
            CopyInfo();
        }

        private void tnInfo_EnabledChanged(object sender, EventArgs e)
        {
            imnuInfo.Enabled = tnInfo.Enabled;
        }

        /// <summary>
        /// Starts Update.exe from the program folder; any failure to start it shows the not-found
        /// message.
        /// </summary>
        private void hmnuUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Path.Combine(this.AppDir, "Update.exe"));
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("升级程序未找到！");
            }
        }

        /// <summary>
        /// The ad stays hidden unless the page that finished loading is the ad page itself and its
        /// text is not "CLOSE".
        /// </summary>
        private void webAd_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (e.Url.ToString() == AdUrl && webAd.DocumentText != "CLOSE")
            {
                webAd.Visible = true;
            }
        }

        /// <summary>
        /// Opens the help page with the system's default handler.
        /// </summary>
        private void hmnuHelp_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.printhelper.example/soft/kddprint_help.htm");
        }

        private void hmnuAbout_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.printhelper.example/soft/kddprint.htm");
        }

        private void tmnuNewMB_Click(object sender, EventArgs e)
        {
            NewTemplate();
        }

        /// <summary>
        /// Returning true marks every dialog key as handled, so keys such as Tab get no default
        /// handling, even with nothing selected. Arrow keys move an unlocked label by one pixel,
        /// about 0.26 mm at 96 DPI. F, C, L, Enter and Delete call the font, colour, lock,
        /// properties and delete actions.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (SelectLabel == null)
                return true;
            switch (keyData)
            {
                case Keys.Up:
                    if(!SelectLabel.Locked)
                        SelectLabel.Top--;
                    break;
                case Keys.Down:
                    if (!SelectLabel.Locked)
                        SelectLabel.Top++;
                    break;
                case Keys.Left:
                    if (!SelectLabel.Locked)
                        SelectLabel.Left--;
                    break;
                case Keys.Right:
                    if (!SelectLabel.Locked)
                        SelectLabel.Left++;
                    break;
                case Keys.F:
                    SetItemFont();
                    break;
                case Keys.C:
                    SetItemColor();
                    break;
                case Keys.L:
                    SetItemLock();
                    break;
                case Keys.Return:
                    SetItemPropty();
                    break;
                case Keys.Delete:
                    DeleteItemEvent();
                    break;
            }
            return true;
        }

        private void frmPrint_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores the current template's file under the "DefalutTemplate" app setting.
            AppSettingsHelper.SetValue("DefalutTemplate", PrintDoc.Pager.XmlFile, ConfigFileType.AppConfig);  
        }
        #endregion

        #region 窗体设计器生成的代码

        /// <summary>
        /// Disposes the components container, which holds the tooltip, before the base form is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls: panel3 scrolls panel2, which holds panel1 (the page), the rulers
        /// hBC and sBc, and the guide lines HLine and SLine. The toolbar and menu items call the
        /// same handlers. The sizes set here are replaced by SetWorkArea when the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrint));
            this.panel1 = new Panel();
            this.HLine = new Label();
            this.SLine = new Label();
            this.panel2 = new Panel();
            this.hBC = new PictureBox();
            this.sBc = new PictureBox();
            this.panel3 = new Panel();
            this.toolTip1 = new ToolTip(this.components);
            this.tn = new ToolStrip();
            this.tnOpen = new ToolStripButton();
            this.tnSave = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tnAdd = new ToolStripSplitButton();
            this.tnAddText = new ToolStripMenuItem();
            this.tnAddImage = new ToolStripMenuItem();
            this.tnDelete = new ToolStripButton();
            this.tnInfo = new ToolStripButton();
            this.tnFont = new ToolStripButton();
            this.tnColor = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tnCopy = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tnPrintPreview = new ToolStripButton();
            this.tnPrint = new ToolStripButton();
            this.ofdOpen = new OpenFileDialog();
            this.sfdSave = new SaveFileDialog();
            this.menuStrip1 = new MenuStrip();
            this.tmnu = new ToolStripMenuItem();
            this.tmnuNewMB = new ToolStripMenuItem();
            this.tmnuOpenMB = new ToolStripMenuItem();
            this.tmnuSaveMB = new ToolStripMenuItem();
            this.tmnuSaveAsMB = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.tmnuUpMB = new ToolStripMenuItem();
            this.tmnuDownMB = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.tmnuExit = new ToolStripMenuItem();
            this.imnu = new ToolStripMenuItem();
            this.imnuAddText = new ToolStripMenuItem();
            this.imnuAddPic = new ToolStripMenuItem();
            this.imnuDel = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.imnuLock = new ToolStripMenuItem();
            this.imnuInfo = new ToolStripMenuItem();
            this.imnuFont = new ToolStripMenuItem();
            this.imnuColor = new ToolStripMenuItem();
            this.omnu = new ToolStripMenuItem();
            this.omnuPager = new ToolStripMenuItem();
            this.omnuPreview = new ToolStripMenuItem();
            this.omnuPrint = new ToolStripMenuItem();
            this.omnuCopy = new ToolStripMenuItem();
            this.hmnu = new ToolStripMenuItem();
            this.hmnuHelp = new ToolStripMenuItem();
            this.hmnuUpdate = new ToolStripMenuItem();
            this.hmnuAbout = new ToolStripMenuItem();
            this.webAd = new WebBrowser();
            this.printDialog1 = new PrintDialog();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hBC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sBc)).BeginInit();
            this.panel3.SuspendLayout();
            this.tn.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.BackgroundImageLayout = ImageLayout.None;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Location = new Point(13, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(594, 420);
            this.panel1.TabIndex = 0;
            this.panel1.DoubleClick += new EventHandler(this.panel1_DoubleClick);
            this.panel1.MouseMove += new MouseEventHandler(this.panel1_MouseMove);
            this.panel1.Click += new EventHandler(this.panel1_Click);
            // 
            // HLine
            // 
            this.HLine.BackColor = Color.Blue;
            this.HLine.Font = new Font("宋体", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.HLine.Location = new Point(23, 4);
            this.HLine.Name = "HLine";
            this.HLine.Size = new Size(1, 9);
            this.HLine.TabIndex = 9;
            // 
            // SLine
            // 
            this.SLine.BackColor = Color.Blue;
            this.SLine.Location = new Point(-1, 39);
            this.SLine.Name = "SLine";
            this.SLine.Size = new Size(9, 1);
            this.SLine.TabIndex = 11;
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.WhiteSmoke;
            this.panel2.Controls.Add(this.SLine);
            this.panel2.Controls.Add(this.HLine);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.hBC);
            this.panel2.Controls.Add(this.sBc);
            this.panel2.Location = new Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(649, 451);
            this.panel2.TabIndex = 20;
            // 
            // hBC
            // 
            this.hBC.BackColor = Color.WhiteSmoke;
            this.hBC.Image = ((Image)(resources.GetObject("hBC.Image")));
            this.hBC.Location = new Point(13, 3);
            this.hBC.Name = "hBC";
            this.hBC.Size = new Size(594, 12);
            this.hBC.TabIndex = 6;
            this.hBC.TabStop = false;
            // 
            // sBc
            // 
            this.sBc.BackColor = Color.WhiteSmoke;
            this.sBc.Location = new Point(1, 15);
            this.sBc.Name = "sBc";
            this.sBc.Size = new Size(12, 325);
            this.sBc.TabIndex = 8;
            this.sBc.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.BackColor = Color.WhiteSmoke;
            this.panel3.BorderStyle = BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Location = new Point(4, 83);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(649, 451);
            this.panel3.TabIndex = 21;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 10;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.ToolTipIcon = ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "提示";
            // 
            // tn
            // 
            this.tn.ImageScalingSize = new Size(32, 32);
            this.tn.Items.AddRange(new ToolStripItem[] {
            this.tnOpen,
            this.tnSave,
            this.toolStripSeparator3,
            this.tnAdd,
            this.tnDelete,
            this.tnInfo,
            this.tnFont,
            this.tnColor,
            this.toolStripSeparator1,
            this.tnCopy,
            this.toolStripSeparator2,
            this.tnPrintPreview,
            this.tnPrint});
            this.tn.Location = new Point(0, 24);
            this.tn.Name = "tn";
            this.tn.Size = new Size(656, 51);
            this.tn.TabIndex = 22;
            this.tn.Text = "增加";
            // 
            // tnOpen
            // 
            this.tnOpen.Image = Resources.Orange;
            this.tnOpen.ImageTransparentColor = Color.White;
            this.tnOpen.Name = "tnOpen";
            this.tnOpen.Size = new Size(36, 48);
            this.tnOpen.Text = "打开";
            this.tnOpen.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tnOpen.ToolTipText = "打开模板";
            this.tnOpen.Click += new EventHandler(this.tnOpen_Click);
            // 
            // tnSave
            // 
            this.tnSave.Image = Resources.Orange_straw;
            this.tnSave.ImageTransparentColor = Color.White;
            this.tnSave.Name = "tnSave";
            this.tnSave.Size = new Size(36, 48);
            this.tnSave.Text = "保存";
            this.tnSave.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tnSave.ToolTipText = "保存当前模板";
            this.tnSave.Click += new EventHandler(this.tnSave_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 51);
            // 
            // tnAdd
            // 
            this.tnAdd.DropDownItems.AddRange(new ToolStripItem[] {
            this.tnAddText,
            this.tnAddImage});
            this.tnAdd.Image = Resources.Kiwi;
            this.tnAdd.ImageTransparentColor = Color.White;
            this.tnAdd.Name = "tnAdd";
            this.tnAdd.Size = new Size(48, 48);
            this.tnAdd.Text = "增加";
            this.tnAdd.TextDirection = ToolStripTextDirection.Horizontal;
            this.tnAdd.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tnAdd.ToolTipText = "增加文字项";
            this.tnAdd.ButtonClick += new EventHandler(this.tnAdd_ButtonClick);
            // 
            // tnAddText
            // 
            this.tnAddText.Image = Resources.Kiwi;
            this.tnAddText.Name = "tnAddText";
            this.tnAddText.Size = new Size(94, 22);
            this.tnAddText.Text = "文字";
            this.tnAddText.ToolTipText = "增加文字项";
            this.tnAddText.Click += new EventHandler(this.tnAddText_Click);
            // 
            // tnAddImage
            // 
            this.tnAddImage.Image = Resources.Lemon;
            this.tnAddImage.Name = "tnAddImage";
            this.tnAddImage.Size = new Size(94, 22);
            this.tnAddImage.Text = "图像";
            this.tnAddImage.ToolTipText = "增加图像项";
            this.tnAddImage.Click += new EventHandler(this.tnAddImage_Click);
            // 
            // tnDelete
            // 
            this.tnDelete.Image = Resources.Lime;
            this.tnDelete.ImageTransparentColor = Color.White;
            this.tnDelete.Name = "tnDelete";
            this.tnDelete.Size = new Size(36, 48);
            this.tnDelete.Text = "删除";
            this.tnDelete.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tnDelete.ToolTipText = "删除当前项";
            this.tnDelete.EnabledChanged += new EventHandler(this.tnDelete_EnabledChanged);
            this.tnDelete.Click += new EventHandler(this.tnDelete_Click);
            // 
            // tnInfo
            // 
            this.tnInfo.Image = Resources.Grapes;
            this.tnInfo.ImageTransparentColor = Color.White;
            this.tnInfo.Name = "tnInfo";
            this.tnInfo.Size = new Size(36, 48);
            this.tnInfo.Text = "属性";
            this.tnInfo.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tnInfo.ToolTipText = "所选信息项属性";
            this.tnInfo.EnabledChanged += new EventHandler(this.tnInfo_EnabledChanged);
            this.tnInfo.Click += new EventHandler(this.tnInfo_Click);
            // 
            // tnFont
            // 
            this.tnFont.Image = Resources.Cherries;
            this.tnFont.ImageTransparentColor = Color.White;
            this.tnFont.Name = "tnFont";
            this.tnFont.Size = new Size(36, 48);
            this.tnFont.Text = "字体";
            this.tnFont.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tnFont.ToolTipText = "设置文字项字项";
            this.tnFont.EnabledChanged += new EventHandler(this.tnFont_EnabledChanged);
            this.tnFont.Click += new EventHandler(this.tnFont_Click);
            // 
            // tnColor
            // 
            this.tnColor.Image = Resources.Strawberry;
            this.tnColor.ImageTransparentColor = Color.White;
            this.tnColor.Name = "tnColor";
            this.tnColor.Size = new Size(36, 48);
            this.tnColor.Text = "颜色";
            this.tnColor.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tnColor.ToolTipText = "设置文字项颜色";
            this.tnColor.EnabledChanged += new EventHandler(this.tnColor_EnabledChanged);
            this.tnColor.Click += new EventHandler(this.tnColor_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 51);
            // 
            // tnCopy
            // 
            this.tnCopy.Image = Resources.Banana;
            this.tnCopy.ImageTransparentColor = Color.White;
            this.tnCopy.Name = "tnCopy";
            this.tnCopy.Size = new Size(36, 48);
            this.tnCopy.Text = "分析";
            this.tnCopy.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tnCopy.ToolTipText = "分析剪切板内的快件联系方式";
            this.tnCopy.Click += new EventHandler(this.tnCopy_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 51);
            // 
            // tnPrintPreview
            // 
            this.tnPrintPreview.Image = Resources.Coconut;
            this.tnPrintPreview.ImageTransparentColor = Color.White;
            this.tnPrintPreview.Name = "tnPrintPreview";
            this.tnPrintPreview.Size = new Size(36, 48);
            this.tnPrintPreview.Text = "预览";
            this.tnPrintPreview.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tnPrintPreview.ToolTipText = "打印预览";
            this.tnPrintPreview.Click += new EventHandler(this.tnPrintPreview_Click);
            // 
            // tnPrint
            // 
            this.tnPrint.Image = Resources.Watermelon;
            this.tnPrint.ImageTransparentColor = Color.White;
            this.tnPrint.Name = "tnPrint";
            this.tnPrint.Size = new Size(36, 48);
            this.tnPrint.Text = "打印";
            this.tnPrint.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tnPrint.Click += new EventHandler(this.tnPrint_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.tmnu,
            this.imnu,
            this.omnu,
            this.hmnu});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(656, 24);
            this.menuStrip1.TabIndex = 23;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // tmnu
            // 
            this.tmnu.DropDownItems.AddRange(new ToolStripItem[] {
            this.tmnuNewMB,
            this.tmnuOpenMB,
            this.tmnuSaveMB,
            this.tmnuSaveAsMB,
            this.toolStripMenuItem1,
            this.tmnuUpMB,
            this.tmnuDownMB,
            this.toolStripMenuItem2,
            this.tmnuExit});
            this.tmnu.Name = "tmnu";
            this.tmnu.Size = new Size(59, 20);
            this.tmnu.Text = "模板(&T)";
            // 
            // tmnuNewMB
            // 
            this.tmnuNewMB.Name = "tmnuNewMB";
            this.tmnuNewMB.Size = new Size(166, 22);
            this.tmnuNewMB.Text = "新模板(&N)";
            this.tmnuNewMB.Click += new EventHandler(this.tmnuNewMB_Click);
            // 
            // tmnuOpenMB
            // 
            this.tmnuOpenMB.Image = Resources.Orange;
            this.tmnuOpenMB.Name = "tmnuOpenMB";
            this.tmnuOpenMB.Size = new Size(166, 22);
            this.tmnuOpenMB.Text = "打开模板(&O)...";
            this.tmnuOpenMB.Click += new EventHandler(this.tmnuOpenMB_Click);
            // 
            // tmnuSaveMB
            // 
            this.tmnuSaveMB.Image = Resources.Orange_straw;
            this.tmnuSaveMB.Name = "tmnuSaveMB";
            this.tmnuSaveMB.Size = new Size(166, 22);
            this.tmnuSaveMB.Text = "保存模板(&S)";
            this.tmnuSaveMB.Click += new EventHandler(this.tmnuSaveMB_Click);
            // 
            // tmnuSaveAsMB
            // 
            this.tmnuSaveAsMB.Name = "tmnuSaveAsMB";
            this.tmnuSaveAsMB.Size = new Size(166, 22);
            this.tmnuSaveAsMB.Text = "模板另存为(&A)...";
            this.tmnuSaveAsMB.Click += new EventHandler(this.tmnuSaveAsMB_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(163, 6);
            // 
            // tmnuUpMB
            // 
            this.tmnuUpMB.Name = "tmnuUpMB";
            this.tmnuUpMB.Size = new Size(166, 22);
            this.tmnuUpMB.Text = "共享模板(&U)...";
            this.tmnuUpMB.Click += new EventHandler(this.tmnuUpMB_Click);
            // 
            // tmnuDownMB
            // 
            this.tmnuDownMB.Image = Resources.Peach;
            this.tmnuDownMB.Name = "tmnuDownMB";
            this.tmnuDownMB.Size = new Size(166, 22);
            this.tmnuDownMB.Text = "下载模板(&D)...";
            this.tmnuDownMB.Click += new EventHandler(this.tmnuDownMB_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(163, 6);
            // 
            // tmnuExit
            // 
            this.tmnuExit.Name = "tmnuExit";
            this.tmnuExit.Size = new Size(166, 22);
            this.tmnuExit.Text = "退出(&X)";
            this.tmnuExit.Click += new EventHandler(this.tmnuExit_Click);
            // 
            // imnu
            // 
            this.imnu.DropDownItems.AddRange(new ToolStripItem[] {
            this.imnuAddText,
            this.imnuAddPic,
            this.imnuDel,
            this.toolStripSeparator4,
            this.imnuLock,
            this.imnuInfo,
            this.imnuFont,
            this.imnuColor});
            this.imnu.Name = "imnu";
            this.imnu.Size = new Size(71, 20);
            this.imnu.Text = "信息项(&I)";
            // 
            // imnuAddText
            // 
            this.imnuAddText.Image = Resources.Kiwi;
            this.imnuAddText.Name = "imnuAddText";
            this.imnuAddText.Size = new Size(172, 22);
            this.imnuAddText.Text = "增加文字项(&T)...";
            this.imnuAddText.Click += new EventHandler(this.imnuAddText_Click);
            // 
            // imnuAddPic
            // 
            this.imnuAddPic.Name = "imnuAddPic";
            this.imnuAddPic.Size = new Size(172, 22);
            this.imnuAddPic.Text = "增加图像项(&P)...";
            this.imnuAddPic.Click += new EventHandler(this.imnuAddPic_Click);
            // 
            // imnuDel
            // 
            this.imnuDel.Image = Resources.Lime;
            this.imnuDel.Name = "imnuDel";
            this.imnuDel.Size = new Size(172, 22);
            this.imnuDel.Text = "删除信息项(&D)";
            this.imnuDel.Click += new EventHandler(this.imnuDel_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(169, 6);
            // 
            // imnuLock
            // 
            this.imnuLock.Name = "imnuLock";
            this.imnuLock.Size = new Size(172, 22);
            this.imnuLock.Text = "锁定，不能移动(&L)";
            this.imnuLock.Click += new EventHandler(this.imnuLock_Click);
            // 
            // imnuInfo
            // 
            this.imnuInfo.Image = Resources.Grapes;
            this.imnuInfo.Name = "imnuInfo";
            this.imnuInfo.Size = new Size(172, 22);
            this.imnuInfo.Text = "信息项属性(&I)...";
            this.imnuInfo.Click += new EventHandler(this.imnuInfo_Click);
            // 
            // imnuFont
            // 
            this.imnuFont.Image = Resources.Cherries;
            this.imnuFont.Name = "imnuFont";
            this.imnuFont.Size = new Size(172, 22);
            this.imnuFont.Text = "信息项字体(&F)...";
            this.imnuFont.Click += new EventHandler(this.imnuFont_Click);
            // 
            // imnuColor
            // 
            this.imnuColor.Image = Resources.Strawberry;
            this.imnuColor.Name = "imnuColor";
            this.imnuColor.Size = new Size(172, 22);
            this.imnuColor.Text = "信息项颜色(&C)...";
            this.imnuColor.Click += new EventHandler(this.imnuColor_Click);
            // 
            // omnu
            // 
            this.omnu.DropDownItems.AddRange(new ToolStripItem[] {
            this.omnuPager,
            this.omnuPreview,
            this.omnuPrint,
            this.omnuCopy});
            this.omnu.Name = "omnu";
            this.omnu.Size = new Size(59, 20);
            this.omnu.Text = "其它(&O)";
            // 
            // omnuPager
            // 
            this.omnuPager.Image = Resources.Blackberry;
            this.omnuPager.Name = "omnuPager";
            this.omnuPager.Size = new Size(273, 22);
            this.omnuPager.Text = "纸张大小(&S)...";
            this.omnuPager.Click += new EventHandler(this.omnuPager_Click);
            // 
            // omnuPreview
            // 
            this.omnuPreview.Image = Resources.Coconut;
            this.omnuPreview.Name = "omnuPreview";
            this.omnuPreview.Size = new Size(273, 22);
            this.omnuPreview.Text = "打印预览(&V)...";
            this.omnuPreview.Click += new EventHandler(this.omnuPreview_Click);
            // 
            // omnuPrint
            // 
            this.omnuPrint.Image = Resources.Watermelon;
            this.omnuPrint.Name = "omnuPrint";
            this.omnuPrint.Size = new Size(273, 22);
            this.omnuPrint.Text = "打印(P)...";
            this.omnuPrint.Click += new EventHandler(this.omnuPrint_Click);
            // 
            // omnuCopy
            // 
            this.omnuCopy.Image = Resources.Banana;
            this.omnuCopy.Name = "omnuCopy";
            this.omnuCopy.ShortcutKeys = ((Keys)((Keys.Control | Keys.V)));
            this.omnuCopy.Size = new Size(273, 22);
            this.omnuCopy.Text = "分析剪切板内联系方式文本(&A)";
            this.omnuCopy.Click += new EventHandler(this.omnuCopy_Click);
            // 
            // hmnu
            // 
            this.hmnu.DropDownItems.AddRange(new ToolStripItem[] {
            this.hmnuHelp,
            this.hmnuUpdate,
            this.hmnuAbout});
            this.hmnu.Name = "hmnu";
            this.hmnu.Size = new Size(59, 20);
            this.hmnu.Text = "帮助(&H)";
            // 
            // hmnuHelp
            // 
            this.hmnuHelp.Name = "hmnuHelp";
            this.hmnuHelp.Size = new Size(166, 22);
            this.hmnuHelp.Text = "使用说明(&H)...";
            this.hmnuHelp.Click += new EventHandler(this.hmnuHelp_Click);
            // 
            // hmnuUpdate
            // 
            this.hmnuUpdate.Name = "hmnuUpdate";
            this.hmnuUpdate.Size = new Size(166, 22);
            this.hmnuUpdate.Text = "在线升级(&U)...";
            this.hmnuUpdate.Click += new EventHandler(this.hmnuUpdate_Click);
            // 
            // hmnuAbout
            // 
            this.hmnuAbout.Image = Resources.Apple;
            this.hmnuAbout.Name = "hmnuAbout";
            this.hmnuAbout.Size = new Size(166, 22);
            this.hmnuAbout.Text = "关于本软件(&A)...";
            this.hmnuAbout.Click += new EventHandler(this.hmnuAbout_Click);
            // 
            // webAd
            // 
            this.webAd.AllowWebBrowserDrop = false;
            this.webAd.CausesValidation = false;
            this.webAd.IsWebBrowserContextMenuEnabled = false;
            this.webAd.Location = new Point(-52, 238);
            this.webAd.MinimumSize = new Size(20, 20);
            this.webAd.Name = "webAd";
            this.webAd.ScrollBarsEnabled = false;
            this.webAd.Size = new Size(760, 60);
            this.webAd.TabIndex = 26;
            this.webAd.TabStop = false;
            this.webAd.Url = new Uri("", UriKind.Relative);
            this.webAd.Visible = false;
            this.webAd.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webAd_DocumentCompleted);
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // frmPrint
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(656, 537);
            this.Controls.Add(this.webAd);
            this.Controls.Add(this.tn);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.panel3);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmPrint";
            this.Text = "灵通打印助手";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.frmPrint_Load);
            this.Paint += new PaintEventHandler(this.frmPrint_Paint);
            this.FormClosing += new FormClosingEventHandler(this.frmPrint_FormClosing);
            this.Resize += new EventHandler(this.frmPrint_Resize);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hBC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sBc)).EndInit();
            this.panel3.ResumeLayout(false);
            this.tn.ResumeLayout(false);
            this.tn.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
