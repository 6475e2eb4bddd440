/*
 * Stored path entry holding a path and its original form, both replaced in place through Rewrite.
 */
using ProtoBuf;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    public sealed class FirstPath : DbBase
    {
        /// <summary>
        /// The initializer is skipped on load under SkipConstructor, so a record without member 1
        /// leaves this null.
        /// </summary>
        [ProtoMember(1)]
        private string _path = string.Empty;
        [ProtoMember(2)]
        public string Original;
        public string Path { get { return _path; } }
        private FirstPath() : base() { }
        internal FirstPath(string path, string original)
        {
            _path = path;
            Original = original;
        }
        public override string ToString() => Path;
        internal void Rewrite(string path, string original)
        {
            _path = path;
            Original = original;
        }
    }
}
