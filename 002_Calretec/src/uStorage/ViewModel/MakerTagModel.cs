/*
 * Name, value and numeric id of one maker tag.
 */
namespace uStorage.ViewModel
{
    public class MakerTagModel
    {
        public string Name;
        public string Value;
        public int Id;
    }
}
