namespace Calretec.BusinessLogic;

/// <summary>
/// <b>Read-Only</b> record with basic information about a calretec library.
/// </summary>
/// <param name="ApplicationPath">The application path of the library</param>
/// <param name="DirectorySource">The source folder of the library</param>
/// <param name="Directory">The folder of the library</param>
/// <param name="DbSize">The size (in bytes) of the library's database file</param>
/// <param name="PicturesSize">The total size (in bytes) of the pictures stored
/// in library</param>
/// <param name="ApplicationVersion">The version of the phototeca program</param>
public sealed record PhototecaLibraryInfo(string ApplicationPath, string DirectorySource, string Directory, long DbSize, long PicturesSize, string ApplicationVersion)
{
    /// <summary>
    /// The constructor of <see cref="PhototecaLibraryInfo"/> that is 
    /// used to in the copy process, having a special signature, so the 
    /// objects of <see cref="PhototecaLibraryInfo"/> can be easily cloned.
    /// </summary>
    /// <param name="temp">The <see cref="PhototecaLibraryInfo"/> object from which the new
    /// object is to be dublicated.</param>
    private PhototecaLibraryInfo(PhototecaLibraryInfo temp)
    {
        // This constructor replaces the compiler's copy constructor, so `with` expressions copy
        // only the properties assigned here. A new positional parameter added to the record but
        // not assigned below stays at its default in every copy. For example, DbSize would come
        // out as 0 rather than the source's value.
        ApplicationPath = temp.ApplicationPath;
        DirectorySource = temp.DirectorySource;
        Directory = temp.Directory;
        DbSize = temp.DbSize;
        PicturesSize = temp.PicturesSize;
        ApplicationVersion = temp.ApplicationVersion;
    }

}
