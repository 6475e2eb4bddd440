/*
 * Plain holder pairing a created timestamp with a changed timestamp.
 */
namespace uStorage.Data
{
    using System;

    public class FileDates
    {
        public DateTime Created;
        public DateTime Changed;
    }
}
