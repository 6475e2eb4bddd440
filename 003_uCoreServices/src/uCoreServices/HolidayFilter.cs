using ProtoBuf;

namespace uCoreServices
{
    /// <summary>
    /// Which holiday categories the calendar shows (HolidayYear matches each holiday's flags).
    /// </summary>
    [ProtoContract]
    public class HolidayFilter
    {
        [ProtoMember(1)]
        public bool National;

        [ProtoMember(2)]
        public bool Christian;

        [ProtoMember(3)]
        public bool Hebrew;

        [ProtoMember(4)]
        public bool Observance;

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
