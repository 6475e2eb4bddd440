/*
 * Declares a DbBase subtype with no fields beyond those inherited.
 */
namespace uStorage.Legacy.uStorage1
{
    public class SafeSet : DbBase
    {
        public SafeSet()
        { }
    }
}
