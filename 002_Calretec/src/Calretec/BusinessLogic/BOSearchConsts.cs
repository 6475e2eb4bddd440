namespace Calretec.BusinessLogic
{
    /// <summary>
    /// Caption parts of BODescription's group names (dates and places), e.g. "June 27 — June 28",
    /// "Odessa, Odesa Oblast", "A, B and C".
    /// </summary>
    public static class BOSearchConsts
    {
        /// <summary>
        /// Between the first and last day of a group.
        /// </summary>
        public const string DASH_SEARCH_PATTERN = " — ";

        /// <summary>
        /// The culture whose captions put the month first.
        /// </summary>
        public const string COUNTRY_CODE = "en-US";

        public const string ENG_DATE_MONTH_DAY = "MMMM d";
        public const string ENG_DATE_MONTH_DAY_YEAR = "MMMM d, yyyy";
        public const string ENG_DATE_DAY_MONTH = "d MMMM";
        public const string INTERN_DATE_DAY_MONTH_YEAR = "d MMMM yyyy";

        /// <summary>
        /// Between place names, and before the last one of a list.
        /// </summary>
        public const string COUNTRY_FORM_DELIMITER = ", ";
        public const string MIDDLE_FORM_DELIMITER = " and ";

        /// <summary>
        /// The sign a location's place text must carry to take part in a caption. Empty: every
        /// text carries it, so every location with place names takes part.
        /// </summary>
        public const string PA_FORK_SQUARE_MAP_SIGN = "";
    }
}
