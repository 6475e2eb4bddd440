using ProtoBuf;

namespace uCoreServices
{
    /// <summary>
    /// Which holiday categories the calendar shows (HolidayYear matches each holiday's flags). A
    /// new filter shows them all: the holiday cache is built with one and the user's filter is
    /// applied when read.
    /// </summary>
    [ProtoContract]
    public class HolidayFilter
    {
        [ProtoMember(1)]
        public bool National = true;

        [ProtoMember(2)]
        public bool Christian = true;

        [ProtoMember(3)]
        public bool Hebrew = true;

        [ProtoMember(4)]
        public bool Observance = true;

        /// <summary>The holiday menu's name (FilterHolidayViewModel) for the national holidays.</summary>
        public bool USNational { get => National; set => National = value; }

        /// <summary>The holiday menu's own flags for Halloween and Valentine's Day (FilterHolidayViewModel).</summary>
        [ProtoMember(5)]
        public bool Halloween = true;

        [ProtoMember(6)]
        public bool Valentyne = true;

        public bool All => National && Christian && Hebrew && Observance;

        /// <summary>
        /// A holiday passes if any selected category matches it (as HolidayYear filters them).
        /// </summary>
        public bool Matches(Calretec.BusinessLogic.Holidays.Holiday holiday)
        {
            return (National && holiday.National) ||
                (Christian && holiday.Christian) ||
                (Hebrew && holiday.Hebrew) ||
                (Observance && holiday.Observance);
        }
    }
}
