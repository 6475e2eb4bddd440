namespace Calretec.UI.Jobs
{
    /// <summary>
    /// Diagnostic trace of the background jobs, written to the program log.
    /// </summary>
    public static class Job_Diagnostic
    {
        /// <summary>
        /// The troubleshooting window's "Write to diagnostic log" switch; while it is off, Log
        /// writes nothing.
        /// </summary>
        public static bool DiagnosticOn;

        public static void Log(string message)
        {
            if (DiagnosticOn)
            {
                uCoreServices.Logger.Logger.Append(message);
            }
        }
    }
}
