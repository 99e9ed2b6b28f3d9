using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Qualevex.KDDPrint;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Qualevex.KDDPrint.exe started as a program (its own AppDomain, config and working folder):
    /// it opens the config's DefalutTemplate and writes the current template back on close.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartsWithTheDefaultTemplateAndRemembersTheCurrentOneOnClose()
        {
            string dir = Ui.NewDir();
            string a = MainWindowTests.MakeTemplate(dir, "a.kdd", "收件人姓名");
            string b = MainWindowTests.MakeTemplate(dir, "b.kdd", "寄件人姓名");
            string config = Path.Combine(dir, "Qualevex.KDDPrint.exe.config");
            File.WriteAllText(config, "<configuration><appSettings><add key=\"AppTitle\" value=\"快递打印助手\" />"
                + "<add key=\"DefalutTemplate\" value=\"" + a + "\" /></appSettings></configuration>");
            AppDomain domain = Ui.Program("Qualevex.KDDPrint.exe", config, b, ShowAndClose);
            Assert.Equal("收件人姓名", domain.GetData("labels"));
            Assert.Contains("value=\"" + b + "\"", File.ReadAllText(config));
        }

        /// <summary>Runs inside the program's domain: waits for the window, then opens the next template and closes.</summary>
        static void ShowAndClose()
        {
            frmPrint f = (frmPrint)Ui.MainForm();
            f.Invoke(new MethodInvoker(() =>
            {
                List<string> names = new List<string>();
                foreach (Control c in ((Panel)Ui.Get(f, "panel1")).Controls) names.Add(c.Name);
                AppDomain.CurrentDomain.SetData("labels", string.Join(",", names));
                f.UseThisTemplate((string)AppDomain.CurrentDomain.GetData("data"));
                f.Close();
            }));
        }
    }
}
