/*
 * Downloads one URL into a stream supplied by the caller, either on a BackgroundWorker (Download)
 * or on the calling thread (DownloadSync), and passes progress percentages and completion on to
 * the caller's handlers. Each call stores its URL, stream and handlers in fields that the worker
 * methods read, so one instance runs one download at a time. The target stream is written to but
 * never closed here; closing it is left to the caller.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace uCoreServices.Server
{
    public class FileDownloader
    {

        #region Fields
        /// <summary>
        /// Latest percentage, set just before the progress handler is called so that the handler
        /// can read it.
        /// </summary>
        public int Progress;
        private BackgroundWorker backgroundWorker1;
        private String downloadURL;
        private Stream targetstream;
        private EventHandler progressdelegate;
        private EventHandler completedelegate;
        #endregion

        #region Constructor
        public FileDownloader()
        {
            backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Passes on the worker's event args. On the asynchronous path, their Error property holds
        /// any exception thrown by DoWork.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.completedelegate != null)
            {
                this.completedelegate(this, e);
            }
        }
        private void backgroundWorker1_ProgressChanged(Object sender, ProgressChangedEventArgs e)
        {
            Progress = e.ProgressPercentage;
            if (this.progressdelegate != null)
            {
                this.progressdelegate(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if an earlier download on this instance
        /// is still running.
        /// </summary>
        public void Download(String url, Stream targetstream, EventHandler progressdelegate, EventHandler completedelegate)
        {
            this.downloadURL = url;
            this.targetstream = targetstream;
            this.progressdelegate = progressdelegate;
            this.completedelegate = completedelegate;
            this.backgroundWorker1.RunWorkerAsync();
        }
        /// <summary>
        /// Runs the work directly on the calling thread. An exception in DoWork propagates to the
        /// caller, and the completion handler is then not called.
        /// </summary>
        public void DownloadSync(String url, Stream targetstream, EventHandler progressdelegate, EventHandler completedelegate)
        {
            this.downloadURL = url;
            this.targetstream = targetstream;
            this.progressdelegate = progressdelegate;
            this.completedelegate = completedelegate;
            backgroundWorker1_DoWork(this, null);
            backgroundWorker1_RunWorkerCompleted(this, new RunWorkerCompletedEventArgs(null, null, false));
        }
        /// <summary>
        /// Makes a first request only to read Content-Length, then opens a second one through
        /// WebClient to read the body. The buffer is sized to that length, so the percentage is
        /// bytes written over Content-Length: with 2000 bytes, reads of 500 report 25, 50, 75 and
        /// 100.
        /// </summary>
        private void backgroundWorker1_DoWork(Object sender, DoWorkEventArgs e)
        {
            double position = 0;
            string URL = this.downloadURL;
            HttpWebRequest myWebRequest = (HttpWebRequest)HttpRequestFactory.CreateRequest(new Uri(URL));
            HttpWebResponse myWebResponse = (HttpWebResponse)myWebRequest.GetResponse();
            long length = myWebResponse.ContentLength;

            position = 0;
            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                using (Stream ins = client.OpenRead(new Uri(URL)))
                {
                    Stream outs = this.targetstream;
                    int count = 0;
                    byte[] buffer = new byte[length];
                    while ((count = ins.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        outs.Write(buffer, 0, count);
                        position = position + count;
                        double d = (double)position;
                        double ii = (double)buffer.Length;
                        int percentageProgress = (int)((d / ii) * 100.0);
                        this.backgroundWorker1.ReportProgress(percentageProgress);
                    }
                    ins.Close();
                }
            }
            myWebResponse.Close();
        }
        #endregion
    }
}
