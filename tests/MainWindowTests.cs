/*
 * Exercises frmPrint end to end by calling its private handlers by name on a shown window, as its
 * menus, toolbar and keyboard would. Helpers build templates through Print, open the window on
 * one, and reach its panel, labels and Print instance by control and field name, so renaming any
 * of those in frmPrint breaks these tests. Dialogs opened by a handler are answered by Func<Form,
 * bool> lambdas that set controls by name and then confirm or close them. Each test disposes the
 * window it opened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Qualevex.DllPrint;
using Qualevex.KDDPrint;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs of the main window, through frmPrint's own handlers as its menus and toolbar call them.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// Writes a 297 by 210 template whose items sit at x 20 and y 20, 30, 40 and so on in key
        /// order, each valued 值 plus its key, and returns the saved path.
        /// </summary>
        public static string MakeTemplate(string dir, string name, params string[] keys)
        {
            Print p = new Print();
            p.Pager.PagerWidth = 297;
            p.Pager.PagerHeight = 210;
            float y = 10;
            foreach (string key in keys) p.AddInfo(key, "值" + key, 20, y += 10);
            return p.SaveAsTemplate(Path.Combine(dir, name));
        }

        /// <summary>
        /// An empty string opens the window with no template file.
        /// </summary>
        public static frmPrint Open(string file)
        {
            frmPrint f = new frmPrint(file);
            f.Show();
            return f;
        }

        public static Panel Page(frmPrint f) { return (Panel)Ui.Get(f, "panel1"); }

        /// <summary>
        /// Labels are found with the item key as the control name, so an absent key gives null.
        /// </summary>
        public static myLabel Label(frmPrint f, string key) { return (myLabel)Page(f).Controls[key]; }

        /// <summary>
        /// The Print instance is read from frmPrint's PrintDoc field, and its Pager is the current
        /// template.
        /// </summary>
        public static Template Pager(frmPrint f) { return ((Print)Ui.Get(f, "PrintDoc")).Pager; }

        internal static void Click(frmPrint f, string handler) { Ui.Call(f, handler, f, EventArgs.Empty); }

        internal static void Select(frmPrint f, string key)
        {
            myLabel lbl = Label(f, key);
            lbl.UpClickTime = DateTime.MinValue;
            Ui.Call(f, "newInfo_MouseClick", lbl, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Keys go through ProcessDialogKey, where the window handles arrows and L.
        /// </summary>
        static void Key(frmPrint f, Keys key) { Ui.Call(f, "ProcessDialogKey", key); }

        [Fact]
        public void StartsWithTheDefaultTemplateAndShowsItsItems()
        {
            Ui.Run(() =>
            {
                string file = MakeTemplate(Ui.NewDir(), "a.kdd", "收件人姓名", "收件人地址");
                frmPrint f = Open(file);
                // Each label shows its item's value, and the caption ends with the template path.
                Assert.Equal("值收件人姓名", Label(f, "收件人姓名").Text);
                Assert.NotNull(Label(f, "收件人地址"));
                Assert.Equal("快递打印助手 - " + file, f.Text);
                f.Dispose();
            });
        }

        [Fact]
        public void NewTemplateClearsThePage()
        {
            Ui.Run(() =>
            {
                frmPrint f = Open(MakeTemplate(Ui.NewDir(), "a.kdd", "收件人姓名"));
                // New clears the labels and the file name but keeps the page size of 297.
                Click(f, "tmnuNewMB_Click");
                Assert.Empty(Page(f).Controls);
                Assert.Equal("", Pager(f).XmlFile);
                Assert.Equal(297f, Pager(f).PagerWidth);
                f.Dispose();
            });
        }

        [Fact]
        public void OpenMovedSaveWritesTheOpenedFileOnly()
        {
            Ui.Run(() =>
            {
                string dir = Ui.NewDir();
                string a = MakeTemplate(dir, "a.kdd", "甲");
                string b = MakeTemplate(dir, "b.kdd", "乙");
                // The bytes of a are read before anything happens, to show later that saving
                // touches only the opened b.
                byte[] before = File.ReadAllBytes(a);
                frmPrint f = Open(a);
                Ui.Modal(() => Click(f, "tnOpen_Click"), Ui.File(b));
                Assert.Null(Label(f, "甲"));
                Select(f, "乙");
                int left = Label(f, "乙").Left;
                // One arrow press moves the selected label by one pixel.
                Key(f, Keys.Right);
                Assert.Equal(left + 1, Label(f, "乙").Left);
                // Cancelling the open dialog keeps the template as it is, unsaved move included.
                Ui.Modal(() => Click(f, "tnOpen_Click"), d =>
                {
                    // The file dialog's cancel button is clicked through BeginInvoke, so the click
                    // happens once the dialog is running.
                    d.BeginInvoke(new MethodInvoker(((Button)Ui.Get(Ui.Get(d, "owner"), "cancelButton")).PerformClick));
                    return true;
                });
                Assert.Equal(left + 1, Label(f, "乙").Left);
                List<string> messages = new List<string>();
                Ui.Modal(() => Click(f, "tnSave_Click"), Ui.Message(messages));
                Assert.Equal(new[] { "模板已保存！" }, messages);
                Assert.Equal(before, File.ReadAllBytes(a));
                float x = Print.LoadTemplate(b).Items["乙"].X;
                // A range instead of 21 allows for rounding when a one-pixel move is turned back
                // into page units.
                Assert.InRange(x, 20.1f, 20.6f);
                f.Dispose();
            });
        }

        [Fact]
        public void OpeningALegacySmbTemplateSaysItIsInvalid()
        {
            Ui.Run(() =>
            {
                string smb = Path.Combine(Ui.NewDir(), "old.smb");
                // A file with the legacy extension whose content is not a database must give the
                // invalid-template message.
                File.WriteAllText(smb, "not a jet database");
                frmPrint f = Open("");
                List<string> messages = new List<string>();
                Ui.Modal(() => Click(f, "tmnuOpenMB_Click"), Ui.File(smb), Ui.Message(messages));
                Assert.Equal(new[] { "无效的模板文件！" }, messages);
                f.Dispose();
            });
        }

        [Fact]
        public void SaveAsOfANewTemplateWritesItsItems()
        {
            Ui.Run(() =>
            {
                string file = Path.Combine(Ui.NewDir(), "new.kdd");
                frmPrint f = Open("");
                // Adds an item directly, without the dialog.
                Ui.Call(f, "AddInfoPrint", "收件人电话", "13800000000", 5f, 6f);
                List<string> messages = new List<string>();
                Ui.Modal(() => Click(f, "tmnuSaveMB_Click"), Ui.File(file), Ui.Message(messages));
                Assert.Equal(new[] { "新模板已保存！" }, messages);
                Assert.Equal("13800000000", Print.LoadTemplate(file).Items["收件人电话"].ItemValue);
                Assert.Equal("快递打印助手 - " + file, f.Text);
                // A save that cannot write (the file is now a folder) says so.
                File.Delete(file);
                // Replacing the saved file with a folder of the same name makes the next write
                // fail.
                Directory.CreateDirectory(file);
                // The template now has a file name, so save writes straight to it with no file
                // dialog, and only the failure message appears.
                Ui.Modal(() => Click(f, "tmnuSaveMB_Click"), Ui.Message(messages));
                Assert.Equal("模板保存失败！", messages[1]);
                f.Dispose();
            });
        }

        [Fact]
        public void DeleteRemovesTheSelectedItem()
        {
            Ui.Run(() =>
            {
                frmPrint f = Open(MakeTemplate(Ui.NewDir(), "a.kdd", "甲", "乙"));
                Select(f, "甲");
                Click(f, "tnDelete_Click");
                Assert.Null(Label(f, "甲"));
                Assert.False(Pager(f).Items.ContainsKey("甲"));
                Assert.True(Pager(f).Items.ContainsKey("乙"));
                f.Dispose();
            });
        }

        [Fact]
        public void ARemovedLabelIsNoLongerSelected()
        {
            Ui.Run(() =>
            {
                frmPrint f = Open(MakeTemplate(Ui.NewDir(), "a.kdd", "甲"));
                Select(f, "甲");
                // Editing through the dialog replaces the label, so the selection is dropped, the
                // delete and info buttons disable, and the delete below removes nothing.
                Ui.Modal(() => Click(f, "tnInfo_Click"), ItemDialogTests.Fill("甲", "新内容", null));
                Assert.False(((ToolStripButton)Ui.Get(f, "tnDelete")).Enabled);
                Assert.False(((ToolStripButton)Ui.Get(f, "tnInfo")).Enabled);
                Click(f, "tnDelete_Click");
                Assert.Equal("新内容", Pager(f).Items["甲"].ItemValue);
                Select(f, "甲");
                // A new template also drops the selection and disables the item buttons.
                Click(f, "tmnuNewMB_Click");
                Assert.False(((ToolStripButton)Ui.Get(f, "tnInfo")).Enabled);
                Assert.False(((ToolStripButton)Ui.Get(f, "tnFont")).Enabled);
                f.Dispose();
            });
        }

        [Fact]
        public void ArrowKeysMoveALabelUnlessItIsLocked()
        {
            Ui.Run(() =>
            {
                frmPrint f = Open(MakeTemplate(Ui.NewDir(), "a.kdd", "甲"));
                myLabel lbl = Label(f, "甲");
                Select(f, "甲");
                Point start = lbl.Location;
                Key(f, Keys.Down);
                Key(f, Keys.Left);
                Assert.Equal(new Point(start.X - 1, start.Y + 1), lbl.Location);
                // L locks the selected label, after which arrows no longer move it.
                Key(f, Keys.L);
                Assert.True(lbl.Locked);
                Key(f, Keys.Up);
                Assert.Equal(new Point(start.X - 1, start.Y + 1), lbl.Location);
                f.Dispose();
            });
        }

        [Fact]
        public void FontAndColourReachTheSavedItem()
        {
            Ui.Run(() =>
            {
                string file = MakeTemplate(Ui.NewDir(), "a.kdd", "甲");
                frmPrint f = Open(file);
                Select(f, "甲");
                // The font and colour dialogs are reached through their owner field, changed, and
                // closed.
                Ui.Modal(() => Click(f, "tnFont_Click"), d =>
                {
                    ((FontDialog)Ui.Get(d, "owner")).Font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold);
                    d.Close();
                    return true;
                });
                Ui.Modal(() => Click(f, "tnColor_Click"), d =>
                {
                    ((ColorDialog)Ui.Get(d, "owner")).Color = Color.Red;
                    d.Close();
                    return true;
                });
                // Saving an opened template writes back to its own file; the list only takes in
                // the confirmation message.
                Ui.Modal(() => Click(f, "tmnuSaveMB_Click"), Ui.Message(new List<string>()));
                DataItem item = Print.LoadTemplate(file).Items["甲"];
                Assert.Equal("Bold", item.Style);
                Assert.Equal(16f, item.FontSize);
                // The colour is stored as an ARGB integer.
                Assert.Equal(Color.Red.ToArgb(), item.FontColor);
                f.Dispose();
            });
        }

        [Fact]
        public void PrintWritesAPdfAndPreviewDrawsThePage()
        {
            string pdfs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // Print is expected to produce a new PDF under the user profile's PDF folder, and
            // counting first lets the final wait detect one more file.
            int count = Directory.Exists(pdfs) ? Directory.GetFiles(pdfs, "*.pdf").Length : 0;
            Ui.Run(() =>
            {
                frmPrint f = Open(MakeTemplate(Ui.NewDir(), "a.kdd", "收件人姓名"));
                Click(f, "tnPrint_Click");
                // The PrintPage counter is attached after printing, so only preview pages are
                // counted.
                int pages = 0;
                ((Print)Ui.Get(f, "PrintDoc")).Document.PrintPage += delegate { pages++; };
                Ui.Modal(() => Click(f, "tnPrintPreview_Click"), d =>
                {
                    // The handler gives false until PrintPage has run at least once, and only then
                    // closes the preview.
                    if (pages == 0) return false;
                    d.Close();
                    return true;
                });
                Assert.Equal(1, pages);
                f.Dispose();
            });
            // The PDF is only checked after the window is gone, waiting because it may appear
            // later.
            Ui.Until(() => Directory.Exists(pdfs) && Directory.GetFiles(pdfs, "*.pdf").Length > count, 60);
        }

        [Fact]
        public void ClipboardTextIsAnalysedIntoTheRecipientItems()
        {
            Ui.Run(() =>
            {
                frmPrint f = Open(MakeTemplate(Ui.NewDir(), "a.kdd", "收件人姓名", "收件人地址", "收件人邮编", "收件人电话"));
                // tnCopy_Click fills the four recipient items from these keyword-prefixed
                // clipboard lines.
                Clipboard.SetText("收件人：李四\r\n地址：浙江省杭州市西湖区文三路1号\r\n邮编：310000\r\n电话：13912345678");
                Click(f, "tnCopy_Click");
                Assert.Equal("李四", Label(f, "收件人姓名").Text);
                Assert.Equal("浙江省杭州市西湖区文三路1号", Pager(f).Items["收件人地址"].ItemValue);
                Assert.Equal("310000", Label(f, "收件人邮编").Text);
                Assert.Equal("13912345678", Label(f, "收件人电话").Text);
                f.Dispose();
            });
        }

        [Fact]
        public void PaperSizeIsSetThroughTheDialogAndCancelKeepsIt()
        {
            Ui.Run(() =>
            {
                string file = MakeTemplate(Ui.NewDir(), "a.kdd", "甲");
                frmPrint f = Open(file);
                int width = Page(f).Width;
                // A width of 100 and a height of 150 make a portrait page, so the panel gets
                // narrower than before and taller than it is wide.
                Ui.Modal(() => Click(f, "omnuPager_Click"), d =>
                {
                    ((NumericUpDown)Ui.Get(d, "numWidth")).Value = 100;
                    ((NumericUpDown)Ui.Get(d, "numHeight")).Value = 150;
                    return Ui.Click(d, "btnOk");
                });
                Assert.Equal(100f, Pager(f).PagerWidth);
                Assert.Equal(150f, Pager(f).PagerHeight);
                Assert.True(Page(f).Width < width && Page(f).Height > Page(f).Width);
                // Cancel discards the width typed into the dialog.
                Ui.Modal(() => Click(f, "omnuPager_Click"), d =>
                {
                    ((NumericUpDown)Ui.Get(d, "numWidth")).Value = 50;
                    return Ui.Click(d, "btnCancel");
                });
                Assert.Equal(100f, Pager(f).PagerWidth);
                // The saved file gets the new page size, showing the size belongs to the template
                // and not only to the panel.
                Ui.Modal(() => Click(f, "tmnuSaveMB_Click"), Ui.Message(new List<string>()));
                Assert.Equal(100f, Print.LoadTemplate(file).PagerWidth);
                Assert.Equal(150f, Print.LoadTemplate(file).PagerHeight);
                f.Dispose();
            });
        }
    }
}
