namespace Calretec.BusinessLogic
{
    /// <summary>
    /// The store subscription that lifts the free version's limits. The store isn't part of this
    /// build: the check answers unpaid, so the free version's limits stay in force.
    /// </summary>
    public static class Subscription
    {
        /// <summary>
        /// Most albums the free version may publish to an online service.
        /// </summary>
        public const string FREE_VERSION_ALBUMS_NUMBER_MAX = "1";

        /// <summary>
        /// True when a paid subscription frees the program from the free version's limits;
        /// unpaid here.
        /// </summary>
        public static bool IsSubscriptionFree => false;
    }
}
