/*
 * Checks an update feed over HTTP. When the feed's advertised version is newer than the running
 * assembly, it downloads a zip package, unpacks it under local application data and starts a
 * command script on the result. LoadXml must run first, because it fills xmldoc, which
 * CompareVersions, DownloadNewVersion and DownloadFile all read. Update runs the whole flow with
 * message boxes, while DownloadFile starts the same download with handlers supplied by the caller.
 * The file paths and the open FileStream are kept in fields so that the completion path and
 * ExtractAndUpdate can find them after the background download ends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using uPhoto;

using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;

namespace uCoreServices.Server
{
    public class CalretecUpdate
    {


        #region Fields
        /// <summary>
        /// Zip path the package is written to and later read back by ExtractAndUpdate.
        /// </summary>
        private string newdownloadTempFile;
        /// <summary>
        /// Extraction folder, which ExtractAndUpdate wipes and recreates.
        /// </summary>
        private string localexepath;
        /// <summary>
        /// Parsed feed, null until LoadXml succeeds.
        /// </summary>
        private XmlDocument xmldoc;
        /// <summary>
        /// Write stream for the zip, opened with FileShare.None, so it has to be closed before
        /// ExtractAndUpdate can open the same file.
        /// </summary>
        private System.IO.FileStream fileStream;
        /// <summary>
        /// Last percentage copied from the downloader; downloader_Completed extracts only when it
        /// equals 100.
        /// </summary>
        private int progress;
        private FileDownloader downloader = new FileDownloader();
        #endregion

        #region Constructor
        public CalretecUpdate()
        {

        }
        #endregion

        /// <summary>
        /// Exposes the single downloader instance so callers can read its Progress during a
        /// download started by DownloadFile.
        /// </summary>
        public FileDownloader Dowloader
        {
            get
            {
                return downloader;
            }
        }

        #region Methods
        /// <summary>
        /// Fetches the feed, keeps the text from the first "&lt;windows " marker onward, parses it
        /// into xmldoc and returns that trimmed text. Network and parse errors propagate to the
        /// caller, which Update turns into the server-unreachable warning.
        /// </summary>
        public String LoadXml()
        {
            HttpWebRequest request = (HttpWebRequest)HttpRequestFactory.CreateRequest(uPhoto.BasicConstant.UpdateUrl);
            WebResponse ii = request.GetResponse();
            Stream rstream = ii.GetResponseStream();

            StringBuilder sb = new StringBuilder();
            int count = 0;
            while (true)
            {
                int i = rstream.ReadByte();
                if (i == -1)
                {
                    break;
                }
                // Each byte is cast straight to one char, with no text decoding.
                sb.Append((char)i);
                count++;
            }

            String xml = sb.ToString();

            // Dropping the text before the marker makes the windows element the document element,
            // whose attributes the other methods read. If the marker is missing, index is -1 and
            // Substring throws.
            int index = xml.IndexOf("<windows ");
            xml = xml.Substring(index, xml.Length - index);


            XmlDocument doc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities named in the
            // feed.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            this.xmldoc = doc;

            return xml;
        }

        public Boolean CompareVersions()
        {
            try
            {
                var parts_online = string.Empty;
                if (this.xmldoc.DocumentElement.Attributes["version"] != null)
                {
                    if (this.xmldoc.DocumentElement.Attributes["version"].Value != null)
                    {
                        parts_online = this.xmldoc.DocumentElement.Attributes["version"].Value.ToString();
                    }
                }
                // A missing attribute leaves an empty string, which splits into one empty part.
                // Version.ToString() yields four parts, so the count check fails and the result is
                // false.
                string[] majorminorpatch_online = parts_online.Split('.');
                string[] version_parts = Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.');
                var result = false;
                // A feed version with a different number of parts from the assembly's never counts
                // as newer.
                if (majorminorpatch_online.Length == version_parts.Length)
                {
                    for (var i = 0; i <= version_parts.Length - 1; i++)
                    {
                        if (Convert.ToInt32(majorminorpatch_online[i]) > Convert.ToInt32(version_parts[i]))
                        {
                            result = true;
                            break;
                        }
                        if (Convert.ToInt32(majorminorpatch_online[i]) < Convert.ToInt32(version_parts[i]))
                        {
                            break;
                        }
                    }
                }
                return result;

            }
            catch
            {
                // Non-numeric parts make Convert.ToInt32 throw, and a null xmldoc throws too; both
                // end up here as "not newer".
                return false;
            }
        }

        /// <summary>
        /// Lets a caller of DownloadFile release the zip file before calling ExtractAndUpdate.
        /// </summary>
        public void CloseFileStream()
        {
            this.fileStream.Close();
        }

        /// <summary>
        /// Interactive check. A failed LoadXml shows the server-unreachable warning, a newer
        /// version asks the user before downloading, and otherwise an up-to-date message is shown.
        /// The download runs in the background, so Update returns before it finishes.
        /// </summary>
        public void Update()
        {
            try
            {
                this.LoadXml();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(TR.CalretecUpdate.Calretec_server_is_not_accessible_at_the_moment, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (this.CompareVersions())
            {
                var answer = MessageBox.Show(TR.CalretecUpdate.New_version_of_Calretec_is_released, BasicConstant.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answer == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                this.DownloadNewVersion(this.xmldoc);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(TR.CalretecUpdate.The_latest_version_of_Calretec_is_installed_already, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void DownloadNewVersion(XmlDocument xmldoc)
        {
            string version = xmldoc.DocumentElement.Attributes["version"].Value.ToString();
            this.localexepath = string.Format(@"{0}\{1}\package-{2}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BasicConstant.ProductName, version);
            this.newdownloadTempFile = string.Format(@"{0}\{1}\{1}setup-{2}.zip", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BasicConstant.ProductName, version);
            var ser_path = xmldoc.DocumentElement.Attributes["cmdpath"].Value;


            // FileMode.Create truncates an existing zip of the same version.
            this.fileStream = new System.IO.FileStream(this.newdownloadTempFile, FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
            this.downloader.Download(ser_path, this.fileStream, downloader_ProgressChanged, downloader_Completed);
        }

        /// <summary>
        /// Called on each progress report; records the latest percentage for downloader_Completed.
        /// </summary>
        void downloader_ProgressChanged(object sender, EventArgs e)
        {
            this.progress = this.downloader.Progress;
        }

        /// <summary>
        /// Extraction goes ahead only when the last reported percentage was exactly 100.
        /// </summary>
        void downloader_Completed(object sender, EventArgs e)
        {
            if (this.progress != 100)
            {
                System.Windows.Forms.MessageBox.Show(TR.CalretecUpdate.Update_package_was_not_downloaded_with_success, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            this.fileStream.Close();
            this.ExtractAndUpdate();
        }

        /// <summary>
        /// Replaces the package folder with the zip's contents, then starts runDBFile.cmd from the
        /// application folder with the folder path. Both paths are set by DownloadNewVersion or
        /// DownloadFile, so one of them must have run, and the zip stream must already be closed.
        /// </summary>
        public void ExtractAndUpdate()
        {
            if (Directory.Exists(this.localexepath))
            {
                Directory.Delete(this.localexepath, true);
            }
            Directory.CreateDirectory(this.localexepath);
            string extractRoot = Path.GetFullPath(this.localexepath);
            // The trailing separator makes the prefix test exact, so a sibling such as package-10
            // is not taken as lying inside package-1.
            if (!extractRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                extractRoot += Path.DirectorySeparatorChar;
            }
            using (ZipFile zip = new ZipFile(this.newdownloadTempFile))
            {
                foreach (ZipEntry entry in zip)
                {
                    string targetPath = Path.GetFullPath(Path.Combine(this.localexepath, entry.Name));
                    // Entries whose resolved path falls outside the extraction folder, through
                    // ".." segments or rooted names, are skipped.
                    if (!targetPath.StartsWith(extractRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(targetPath);
                        continue;
                    }
                    // Parent folders are created here because a file entry can come before its
                    // directory entry, or have no directory entry at all.
                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                    using (FileStream stream = File.Create(targetPath))
                    {
                        // A zero-size entry still leaves the empty file made by File.Create.
                        if (entry.Size > 0)
                        {
                            using (Stream s = zip.GetInputStream(entry))
                            {
                                s.CopyTo(stream);
                                stream.Flush();
                            }
                        }
                    }
                }

                Logger.Logger.Append(@"uStudio # Update DB files:" + this.localexepath);
                // The script is started without waiting, so ExtractAndUpdate returns while it may
                // still be running.
                System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath, "runDBFile.cmd"), string.Format(@"/c ""{0}"" ", this.localexepath));
            }
        }

        /// <summary>
        /// Sets up the same paths and download as DownloadNewVersion, but reports progress and
        /// completion to the caller's handlers. Because the internal handlers are not attached,
        /// closing the stream through CloseFileStream and calling ExtractAndUpdate are left to the
        /// caller. Requires LoadXml to have run.
        /// </summary>
        public void DownloadFile(EventHandler progressHandler, EventHandler completeHandler)
        {
            string version = this.xmldoc.DocumentElement.Attributes["version"].Value.ToString();
            this.localexepath = string.Format(@"{0}\{1}\package-{2}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BasicConstant.ProductName, version);
            this.newdownloadTempFile = string.Format(@"{0}\{1}\{1}setup-{2}.zip", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BasicConstant.ProductName, version);
            var ser_path = this.xmldoc.DocumentElement.Attributes["cmdpath"].Value;
            this.fileStream = new System.IO.FileStream(this.newdownloadTempFile, FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
            this.downloader.Download(ser_path, this.fileStream, progressHandler, completeHandler);
            Logger.Logger.Append(@"uStudio # Downloading DB files: " + version);
        }
        #endregion
    }
}
