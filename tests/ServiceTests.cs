/*
 * Drives the template upload and download dialogs through the main window's menu handlers.
 * Ui.Modal answers each modal dialog from a timer while the menu click blocks. Upload fills in the
 * title, posts the upload click, then polls the same dialog until a settled status appears, and
 * closes it with Cancel. The round-trip test uploads a uniquely titled template, then finds and
 * downloads it in a fresh window. The other tests check the validation message boxes and, after
 * swapping the service address field by reflection, the failure status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Qualevex.KDDPrint;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sharing and downloading templates through frmUpload and frmDownload, against the running
    /// stand-in service.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>Uploads the window's template under a title and returns the final status.</summary>
        static string Upload(frmPrint f, string title)
        {
            // clicked switches the single handler from filling in the form to polling it. The
            // handler returns false on its first call, so Modal hands it the same dialog again on
            // the next tick.
            bool clicked = false;
            string status = null;
            Ui.Modal(() => MainWindowTests.Click(f, "tmnuUpMB_Click"), d =>
            {
                if (!clicked)
                {
                    ((TextBox)Ui.Get(d, "txtTitle")).Text = title;
                    clicked = Ui.Click(d, "btnUpload");
                    return false;
                }
                string text = ((Label)Ui.Get(d, "lblStatus")).Text;
                // Polling goes on while the status is empty, ends with six dots, or Cancel is
                // disabled. Only a status with Cancel usable again is taken as final.
                if (text.Length == 0 || text.EndsWith("......") || !((Button)Ui.Get(d, "btnCancel")).Enabled) return false;
                status = text;
                return Ui.Click(d, "btnCancel");
            });
            return status;
        }

        [Fact]
        public void UploadedTemplateIsListedAndDownloadsIntoAFreshWindow()
        {
            // A Guid makes the title unique, so the list entry found below can only be this run's
            // upload, whatever earlier runs left on the service.
            string title = "模板" + Guid.NewGuid().ToString("N");
            Ui.Run(() =>
            {
                frmPrint f = MainWindowTests.Open(MainWindowTests.MakeTemplate(Ui.NewDir(), "a.kdd", "收件人姓名", "收件人地址"));
                Assert.Contains("上传完成", Upload(f, title));
                f.Dispose();

                frmPrint g = MainWindowTests.Open("");
                // The download list is expected to show each template as its title followed by the
                // uploading machine's name in parentheses, so the test builds the same text to
                // find it.
                string entry = title + " (" + Environment.MachineName + ")";
                int index = -1;
                Ui.Modal(() => MainWindowTests.Click(g, "tmnuDownMB_Click"), d =>
                {
                    ListBox list = (ListBox)Ui.Get(d, "lstTemplate");
                    // Returning false while the list is empty waits for it to load. If the entry
                    // is absent, IndexOf gives -1, which clears the selection and fails the
                    // assertion below.
                    if (list.Items.Count == 0) return false;
                    index = list.SelectedIndex = list.Items.IndexOf(entry);
                    return Ui.Click(d, "btnDownload");
                });
                Assert.True(index >= 0);
                Assert.NotNull(MainWindowTests.Label(g, "收件人地址"));
                // An empty XmlFile shows that the downloaded template is not tied to a file, and
                // the Save menu then opens a file dialog, answered below.
                Assert.Equal("", MainWindowTests.Pager(g).XmlFile);
                Ui.Modal(() => MainWindowTests.Click(g, "tmnuSaveMB_Click"), d =>
                {
                    // The save dialog is cancelled through its underlying dialog's cancel button,
                    // and the click is posted so the timer handler does not block. No file is
                    // written.
                    d.BeginInvoke(new MethodInvoker(((Button)Ui.Get(Ui.Get(d, "owner"), "cancelButton")).PerformClick));
                    return true;
                });
                g.Dispose();
            });
        }

        [Fact]
        public void UploadNeedsANameAndATitle()
        {
            Ui.Run(() =>
            {
                frmPrint f = MainWindowTests.Open(MainWindowTests.MakeTemplate(Ui.NewDir(), "a.kdd", "甲"));
                List<string> messages = new List<string>();
                // A single space as the name is refused like an empty one. After each refusal the
                // message box is answered, and the upload dialog becomes a target again for the
                // next handler.
                Ui.Modal(() => MainWindowTests.Click(f, "tmnuUpMB_Click"),
                    d => { ((TextBox)Ui.Get(d, "txtUser")).Text = " "; return Ui.Click(d, "btnUpload"); }, Ui.Message(messages),
                    d => { ((TextBox)Ui.Get(d, "txtUser")).Text = "张三"; ((TextBox)Ui.Get(d, "txtTitle")).Text = ""; return Ui.Click(d, "btnUpload"); }, Ui.Message(messages),
                    d => Ui.Click(d, "btnCancel"));
                Assert.Equal(new[] { "请输入您的姓名！", "请输入当前模板名称！" }, messages);
                f.Dispose();
            });
        }

        [Fact]
        public void DownloadWithoutASelectionIsRefused()
        {
            Ui.Run(() =>
            {
                frmPrint f = MainWindowTests.Open("");
                List<string> messages = new List<string>();
                // The && makes this handler wait while Download is disabled, and it clicks only
                // once the button is enabled with nothing selected.
                Ui.Modal(() => MainWindowTests.Click(f, "tmnuDownMB_Click"),
                    d => ((Button)Ui.Get(d, "btnDownload")).Enabled && Ui.Click(d, "btnDownload"), Ui.Message(messages),
                    d => Ui.Click(d, "btnCancel"));
                Assert.Equal(new[] { "请选择要下载的模板！" }, messages);
                f.Dispose();
            });
        }

        [Fact]
        public void UploadToAWrongAddressShowsTheFailure()
        {
            // ServiceUrl is a non-public static field, so changing it affects every later upload
            // in this process until the finally block puts the old value back.
            FieldInfo address = typeof(frmPrint).Assembly.GetType("Update.UpdateService.kdd").GetField("ServiceUrl", BindingFlags.NonPublic | BindingFlags.Static);
            object url = address.GetValue(null);
            address.SetValue(null, "http://localhost:1/kdd.asmx");
            try
            {
                Ui.Run(() =>
                {
                    frmPrint f = MainWindowTests.Open(MainWindowTests.MakeTemplate(Ui.NewDir(), "a.kdd", "甲"));
                    Assert.StartsWith("上传失败！", Upload(f, "错"));
                    f.Dispose();
                });
            }
            finally
            {
                address.SetValue(null, url);
            }
        }
    }
}
