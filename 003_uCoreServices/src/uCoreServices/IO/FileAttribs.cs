using System;

namespace uCoreServices.IO
{
    /// <summary>
    /// The write and creation times of a file.
    /// </summary>
    public class FileAttribs
    {
        public DateTime Changed;
        public DateTime Created;
    }
}
