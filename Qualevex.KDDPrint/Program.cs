/*
 * Starts the template printing window, opening the template path stored under the DefalutTemplate
 * application setting.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace Qualevex.KDDPrint
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。上次关闭时保存的模板在启动时打开。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // If the setting is absent, AppSettings returns null and frmPrint receives null.
            Application.Run(new frmPrint(ConfigurationManager.AppSettings["DefalutTemplate"]));
        }
    }
}
