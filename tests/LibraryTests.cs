/*
 * Checks library rules directly, without the main window. It covers DataItem.FormatValue for
 * numeral, money, date, function and composite formats, and AnalyseItem splitting pasted address
 * text into four fields. It also covers a template's save and reload through Print, Print.AddInfo
 * and ChangeTemplate, and AppSettingsHelper run inside the program's own AppDomain. Format builds
 * a new DataItem for every call, so each assertion depends only on its own format and value.
 */
using System;
using System.IO;
using Qualevex.DllPrint;
using Qualevex.KDDPrint;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the jobs rest on: value formats, clipboard analysis, the template XML, the
    /// config helper and Print's item keys.
    /// </summary>
    public class LibraryTests
    {
        static string Format(string format, string value)
        {
            DataItem item = new DataItem();
            item.Format = format;
            item.ItemValue = value;
            return item.FormatValue;
        }

        [Fact]
        public void ChineseNumeralsAndMoney()
        {
            // 大写数字 spells digits one by one (1205 gives four characters with the zero kept), while
            // 大写数值 reads the number with place units.
            Assert.Equal("一二零五", Format("大写数字", "1205"));
            Assert.Equal("一万二千三百四十五", Format("大写数值", "12345"));
            // Ten is written as 十 alone, without a leading 一.
            Assert.Equal("十", Format("大写数值", "10"));
            // A run of zeros inside the integer part becomes a single 零, and the decimals are read
            // digit by digit after 点.
            Assert.Equal("一千零五点一四", Format("大写数值", "1005.14"));
            Assert.Equal("壹贰零", Format("中文大写数字", "120"));
            Assert.Equal("壹萬零伍", Format("中文大写数值", "10005"));
            // Money: 12.5 gives 拾贰 yuan, 伍 jiao and the closing 整, and 100.05 marks the skipped
            // jiao with 零 before 伍分.
            Assert.Equal("拾贰元伍角整", Format("中文大写金额", "12.5"));
            Assert.Equal("壹佰元零伍分整", Format("中文大写金额", "100.05"));
            Assert.Equal("一万", Format("大写数值", "10000"));
            Assert.Equal("贰萬元整", Format("中文大写金额", "20000"));
        }

        [Fact]
        public void DatesFunctionsAndCustomFormats()
        {
            Assert.Equal("2024年03月05日", Format("长日期(yyyy年mm月dd日)", "2024-03-05"));
            Assert.Equal("03", Format("月份(2位数字)", "2024-03-05"));
            // =Now() and =YEAR() are evaluated when formatting, so these compare against the
            // current year.
            Assert.Equal(DateTime.Now.Year.ToString(), Format("年份(4位数字)", "=Now()"));
            Assert.Equal(DateTime.Now.Year.ToString(), Format("", "=YEAR()"));
            // A format in braces is applied as a .NET composite format to the value as a number:
            // 0.5 with {0:0.00} gives 0.50.
            Assert.Equal("0.50", Format("{0:0.00}", "0.5"));
            Assert.Equal("3.14", Format("{0:F2}", "3.14159"));
            // The two characters backslash and n in a plain-text value become a real newline.
            Assert.Equal("第一行\n第二行", Format("普通文本", "第一行\\n第二行"));
            // A date format on text that is not a date throws FormatException instead of returning
            // the text.
            Assert.Throws<FormatException>(() => Format("短日期(yyyy-mm-dd)", "不是日期"));
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), DataItem.GetDefaultValue("当前年月日(yyyy-mm-dd)"));
        }

        [Fact]
        public void AnalyseKeywordedText()
        {
            // Fields prefixed by keywords and separated by | land in the order name, address,
            // postcode, phone.
            AnalyseItem a = new AnalyseItem("收货人：王五|收货地址：北京市朝阳区建国路88号|邮编：100020|手机：13700001111");
            Assert.Equal(new[] { "王五", "北京市朝阳区建国路88号", "100020", "13700001111" }, a.ItemData);
        }

        [Fact]
        public void AnalyseCommaSeparatedTextAndANameBeforeTheProvince()
        {
            // Comma-separated parts after one keyword are split into the same four fields.
            AnalyseItem a = new AnalyseItem("地址：赵六，广东省深圳市南山区科技园1栋，518000，0755-88889999");
            Assert.Equal(new[] { "赵六", "广东省深圳市南山区科技园1栋", "518000", "0755-88889999" }, a.ItemData);
            // With no separator at all, the name is split off where the province name begins.
            AnalyseItem b = new AnalyseItem("地址：张三北京市海淀区中关村大街1号");
            Assert.Equal("张三", b.ItemData[0]);
            Assert.Equal("北京市海淀区中关村大街1号", b.ItemData[1]);
        }

        [Fact]
        public void TemplateXmlRoundTripKeepsItemsAndPageSize()
        {
            Print p = new Print();
            p.Pager.PagerWidth = 230;
            p.Pager.PagerHeight = 127;
            p.Pager.title = "圆通";
            DataItem item = p.AddInfo("收件人姓名", "张三", 12.5f, 30f);
            item.Format = "普通文本";
            item.isLock = true;
            p.AddInfo("logo", 1, "logo.png");
            // SaveAsTemplate returns the path it wrote, which LoadTemplate keeps as XmlFile.
            string file = p.SaveAsTemplate(Path.Combine(Ui.NewDir(), "t.kdd"));
            Template t = Print.LoadTemplate(file);
            Assert.Equal(file, t.XmlFile);
            Assert.Equal(230f, t.PagerWidth);
            Assert.Equal("圆通", t.title);
            // Items come back in the order they were added.
            Assert.Equal(new[] { "收件人姓名", "logo" }, new System.Collections.Generic.List<string>(t.Items.Keys));
            Assert.Equal(12.5f, t.Items["收件人姓名"].X);
            Assert.True(t.Items["收件人姓名"].isLock);
            Assert.Equal(1, t.Items["logo"].iType);
            // Malformed XML and a missing file both give null instead of throwing.
            Assert.Null(Template.LoadTemplateByCode("<Template><Items><item>"));
            Assert.Null(Print.LoadTemplate(Path.Combine(Ui.NewDir(), "missing.kdd")));
        }

        [Fact]
        public void AddInfoUpdatesAnExistingKeyInPlace()
        {
            Print p = new Print();
            // Adding an existing key returns the same DataItem with only its value replaced; its
            // position 5, 6 stays.
            DataItem first = p.AddInfo("电话", "1", 5f, 6f);
            DataItem again = p.AddInfo("电话", "2");
            Assert.Same(first, again);
            Assert.Single(p.Pager.Items);
            Assert.Equal("2", first.ItemValue);
            Assert.Equal(5f, first.X);
            // An item added by key alone has no font or colour yet and still prints, visibly.
            System.Drawing.Printing.PreviewPrintController preview = new System.Drawing.Printing.PreviewPrintController();
            // PreviewPrintController renders the page to an image instead of a printer; the loop
            // counts opaque dark pixels in the top-left 200 by 100 region.
            p.Document.PrintController = preview;
            p.StartPrint();
            System.Drawing.Bitmap page = new System.Drawing.Bitmap(preview.GetPreviewPageInfo()[0].Image);
            int dark = 0;
            for (int x = 0; x < 200; x++)
                for (int y = 0; y < 100; y++)
                    if (page.GetPixel(x, y).A > 128 && page.GetPixel(x, y).GetBrightness() < 0.5) dark++;
            Assert.True(dark > 0);
        }

        [Fact]
        public void ChangeTemplateCarriesValuesOfMatchingKeys()
        {
            Print p = new Print();
            p.AddInfo("收件人姓名", "张三");
            Template next = new Template();
            next.XmlFile = "b.kdd";
            next.Items.Add("收件人姓名", new DataItem { ItemKey = "收件人姓名", ItemValue = "旧" });
            // ChangeTemplate makes the new template the Pager, and a key both templates share
            // keeps the current value instead of the new template's value.
            p.ChangeTemplate(next);
            Assert.Equal("张三", p.Pager.Items["收件人姓名"].ItemValue);
            Assert.Same(next, p.Pager);
        }

        [Fact]
        public void AppSettingsHelperSetsGetsAndRemovesKeys()
        {
            string dir = Ui.NewDir();
            string config = Path.Combine(dir, "Qualevex.KDDPrint.exe.config");
            // The starting config holds one unrelated key, so k is absent until the helper writes
            // it.
            File.WriteAllText(config, "<configuration><appSettings><add key=\"DefalutTemplate\" value=\"\" /></appSettings></configuration>");
            AppDomain domain = Ui.Program("Qualevex.KDDPrint.exe", config, null, UseSettings);
            // The expected string traces UseSettings: the values from the two gets after two sets,
            // true from the first remove, the ArgumentException text for the missing key, then
            // false from removing it again.
            Assert.Equal("甲|乙|True|key 'k' not found|False", domain.GetData("result"));
        }

        /// <summary>In the program's domain (AppSettingsHelper names the config after the entry assembly).</summary>
        static void UseSettings()
        {
            System.Windows.Forms.Form f = Ui.MainForm();
            // The main form is closed through Invoke on its own thread before the helper runs.
            f.Invoke(new System.Windows.Forms.MethodInvoker(f.Close));
            // The config beside the program is used wherever the program was started from.
            Environment.CurrentDirectory = Path.GetTempPath();
            AppSettingsHelper.SetValue("k", "甲", ConfigFileType.AppConfig);
            string r = AppSettingsHelper.GetValue("k", ConfigFileType.AppConfig);
            AppSettingsHelper.SetValue("k", "乙", ConfigFileType.AppConfig);
            r += "|" + AppSettingsHelper.GetValue("k", ConfigFileType.AppConfig);
            r += "|" + AppSettingsHelper.RemoveElement("k", ConfigFileType.AppConfig);
            // Reading a missing key throws ArgumentException, and its message goes into the
            // result.
            try { AppSettingsHelper.GetValue("k", ConfigFileType.AppConfig); }
            catch (ArgumentException ex) { r += "|" + ex.Message; }
            r += "|" + AppSettingsHelper.RemoveElement("k", ConfigFileType.AppConfig);
            // Stored as domain data so the test can read it back with GetData.
            AppDomain.CurrentDomain.SetData("result", r);
        }
    }
}
