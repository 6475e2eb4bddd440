/*
 * Orders drives by TotalFreeSpace, ascending, so sorting with it puts the drive with least free
 * space first.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class DriveFreeSpaceComparer : Comparer<DriveInfo>
{
    public override int Compare(DriveInfo? x, DriveInfo? y)
    {
        if (x!.TotalFreeSpace < y!.TotalFreeSpace)
        {
            return -1;
        }
        if (x.TotalFreeSpace > y.TotalFreeSpace)
        {
            return 1;
        }
        return 0;
    }
}
