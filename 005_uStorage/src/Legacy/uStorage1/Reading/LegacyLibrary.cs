using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace uStorage.Legacy.uStorage1.Reading;

/// <summary>
/// An old library (.uStorage) completely read: its main object and the
/// container with its pictures.
/// </summary>
public sealed class LegacyLibrary
{
    private LegacyLibrary()
    {
    }

    /// <summary>
    /// The main object the library wrote.
    /// </summary>
    public Instance Main { get; private init; }

    /// <summary>
    /// The pictures of the library.
    /// </summary>
    public PictureFilesContainer Pictures { get; private init; }

    /// <summary>
    /// Every problem met while reading, one per distinct cause.
    /// </summary>
    public IReadOnlyCollection<string> Warnings { get; private init; }

    public static LegacyLibrary Load(string mainPath, string picturesPath)
    {
        var main = new LegacyInstanceReader();

        Instance instance;
        // FileShare.ReadWrite | FileShare.Delete lets the files be opened even while another
        // process holds them open for writing or deletion.
        using (var stream = new FileStream(mainPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            instance = main.Read(stream);

        // A separate reader for the picture container keeps its warnings apart until they are
        // merged below.
        var pictures = new LegacyProtoReader();

        PictureFilesContainer container;
        using (var stream = new FileStream(picturesPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            container = pictures.Read(stream);

        return new LegacyLibrary
        {
            Main = instance,
            Pictures = container,
            Warnings = main.Warnings.Concat(pictures.Warnings).ToList(),
        };
    }
}
