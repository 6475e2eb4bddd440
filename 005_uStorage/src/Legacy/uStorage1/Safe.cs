/*
 * Holds a safe's name, visibility flag, pass bytes and SafeStatus value.
 */
using static uStorage.Data.Safe;
namespace uStorage.Legacy.uStorage1
{
    public class Safe : DbBase
    {
        public string name;
        public bool visible;
        public byte[] pass;
        public SafeStatus Status;
    }
}
