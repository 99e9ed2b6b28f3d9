/*
 * Fetches one byte range of a FileDownload into that part's temporary file, on its own thread. It
 * reads its slot from the shared arrays and appends to whatever the part file already holds. It
 * advances the slot's start and size after each chunk, so a later call continues where this one
 * stopped.
 */
using System;
using System.Net;
using System.IO;
using System.Threading;

namespace Update
{
    internal class HttpFile
    {
        /// <summary>
        /// Owning download; its arrays at index threadh hold this part's file name and remaining
        /// range.
        /// </summary>
        public FileDownload fdown;
        public int threadh;
        public string filename;
        public string strUrl;
        public byte[] nbytes;
        public int nreadsize;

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
        internal HttpFile(FileDownload fd, int thread)
        {
            fdown = fd;
            threadh = thread;
        }

        /// <summary>
        /// Retry entry point: waits the given milliseconds, then runs receive.
        /// </summary>
        internal void receive(Object wait)
        {
            Thread.Sleep((int)wait);
            receive();
        }

        internal void receive()
        {
            filename = fdown.filenamew[threadh];
            strUrl = fdown.strurl;
            Stream istream = null;
            nbytes = new byte[512];
            nreadsize = 0;
            HttpWebRequest myRequest;

            // OpenOrCreate keeps bytes from an earlier attempt. Seeking past them makes new data
            // append, in step with filestartw, which moved by the same amount.
            FileStream files = new FileStream(filename, System.IO.FileMode.OpenOrCreate);
            long filestart = files.Length;
            files.Seek(filestart, System.IO.SeekOrigin.Current);
            try
            {
                myRequest = (HttpWebRequest)System.Net.WebRequest.Create(strUrl);
                if (fdown.FileLength < 0)
                    myRequest.AddRange(fdown.filestartw[threadh]);
                else
                    myRequest.AddRange(fdown.filestartw[threadh], fdown.filestartw[threadh] + fdown.filesizew[threadh]);
                istream = myRequest.GetResponse().GetResponseStream();
                nreadsize = istream.Read(nbytes, 0, 512);
                while (nreadsize > 0)
                {
                    // Another part failed, so this chunk is dropped, yet the part is still flagged
                    // finished below.
                    if (fdown.isExit)
                    {
                        break;
                    }
                    files.Write(nbytes, 0, nreadsize);
                    // All workers add to DownloadLength, hence the lock; the slots at this index
                    // are written only by this part's worker.
                    lock (fdown)
                    {
                        fdown.DownloadLength = fdown.DownloadLength + nreadsize;
                    }
                    fdown.filestartw[threadh] = fdown.filestartw[threadh] + nreadsize;
                    fdown.filesizew[threadh] = fdown.filesizew[threadh] - nreadsize;
                    nreadsize = istream.Read(nbytes, 0, 512);
                }
                files.Close();
                istream.Close();
            }
            catch (Exception ex)
            {
                files.Close();
                if (istream != null)
                    istream.Close();
                // The part is not flagged here; FileDownload's handler either restarts it or flags
                // it finished.
                if (this._DownloadError != null)
                {
                    DownloadErrorEventArgs myEvent = new DownloadErrorEventArgs();
                    myEvent.Message = ex.Message;
                    myEvent.ThreadIndex = threadh;
                    this._DownloadError(this, myEvent);
                }
                return;
            }
            fdown.threadw[threadh] = true;
        }
    }
}
