/*
 * Small holders: two classes each carrying one Screen reference, and ThumbFilters with a shared
 * Instance and static slots for a thumbnail filter and a thumbnail sort key.
 */
using System;
using System.Windows.Forms;
using uPhoto.Controls;

internal sealed partial class ScreenHolders
{
  private sealed class PrimaryScreenHolder
  {
    public Screen screen;
  }

  private sealed class SecondaryScreenHolder
  {
    public Screen screen;
  }

  [Serializable]
  private sealed class ThumbFilters
  {
    public static readonly ScreenHolders.ThumbFilters Instance = new ScreenHolders.ThumbFilters();
    public static Func<ThumbInfo, bool> thumbFilter;
    public static Func<ThumbInfo, int> thumbOrder;
  }
}
