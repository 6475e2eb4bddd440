/*
 * Holds a file's creation and last-change timestamps as two public fields.
 */
using System;
using uCoreServices.Logger;

namespace uCoreServices.IO { 
    public class FileDates { 
        public DateTime Created;
        public DateTime Changed;
    }
}
