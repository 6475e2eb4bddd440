namespace Calretec.BusinessLogic;

/// <summary>
/// <b>Read-Only</b> record of a calretec person with basic information.
/// </summary>
/// <param name="Id">The Calretec person ID</param>
/// <param name="Name">The calretec person name</param>
public sealed record PhototecaPerson(int Id, string Name)
{
    /// <summary>
    /// The constructor of <see cref="PhototecaPerson"/> that is 
    /// used to in the copy process, having a special signature, so the 
    /// objects of <see cref="PhototecaPerson"/> can be easily cloned.
    /// </summary>
    /// <param name="temp">The <see cref="PhototecaPerson"/> object from which the new
    /// object is to be dublicated.</param>
    private PhototecaPerson(PhototecaPerson temp)
    {
        // Every positional property must be assigned here. Any one left out takes its default
        // value in copies made with `with`.
        Id = temp.Id;
        Name = temp.Name;
    }
}
