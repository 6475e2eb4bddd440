namespace Calretec.UI.Jobs
{
    /// <summary>
    /// Diagnostic trace of the background jobs, written to the program log.
    /// </summary>
    public static class Job_Diagnostic
    {
        public static void Log(string message)
        {
            uCoreServices.Logger.Logger.Append(message);
        }
    }
}
