/*
 * Drives the item dialogs the way the main window opens them: each test calls a frmPrint handler
 * that shows a dialog, and lambdas of type Func<Form, bool> fill that dialog's controls by name
 * and press a button. The assertions then check both the label on the page and the matching
 * DataItem in the template. The cases are a new text item with a format, an image item sized to
 * its picture, an edit that renames an item and keeps its lock, and the refusal messages for empty
 * content and a taken name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Qualevex.DllPrint;
using Qualevex.KDDPrint;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Adding and editing items through frmAddText and frmAddImage, as frmPrint opens them.
    /// </summary>
    public class ItemDialogTests
    {
        /// <summary>
        /// Builds a dialog handler that writes the name and value, and the format only when one is
        /// given, then returns what clicking btnOk gives; a null format leaves the format box as
        /// the dialog set it.
        /// </summary>
        internal static Func<Form, bool> Fill(string name, string value, string format)
        {
            return d =>
            {
                ((TextBox)Ui.Get(d, "txtName")).Text = name;
                ((ComboBox)Ui.Get(d, "cboValue")).Text = value;
                if (format != null) ((ComboBox)Ui.Get(d, "cboFormat")).Text = format;
                return Ui.Click(d, "btnOk");
            };
        }

        [Fact]
        public void AddsATextItemWithAFormat()
        {
            Ui.Run(() =>
            {
                frmPrint f = MainWindowTests.Open("");
                Ui.Modal(() => MainWindowTests.Click(f, "tnAddText_Click"), Fill("金额", "12.5", "中文大写金额"));
                // The label shows the formatted money text while ItemValue keeps the raw 12.5.
                Assert.Equal("拾贰元伍角整", MainWindowTests.Label(f, "金额").Text);
                Assert.Equal("12.5", MainWindowTests.Pager(f).Items["金额"].ItemValue);
                f.Dispose();
            });
        }

        [Fact]
        public void AddsAnImageItem()
        {
            Ui.Run(() =>
            {
                string png = Path.Combine(Ui.NewDir(), "logo.png");
                // A blank 30 by 20 PNG, so the label size can be compared with the picture size.
                using (Bitmap bmp = new Bitmap(30, 20)) bmp.Save(png, ImageFormat.Png);
                frmPrint f = MainWindowTests.Open("");
                Ui.Modal(() => MainWindowTests.Click(f, "tnAddImage_Click"), d =>
                {
                    ((TextBox)Ui.Get(d, "txtFile")).Text = png;
                    return Ui.Click(d, "btnOk");
                });
                // An image item gets a generated key, NewInfo1 for the first one on an empty page.
                myLabel lbl = MainWindowTests.Label(f, "NewInfo1");
                Assert.NotNull(lbl.Image);
                Assert.Equal(new Size(30, 20), lbl.Size);
                Assert.Equal(1, MainWindowTests.Pager(f).Items["NewInfo1"].iType);
                f.Dispose();
            });
        }

        [Fact]
        public void EditRenamesTheItemAndKeepsItsLock()
        {
            Ui.Run(() =>
            {
                frmPrint f = MainWindowTests.Open(MainWindowTests.MakeTemplate(Ui.NewDir(), "a.kdd", "甲"));
                myLabel lbl = MainWindowTests.Label(f, "甲");
                // The lock is set before the edit so the test can show the renamed label inherits
                // it.
                lbl.Locked = true;
                // Selecting first makes the following double-click edit this item.
                MainWindowTests.Select(f, "甲");
                Ui.Modal(() => Ui.Call(f, "newInfo_MouseDoubleClick", lbl, null), Fill("乙", "新内容", null));
                Assert.False(MainWindowTests.Pager(f).Items.ContainsKey("甲"));
                Assert.Equal("新内容", MainWindowTests.Pager(f).Items["乙"].ItemValue);
                Assert.True(MainWindowTests.Label(f, "乙").Locked);
                f.Dispose();
            });
        }

        [Fact]
        public void EmptyContentAndNamesInUseAreRefusedAndTheDialogStays()
        {
            Ui.Run(() =>
            {
                frmPrint f = MainWindowTests.Open(MainWindowTests.MakeTemplate(Ui.NewDir(), "a.kdd", "甲"));
                List<string> messages = new List<string>();
                Form dialog = null;
                // The handlers answer in turn: empty content is refused with a message and the
                // dialog stays open, so the same dialog is then filled with the taken name,
                // refused again, and finally cancelled.
                Ui.Modal(() => MainWindowTests.Click(f, "imnuAddText_Click"),
                    Fill("丙", "", null), Ui.Message(messages),
                    d => { dialog = d; return Fill("甲", "内容", null)(d); }, Ui.Message(messages),
                    d => Ui.Click(d, "btnCancel"));
                Assert.Equal(new[] { "信息项内容不能为空！", "此信息项名称已被使用！" }, messages);
                // Neither refused attempt nor the cancel added an item, and the original item is
                // untouched.
                Assert.Equal(new[] { "甲" }, new List<string>(MainWindowTests.Pager(f).Items.Keys));
                f.Dispose();
            });
        }
    }
}
