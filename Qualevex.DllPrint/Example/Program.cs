/*
 * Prints a template from the command line. It loads the template named by the first argument,
 * fills items from name=value arguments, prints to the default printer and reports which printer
 * was used.
 */
using System;
using Qualevex.DllPrint;

namespace Qualevex.DllPrint.Example
{
    /// <summary>
    /// 用法：Qualevex.DllPrint.Example.exe 模板文件 信息项=内容 ...
    /// 加载模板，按信息项名称填入内容，打印到默认打印机。
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("用法：Qualevex.DllPrint.Example 模板文件 信息项=内容 ...");
                // Exit code 2 means no template was given. 0 means printing was started.
                return 2;
            }
            Print print = new Print(args[0]);
            for (int i = 1; i < args.Length; i++)
            {
                int eq = args[i].IndexOf('=');
                // Arguments without '=' or starting with '=' are skipped. "a=b=c" splits at the
                // first '=' into name "a" and value "b=c".
                if (eq > 0)
                {
                    print.AddInfo(args[i].Substring(0, eq), args[i].Substring(eq + 1));
                }
            }
            print.StartPrint();
            Console.WriteLine("已打印到 " + print.PrinterSettings.PrinterName);
            return 0;
        }
    }
}
