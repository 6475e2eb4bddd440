/*
 * Reports too little disk space at a path, keeping the required and actual amounts and the path as
 * public fields besides the formatted message.
 */
namespace uCoreServices.uException
{
    public class LowDiscSpaceException : uException
    {
        public ulong Required;
        public ulong Actual;
        public string Location;
        public LowDiscSpaceException(ulong required, ulong actual, string path)
            : base(string.Format(MessageFormat, path, required, actual))
        {
            Required = required;
            Actual = actual;
            Location = path;
        }
        /// <summary>
        /// Receives the path, required and actual values as format arguments 0, 1 and 2.
        /// </summary>
        private static string MessageFormat = f.bg(-767691350);
    }
}
