using uCoreServices;

namespace uPhoto.Settings
{
    /// <summary>
    /// The choices of the "last months" tree node: one, three, six and twelve months. Each shows
    /// the node's name as the tree gives it.
    /// </summary>
    public class LastMonths_1 : LastMonths_Base
    {
        internal LastMonths_1()
        {
            NodeType = RecentNodeType.LastMonth;
        }

        public override string ToString()
        {
            return GetTreeName(NodeType);
        }
    }

    public class LastMonths_3 : LastMonths_Base
    {
        internal LastMonths_3()
        {
            NodeType = RecentNodeType.Last3Months;
        }

        public override string ToString()
        {
            return GetTreeName(NodeType);
        }
    }

    public class LastMonths_6 : LastMonths_Base
    {
        internal LastMonths_6()
        {
            NodeType = RecentNodeType.Last6Months;
        }

        public override string ToString()
        {
            return GetTreeName(NodeType);
        }
    }

    public class LastMonths_12 : LastMonths_Base
    {
        internal LastMonths_12()
        {
            NodeType = RecentNodeType.Last12Months;
        }

        public override string ToString()
        {
            return GetTreeName(NodeType);
        }
    }
}
