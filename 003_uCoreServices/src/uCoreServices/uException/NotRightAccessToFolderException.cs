/*
 * Reports missing access rights to a folder, keeping the path as a field and formatting it into
 * the message as argument 0.
 */
namespace uCoreServices.uException
{
    public class NotRightAccessToFolderException : uException
    {
        public string Location;
        public NotRightAccessToFolderException(string path)
            : base(string.Format(MessageFormat, path))
        {
            Location = path;
        }
        private static string MessageFormat = f.bg(-767691326);
    }
}
