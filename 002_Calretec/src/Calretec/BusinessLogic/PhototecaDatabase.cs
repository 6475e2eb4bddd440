using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using uCoreServices.Logger;
using uStorage.Legacy.uStorage1;
using uStorage.Legacy.uStorage1.Reading;

namespace Calretec.BusinessLogic
{
    /// <summary>
    /// The contents of a legacy Calretec library, read from its ImageDatabase and AlbumData files.
    /// It holds the folders, the file paths, the favorite and tagged files, the folder tree, the albums
    /// and the persons.
    /// </summary>
    public sealed partial class PhototecaDatabase
    {
        private readonly string databaseDirectory;
        private readonly IReadOnlyList<string> folders;
        private readonly IReadOnlyList<string> files;
        private readonly IReadOnlyList<string> favorites;
        private readonly IReadOnlyList<string> tagged;
        private readonly IReadOnlyList<PhototecaFolder> folderTree;
        private readonly IReadOnlyList<PhototecaAlbum> albums;
        private readonly IReadOnlyList<PhototecaLiveAlbum> liveAlbums;
        private readonly IReadOnlyList<PhototecaSmartAlbum> smartAlbums;
        private readonly IReadOnlyList<PhototecaPerson> persons;

        public string DatabaseDirectory { get => databaseDirectory; private init => databaseDirectory = value; }

        public IReadOnlyList<string> Folders { get => folders; private init => folders = value; }

        /// <summary>
        /// Every file path registered in the database.
        /// </summary>
        public IReadOnlyList<string> Files { get => files; private init => files = value; }

        public IReadOnlyList<string> Favorites { get => favorites; private init => favorites = value; }

        public IReadOnlyList<string> Tagged { get => tagged; private init => tagged = value; }

        /// <summary>
        /// The folder tree: the root folders, each with its child folders and albums.
        /// </summary>
        public IReadOnlyList<PhototecaFolder> FolderTree { get => folderTree; private init => folderTree = value; }

        public IReadOnlyList<PhototecaAlbum> Albums { get => albums; private init => albums = value; }

        public IReadOnlyList<PhototecaLiveAlbum> LiveAlbums { get => liveAlbums; private init => liveAlbums = value; }

        public IReadOnlyList<PhototecaSmartAlbum> SmartAlbums { get => smartAlbums; private init => smartAlbums = value; }

        /// <summary>
        /// The persons of the library.
        /// </summary>
        public IReadOnlyList<PhototecaPerson> Persons { get => persons; private init => persons = value; }

        /// <summary>Whether a library can be found.</summary>
        public static bool Exists() => FindLibraryDirectory(out _) is not null;

        /// <summary>Both database files present in a folder.</summary>
        private static bool IsLibraryDirectory(string directory) =>
            File.Exists(Path.Combine(directory, "ImageDatabase")) && File.Exists(Path.Combine(directory, "AlbumData"));

        /// <summary>
        /// Where the library is, what was found on the way there, the sizes of its two database files
        /// (-1 when unknown), and the installed setup.
        /// </summary>
        public static PhototecaLibraryInfo Describe()
        {
            string? directory;
            long indexBytes;
            long dataBytes;
            string? message;

            directory = null;
            message = null;
            indexBytes = -1L;
            dataBytes = -1L;

            try
            {
                // Any failure while looking for the folder or reading the file sizes is swallowed,
                // so Describe never throws from here; the sizes stay -1 and whatever was found
                // before the failure is still reported.
                directory = FindLibraryDirectory(out message);
                if (directory is not null)
                {
                    indexBytes = new FileInfo(Path.Combine(directory, "ImageDatabase")).Length;
                    dataBytes = new FileInfo(Path.Combine(directory, "AlbumData")).Length;
                }
            }
            catch (Exception)
            {
            }

            string? settingsFile;

            // This is looked up again on its own rather than taken from FindLibraryDirectory, so
            // the setup is reported even when the library was found in the local application data
            // folder and no settings file was read.
            settingsFile = ResolveFirstExistingFile();
            return new PhototecaLibraryInfo(settingsFile, message, directory, indexBytes, dataBytes, SetupFor(settingsFile));
        }

        /// <summary>
        /// The first settings file that exists in the candidate directories, or null.
        /// </summary>
        private static string? ResolveFirstExistingFile() =>
            GetStandardPaths().Select(candidate => Path.Combine(candidate, "PhototecaManagerDb", "Data.xml")).FirstOrDefault(File.Exists);

        /// <summary>
        /// The library folder named in a settings file; a lone backslash names the folder beside the file.
        /// Null when the file names none or cannot be read.
        /// </summary>
        private static string? ReadLibraryPathFromXml(string path)
        {
            string? value;

            try
            {
                value = XDocument.Load(path).Root?.Element("MachineName")?.Value;
                if (string.IsNullOrWhiteSpace(value))
                    return null;

                // A lone backslash stands for the library kept next to the settings file, in its
                // "Image Database\Calretec8" subfolder; any other value is used as the path just
                // as it is written.
                return value == @"\" ? Path.Combine(Path.GetDirectoryName(path)!, @"Image Database\Calretec8") : value;
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or XmlException)
            {
                Logger.Append("Calretec database: could not read " + path + " -- " + exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Where the library is: the local application data folder, else the folder named in the first
        /// settings file found.
        /// </summary>
        private static string? FindLibraryDirectory(out string message)
        {
            string directory;
            string? settingsFile;
            string? libraryPath;

            directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CalretecNet", @"Image Database\Calretec8");
            // The local application data folder is checked first, so a library there always wins
            // over whatever a settings file names.
            if (IsLibraryDirectory(directory))
            {
                message = "Calretec library found in the local application data folder.";
                return directory;
            }

            settingsFile = GetStandardPaths().Select(candidate => Path.Combine(candidate, "PhototecaManagerDb", "Data.xml")).FirstOrDefault(File.Exists);
            if (settingsFile is null)
            {
                message = "Library Calretec is not there. Import one from a Calretec database folder";
                return null;
            }

            libraryPath = ReadLibraryPathFromXml(settingsFile);
            // A path read from the settings file is accepted only if both database files are
            // actually in it.
            if (libraryPath is not null && IsLibraryDirectory(libraryPath))
            {
                message = "Calretec library found through the settings file " + settingsFile;
                return libraryPath;
            }

            // The message separates an unreadable or empty setting ("no folder") from a folder
            // that is named but doesn't hold both database files.
            message = $"Calretec. Database folder is not legible, settings file {settingsFile} names {libraryPath ?? "no folder"}.";
            return null;
        }

        /// <summary>
        /// Reads the library; null if the database cannot be found.
        /// </summary>
        /// <param name="directory">The database folder holding ImageDatabase and AlbumData; defaults to what FindLibraryDirectory finds.</param>
        public static PhototecaDatabase? Load(string? directory = null) => (directory ?? FindLibraryDirectory(out _)) is { } found && IsLibraryDirectory(found)
            ? LoadFrom(found)
            : null;

        private static PhototecaDatabase LoadFrom(string directory)
        {
            string fileFirstPath;
            string? filePath;
            LegacyLibrary legacyLibrary;
            PictureFilesContainer pictures;
            LoadState state;
            List<string> folders;
            List<string> favorites;
            List<string> tagged;
            List<PhototecaPerson> persons;
            List<PhototecaFolder> folderTree;

            state = new LoadState();
            legacyLibrary = LegacyLibrary.Load(Path.Combine(directory, "ImageDatabase"), Path.Combine(directory, "AlbumData"));
            // Problems found while reading the legacy files are only logged; loading goes on with
            // whatever could be read.
            foreach (string warning in legacyLibrary.Warnings)
                Logger.Append("Calretec database: " + warning);

            pictures = legacyLibrary.Pictures;
            state.library = legacyLibrary.Main;
            state.pictureFilePaths = new Dictionary<int, string>();

            foreach ((int objId, PictureFile file) in pictures.files)
            {
                // Both path parts must be non-empty, otherwise the file gets no entry and is
                // dropped from Files, Favorites, Tagged and every album's picture list.
                if ((fileFirstPath = file.fileFirstPath?.Path!) is { Length: > 0 }
                    && (filePath = file.FileSecondPath) is { Length: > 0 })
                    state.pictureFilePaths[objId] = fileFirstPath.Length == 2 && fileFirstPath[1] == ':' ? fileFirstPath + @"\" + filePath : Path.Combine(fileFirstPath, filePath);
            }

            // Folders are compared without regard to case, as Windows paths are, so "D:\Photos"
            // and "d:\photos" count as one folder; the first spelling met is kept.
            folders = pictures.files.Values.Select(file => file.fileFirstPath?.Path!).Where(path => !string.IsNullOrEmpty(path)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            // Maps each parent's objID to the full paths of its pictures. Links whose picture has no
            // path are skipped.
            state.pictureParents = pictures.linksPictureFiles
                .Where(link => state.pictureFilePaths.ContainsKey(link.A))
                .ToLookup(link => link.B, link => state.pictureFilePaths[link.A]);
            state.seenFolderIds = [];
            state.albums = [];
            folderTree = [];
            // Only links with no parent start the tree. The id set keeps a root that appears in
            // several links from being built twice.
            foreach (Link link in state.library.links.OfType<Link_FolderA_Inside_FolderB>())
                if (link.B is null && link.A is Folder root && state.seenFolderIds.Add(((DbBase)root).objID))
                    folderTree.Add(state.BuildFolder(root));
            // Favorites and tagged ids without a path are dropped, so these lists can be shorter
            // than the database's own indexes.
            favorites = pictures.indexFavouritedPictureFiles.Where(id => state.pictureFilePaths.ContainsKey(id)).Select(id => state.pictureFilePaths[id]).ToList();
            tagged = pictures.indexTagedPictureFiles.Where(id => state.pictureFilePaths.ContainsKey(id)).Select(id => state.pictureFilePaths[id]).ToList();
            // A person with no name is left out; a name with several lines gives one entry for
            // each line.
            persons = pictures.persons.Where(person => person.Name is not null).SelectMany(person => person.Name!.Split('\n').Select(name => new PhototecaPerson(person.objID, name))).ToList();
            // The three album lists are taken from the albums collected while the folder tree was
            // built, so an album that no folder reaches never shows up in them.
            return new PhototecaDatabase
            {
                DatabaseDirectory = directory,
                Folders = folders,
                Files = state.pictureFilePaths.Values.ToList(),
                Favorites = favorites,
                Tagged = tagged,
                FolderTree = folderTree,
                Albums = state.albums.OfType<PhototecaAlbum>().ToList(),
                LiveAlbums = state.albums.OfType<PhototecaLiveAlbum>().ToList(),
                SmartAlbums = state.albums.OfType<PhototecaSmartAlbum>().ToList(),
                Persons = persons,
            };
        }

        private sealed partial class LoadState
        {
            public Dictionary<int, string> pictureFilePaths;
            public ILookup<int, string> pictureParents;
            public Instance library;
            public HashSet<int> seenFolderIds;
            public List<PhototecaAlbumBase> albums;
        }
    }
}
