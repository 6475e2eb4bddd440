/*
 * Sort order for people: by count, by first name or by last name.
 */
namespace uCoreServices
{
    public enum PeopleSort
    {
        None = 0,
        Count,
        FirstName,
        LastName
    }
}
