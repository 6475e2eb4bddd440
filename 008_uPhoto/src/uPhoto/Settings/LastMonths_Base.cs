/*
 * Builds display names for recent-period tree nodes. LastMonth uses fixed text. The other three
 * values format the shared "last N months" text, where N is the enum's integer value. Any other
 * value gives an empty string.
 */
using System;
using uCoreServices;

namespace uPhoto.Settings
{
    public class LastMonths_Base
    {
        #region Public

        public RecentNodeType NodeType;

        public static string GetTreeName(RecentNodeType node)
        {
            String result = String.Empty;
            switch (node)
            {
                case RecentNodeType.LastMonth:
                    result = String.Format(TR.Settings.Last_Month);
                    break;
                case RecentNodeType.Last3Months:
                    result = String.Format(TR.Settings.Last_0_Months, (int)node);
                    break;
                case RecentNodeType.Last6Months:
                    result = String.Format(TR.Settings.Last_0_Months, (int)node);
                    break;
                case RecentNodeType.Last12Months:
                    result = String.Format(TR.Settings.Last_0_Months, (int)node);
                    break;
            }
            return result;
        }
        #endregion
    }
}
