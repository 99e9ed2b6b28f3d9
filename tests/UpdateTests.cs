/*
 * Tests the online update and the file download code. Release scenarios write a version number and
 * a payload into a shared release folder under KDD_DATA, run frmUpdate until its status settles,
 * and check whether the payload was copied into the test's own folder. Another test spots a newly
 * started Update.exe by scanning /proc before and after the main window's update handler runs. The
 * FileDownload tests serve a chunked response from a local HttpListener and request a missing
 * file, checking the bytes and the order of events.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Qualevex.KDDPrint;
using Update;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The online update: frmUpdate against the stand-in's release, the main window's 在线升级, and
    /// FileDownload's error path.
    /// </summary>
    public class UpdateTests
    {
        /// <summary>
        /// This is read once, when the class is first used. KDD_DATA must be set, or Path.Combine
        /// gets null and every test in the class fails.
        /// </summary>
        static readonly string Release = Path.Combine(Environment.GetEnvironmentVariable("KDD_DATA"), "update");

        static string MakeRelease(string version, string name, byte[] data)
        {
            Directory.CreateDirectory(Path.Combine(Release, "files"));
            // version.txt is overwritten on each call, so the folder holds only the latest test's
            // version. Tests run one at a time because Ui disables parallel runs.
            File.WriteAllText(Path.Combine(Release, "version.txt"), version);
            string file = Path.Combine(Release, "files", name);
            File.WriteAllBytes(file, data);
            return file;
        }

        /// <summary>Shows frmUpdate and returns its final status.</summary>
        static string RunUpdate()
        {
            string text = null;
            Ui.Run(() =>
            {
                // The window is shown modelessly, and Until pumps messages on the UI thread, so
                // its update work can progress while the status is polled.
                frmUpdate u = new frmUpdate();
                u.Show();
                Label status = (Label)Ui.Get(u, "lblStatus");
                // Stops at the up-to-date text or at any status starting with 升级, which includes
                // the completion text checked below. The wait allows up to 60 seconds.
                Ui.Until(() => status.Text == "已是最新版本。" || status.Text.StartsWith("升级"), 60);
                text = status.Text;
                u.Dispose();
            });
            return text;
        }

        [Fact]
        public void ANewerReleaseArrivesByteForByteInTheProgramFolder()
        {
            // 100 * 1024 + 7 gives 102407 bytes, 7 past a multiple of 1024, so a final partial
            // block is included. The fixed seed makes the bytes repeatable.
            byte[] data = new byte[100 * 1024 + 7];
            new Random(1).NextBytes(data);
            string name = "release-" + Guid.NewGuid().ToString("N") + ".bin";
            // The high version makes the release count as newer, as the expected completion status
            // requires. The random name keeps the copied file from clashing with real files in the
            // test folder.
            string source = MakeRelease("99.0.0.0", name, data);
            string target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            try
            {
                Assert.Equal("升级完成！", RunUpdate());
                Assert.Equal(data, File.ReadAllBytes(target));
            }
            finally
            {
                File.Delete(source);
                // File.Delete does not throw for a missing file, so this cleanup also works when
                // the copy never happened.
                File.Delete(target);
            }
        }

        [Fact]
        public void AReleaseThatIsNotNewerDownloadsNothing()
        {
            string name = "old-" + Guid.NewGuid().ToString("N") + ".bin";
            // A very low version, so the release is not newer and its file must not appear in the
            // program folder.
            string source = MakeRelease("0.0.0.1", name, new byte[] { 1, 2, 3 });
            try
            {
                Assert.Equal("已是最新版本。", RunUpdate());
                Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name)));
            }
            finally
            {
                File.Delete(source);
            }
        }

        [Fact]
        public void TheMainWindowStartsUpdateExeFromItsFolder()
        {
            // Finds processes whose command line mentions Update.exe by reading each all-digit
            // /proc entry. The catch skips processes that exit or can't be read between listing
            // and reading.
            Func<int[]> updaters = () => Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d)).Where(d => d.All(char.IsDigit))
                .Where(d => { try { return File.ReadAllText("/proc/" + d + "/cmdline").Contains("Update.exe"); } catch { return false; } })
                .Select(int.Parse).ToArray();
            // Taking this snapshot first keeps updaters that were already running out of the
            // result.
            int[] before = updaters();
            Ui.Run(() =>
            {
                frmPrint f = MainWindowTests.Open("");
                // Pointing AppDir at the test folder makes the handler start Update.exe from
                // there.
                Ui.Set(f, "AppDir", AppDomain.CurrentDomain.BaseDirectory);
                MainWindowTests.Click(f, "hmnuUpdate_Click");
                f.Dispose();
            });
            // A child shows its own command line only once it has exec'd, a moment after Process.Start.
            int[] started = new int[0];
            // Polls for at most 50 × 100 ms, that is 5 seconds.
            for (int i = 0; i < 50 && started.Length == 0; i++)
            {
                System.Threading.Thread.Sleep(100);
                started = updaters().Except(before).ToArray();
            }
            Assert.NotEmpty(started);
            // Kills each updater found, so none outlives the test.
            foreach (int id in started) Process.GetProcessById(id).Kill();
        }

        [Fact]
        public void AFileServedWithoutALengthArrivesWhole()
        {
            byte[] data = new byte[20000];
            new Random(2).NextBytes(data);
            // Binding port 0 lets the system pick a free port. The listener is stopped right away
            // so that HttpListener can take the same port.
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            string url = "http://localhost:" + ((System.Net.IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            System.Net.HttpListener server = new System.Net.HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // Every request gets the whole file, chunked, so no length is known beforehand. No
            // thread waits on the listener, so the test domain unloads cleanly.
            AsyncCallback serve = null;
            serve = ar =>
            {
                try
                {
                    System.Net.HttpListenerContext ctx = server.EndGetContext(ar);
                    // The next request is awaited before this one is answered, so requests that
                    // arrive together are each served.
                    server.BeginGetContext(serve, null);
                    ctx.Response.SendChunked = true;
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                    ctx.Response.Close();
                }
                catch { } // the size request is aborted once its headers are read
            };
            server.BeginGetContext(serve, null);
            string target = Path.Combine(Ui.NewDir(), "chunked.bin");
            string saved = null;
            FileDownload fd = new FileDownload(url + "chunked.bin", 3, target);
            fd.CompleteDownload += (s, e) => saved = e.SaveFileName;
            fd.Start();
            // Waits up to the default 30 seconds for CompleteDownload to report where the file was
            // saved.
            Ui.Until(() => saved != null);
            server.Close();
            Assert.Equal(target, saved);
            Assert.Equal(data, File.ReadAllBytes(target));
        }

        [Fact]
        public void AMissingFileRaisesTheErrorThenCompletesWithoutAFile()
        {
            string events = "";
            FileDownload fd = new FileDownload("http://localhost:8080/update/missing.bin", 3, Path.Combine(Ui.NewDir(), "missing.bin"));
            fd.tag = "missing.bin";
            fd.DownloadError += (s, e) => events += "error:" + e.tag + ";";
            fd.CompleteDownload += (s, e) => events += "complete:" + e.SaveFileName + ";";
            fd.Start();
            // Asserting right after Start, with no wait, requires both events to have been raised
            // before Start returns: first the error, carrying the tag set above, then completion
            // with an empty file name.
            Assert.Equal("error:missing.bin;complete:;", events);
        }
    }
}
