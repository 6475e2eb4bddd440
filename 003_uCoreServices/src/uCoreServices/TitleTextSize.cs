/*
 * Title text sizes in ascending order, from Small at zero to XXXL.
 */
namespace uCoreServices
{
    public enum TitleTextSize
    {
        Small = 0,
        Medium,
        Large,
        XL,
        XXL,
        XXXL
    }
}
