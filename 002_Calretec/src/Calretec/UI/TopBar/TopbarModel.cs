
/*
 * Plain field bag for the top bar: visibility, title texts, dates, count, location and two
 * month/year pairs. Update has an empty body.
 */
namespace Calretec.UI.TopBar
{
    public class TopbarModel
    {

        public bool Visible;
        public string Title;
        public string Suffix;
        public string Subtitle;
        public string Dates;
        public string Count;
        public string Location;
        public string Month1, Year1;
        public string Month2, Year2;

        public void Update()
        {
        }

    }
}
