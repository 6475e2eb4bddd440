using System;
using System.IO;
using System.Text;

namespace uCoreServices.Logger
{
    /// <summary>
    /// The program's log: each line is written with its time to a file in the Logs folder beside
    /// the library settings. Instance is the main log, OpenGL the renderer's own.
    /// </summary>
    public class Logger
    {
        public static readonly Logger Instance = new Logger("log.txt");

        public static readonly Logger OpenGL = new Logger("opengl.log");

        private readonly object sync = new object();

        public bool Verbose;

        public string Filename { get; }

        private Logger(string fileName)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "uPhoto.Settings", uStorage.AppSettings.FOLDER_LOGS);
            Filename = Path.Combine(folder, fileName);
        }

        public static void Append(string text)
        {
            Instance.Log(text);
        }

        /// <summary>
        /// A failure to write is swallowed: logging never breaks the caller.
        /// </summary>
        public void Log(string text)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine;
            lock (sync)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Filename));
                    File.AppendAllText(Filename, line, Encoding.UTF8);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
