using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using uCoreServices.Logger;
using uStorage.Legacy.uStorage1;

namespace Calretec.BusinessLogic
{
    public sealed partial class PhototecaDatabase
    {
        /// <summary>
        /// The version the settings file records for the installed program (its Version element),
        /// or null when there is no settings file or it names none.
        /// </summary>
        private static string? SetupFor(string? settingsFile)
        {
            if (settingsFile is null)
                return null;
            try
            {
                string? value = XDocument.Load(settingsFile).Root?.Element("Version")?.Value;
                return string.IsNullOrWhiteSpace(value) ? null : value;
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or XmlException)
            {
                return null;
            }
        }

        private sealed partial class LoadState
        {
            /// <summary>
            /// A folder of the old library with the folders inside it (each folder once) and the
            /// albums linked to it; each album found is also collected in albums.
            /// </summary>
            public PhototecaFolder BuildFolder(Folder folder)
            {
                var subFolders = new List<PhototecaFolder>();
                foreach (Link link in library.links.OfType<Link_FolderA_Inside_FolderB>())
                    if (link.B == folder && link.A is Folder sub && seenFolderIds.Add(sub.objID))
                        subFolders.Add(BuildFolder(sub));

                var folderAlbums = new List<PhototecaAlbumBase>();
                foreach (Link link in library.links.OfType<Link_Album_To_Folder>())
                {
                    if (link.B != folder)
                        continue;
                    PhototecaAlbumBase? album = link.A switch
                    {
                        LiveAlbum live => new PhototecaLiveAlbum(live.objID, live.name, live.conditions.Select(c => c.Path).Where(p => !string.IsNullOrEmpty(p)).ToList(), pictureParents[live.objID].ToList()),
                        Album plain => new PhototecaAlbum(plain.objID, plain.name, pictureParents[plain.objID].ToList()),
                        SmartAlbum smart => new PhototecaSmartAlbum(smart.objID, smart.name, smart.matchAll, smart.conditions.Select(c => new PhototecaCondition(c.attribute, c.operation, c.argument1)).ToList()),
                        _ => null,
                    };
                    if (album is null)
                        continue;
                    folderAlbums.Add(album);
                    albums.Add(album);
                }
                return new PhototecaFolder(folder.objID, folder.name, subFolders, folderAlbums);
            }
        }
    }
}
