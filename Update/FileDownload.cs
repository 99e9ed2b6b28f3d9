/*
 * Downloads one HTTP resource by splitting it into byte ranges fetched in parallel, then joining
 * them into one file. Start asks the server for the length, fills the per-part arrays, and starts
 * one HttpFile worker per part plus a monitoring thread running hbfile. Workers write to temporary
 * part files and set their threadw flag when done. hbfile polls those flags, then either deletes
 * the parts or copies them in order into SaveFileName. Worker errors come back through
 * FileDownload_DownloadError, where isCancel leads to a delayed retry and otherwise isExit stops
 * every worker.
 */
using System;
using System.Threading;
using System.IO;
using System.Net;
using System.Windows.Forms;
namespace Update
{
	internal class FileDownload
    {
        /// <summary>
        /// One flag per part, set once its worker has finished or been given up; hbfile waits until
        /// all are true.
        /// </summary>
        public bool[] threadw;
        /// <summary>
        /// Temporary part file names, relative to the current directory; hbfile deletes them after
        /// use.
        /// </summary>
        public string[] filenamew;
        /// <summary>
        /// Next byte offset each part still has to fetch; HttpFile advances it as bytes arrive, so
        /// a retry resumes there.
        /// </summary>
        public long[] filestartw;
        /// <summary>
        /// Range length minus one: a part's last byte is filestartw plus filesizew. HttpFile lowers
        /// it as bytes arrive.
        /// </summary>
        public long[] filesizew;
        public string strurl;
        public bool hb;
        public int thread;
        public string SaveFileName;
        public DateTime StartTime;
        public DateTime CompleteTime;
        public string ErrMessage;
        public string tag;
        /// <summary>
        /// Taken from the response's Content-Length, which is -1 when the server gives none.
        /// </summary>
        public long FileLength;
        /// <summary>
        /// Sum of bytes written by all workers, updated under a lock on this object.
        /// </summary>
        public long DownloadLength;
        /// <summary>
        /// Set when a part fails without a retry; every worker checks it before each chunk and
        /// stops.
        /// </summary>
        public bool isExit;
        public bool Downloading;
        public delegate void CompleteDownloadHandler(object sender, CompleteDownloadEventArgs e);
        private CompleteDownloadHandler _CompleteDownload;
        public event CompleteDownloadHandler CompleteDownload
        {
            add
            {
                _CompleteDownload += value;
            }
            remove
            {
                _CompleteDownload -= value;
            }
        }
        public delegate void DownloadErrorHandler(object sender, DownloadErrorEventArgs e);
        private DownloadErrorHandler _DownloadError;
        public event DownloadErrorHandler DownloadError
        {
            add
            {
                _DownloadError += value;
            }
            remove
            {
                _DownloadError -= value;
            }
        }
        /// <summary>
        /// One thread and one worker per part, indexed like the arrays above; a retried part gets a
        /// new thread at its index.
        /// </summary>
        private Thread[] threadk;
        private HttpFile[] httpfile;
        internal FileDownload()
        {
        }
        internal FileDownload(string fileUrl, int thread, string savefile)
        {
            this.strurl = fileUrl;
            this.thread = thread;
            this.SaveFileName = savefile;
        }
		
        /// <summary>
        /// Returns the Content-Length, or 0 if the request throws for any reason.
        /// </summary>
        internal static long FileSize(string strurl)
        {
            long FileLength;
            try
            {
                HttpWebRequest myRequest = (HttpWebRequest)System.Net.WebRequest.Create(strurl);
                FileLength = myRequest.GetResponse().ContentLength;
                myRequest.Abort();
            }
            catch
            {
                FileLength = 0;
            }
            return FileLength;
        }
        internal void Start(string fileUrl, int thread, string savefile)
        {
            this.strurl = fileUrl;
            this.thread = thread;
            this.SaveFileName = savefile;
            this.Start();
        }
        internal void Start()
        {
            this.Downloading = true;
            this.StartTime = DateTime.Now;
            this.isExit = false;
            HttpWebRequest myRequest = null;
            // Repeats the length request until it succeeds or an error handler leaves isCancel
            // false.
            do
            {
                try
                {
                    myRequest = (HttpWebRequest)System.Net.WebRequest.Create(this.strurl);
                    this.FileLength = myRequest.GetResponse().ContentLength;
                    myRequest.Abort();
                }
                catch (Exception ex)
                {
                    this.ErrMessage = ex.Message;
                    // With no one to ask, the error is not retried and the download fails.
                    DownloadErrorEventArgs myEventErr = new DownloadErrorEventArgs();
                    myEventErr.tag = tag;
                    myEventErr.Message = ex.Message;
                    if (this._DownloadError != null)
                        this._DownloadError(this, myEventErr);
                    // A handler setting isCancel asks for another try after one second.
                    if (myEventErr.isCancel)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }
                    else
                    {
                        this.Downloading = false;
                        if (this._CompleteDownload != null)
                        {
                            CompleteDownloadEventArgs myEvent = new CompleteDownloadEventArgs();
                            // An empty SaveFileName tells CompleteDownload handlers that no file
                            // was produced.
                            myEvent.SaveFileName = "";
                            myEvent.tag = tag;
                            this._CompleteDownload(this, myEvent);
                        }
                        return;
                    }
                }
                break;
            } while (true);

            // A length of -1 (none given) cannot be split: one thread then reads to the end.
            if (FileLength < 0)
                thread = 1;
            this.threadw = new bool[thread];
            this.filenamew = new string[thread];
            this.filestartw = new long[thread];
            this.filesizew = new long[thread];

            // Example: 10 bytes over 3 parts gives pos 3 and lastpos 4, so starts 0, 3, 6 and
            // sizes 2, 2, 3, that is ranges 0–2, 3–5 and 6–9; the last part takes the remainder.
            long pos = FileLength / thread;
            long lastpos = pos + FileLength % thread;

            for (int i = 0; i < thread; i++)
            {
                this.threadw[i] = false;
                // A fresh unique name means each part file starts empty, so its worker fetches the
                // whole range.
                this.filenamew[i] = Guid.NewGuid().ToString() + ".dat";
                if (i < thread - 1)
                {
                    this.filestartw[i] = pos * i;
                    this.filesizew[i] = pos - 1;
                }
                else
                {
                    this.filestartw[i] = pos * i;
                    this.filesizew[i] = lastpos - 1;
                }
            }
            this.threadk = new Thread[thread];
            this.httpfile = new HttpFile[thread];
            for (int i = 0; i < thread; i++)
            {
                this.httpfile[i] = new HttpFile(this, i);
                this.httpfile[i].DownloadError += new HttpFile.DownloadErrorHandler(FileDownload_DownloadError);
                this.threadk[i] = new Thread(new ThreadStart(this.httpfile[i].receive));
                this.threadk[i].Start();
            }
            // hbfile runs on its own thread, so Start returns at once and the final
            // CompleteDownload is raised from that thread.
            Thread th = new Thread(new ThreadStart(this.hbfile));
            th.Start();
        }

        /// <summary>
        /// Runs on the failing worker's thread. The error is forwarded with this download's tag. If
        /// a handler sets isCancel, the part restarts after 1000 ms and resumes from its part file.
        /// Otherwise the part is marked finished and isExit tells the other workers to stop.
        /// </summary>
        private void FileDownload_DownloadError(object sender, DownloadErrorEventArgs e)
        {
            this.ErrMessage = e.Message;
            if (this._DownloadError != null)
            {
                e.tag = this.tag;
                this._DownloadError(this, e);
            }
            if (e.isCancel)
            {
                this.threadk[e.ThreadIndex] = new Thread(new ParameterizedThreadStart(this.httpfile[e.ThreadIndex].receive));
                this.threadk[e.ThreadIndex].Start(1000);
                return;
            }
            this.threadw[e.ThreadIndex] = true;
            this.isExit = true;
        }

        /// <summary>
        /// Polls every 100 ms until every part is flagged finished. On isExit it deletes all part
        /// files and reports an empty SaveFileName. Otherwise it appends the parts into
        /// SaveFileName, which FileMode.Create overwrites, and deletes each part once it is copied.
        /// </summary>
        internal void hbfile()
        {
            do
            {
                this.hb = true;
                for (int i = 0; i < this.thread; i++)
                {
                    if (!this.threadw[i])
                    {
                        this.hb = false;
                        System.Threading.Thread.Sleep(100);
                        break;
                    }
                }
            } while (!this.hb);
            if (this.isExit)
            {
                for (int i = 0; i < this.thread; i++)
                {
                    System.IO.File.Delete(this.filenamew[i]);
                }
                this.Downloading = false;
                if (this._CompleteDownload != null)
                {
                    CompleteDownloadEventArgs myEvent = new CompleteDownloadEventArgs();
                    myEvent.SaveFileName = "";
                    myEvent.tag = tag;
                    this._CompleteDownload(this, myEvent);
                }
                return;
            }
            else
            {
                using (System.IO.FileStream files = new System.IO.FileStream(this.SaveFileName, System.IO.FileMode.Create))
                {
                    byte[] nbytes = new byte[512];
                    // Part i holds the bytes starting at pos * i, so appending in index order
                    // rebuilds the file.
                    for (int i = 0; i < this.thread; i++)
                    {
                        using (System.IO.FileStream fileread = new System.IO.FileStream(this.filenamew[i], System.IO.FileMode.Open))
                        {
                            while (true)
                            {
                                int nread = fileread.Read(nbytes, 0, 512);
                                if (nread <= 0)
                                {
                                    break;
                                }
                                files.Write(nbytes, 0, nread);
                            }
                            fileread.Close();
                        }
                        System.IO.File.Delete(this.filenamew[i]);
                    }
                    files.Close();
                }
                this.CompleteTime = DateTime.Now;
                this.Downloading = false;
                if (this._CompleteDownload != null)
                {
                    CompleteDownloadEventArgs myEvent = new CompleteDownloadEventArgs();
                    myEvent.SaveFileName = this.SaveFileName;
                    myEvent.tag = tag;
                    this._CompleteDownload(this, myEvent);
                }
            }
        }
    }
    internal class CompleteDownloadEventArgs : EventArgs
    {
        public string SaveFileName;
        public string tag;
    }
    internal class DownloadErrorEventArgs : EventArgs
    {
        public string Message;
        public int ThreadIndex;
        public bool isCancel;
        public string tag;
    }
}
