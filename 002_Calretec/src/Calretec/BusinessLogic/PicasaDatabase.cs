/*
 * Builds a read-only snapshot of a photo library's local data folder: the imported folders and
 * files, albums with their member files, and people. Load reads a binary folder table to pair each
 * file entry with its parent folder entry, then reads three parallel string tables for albums. It
 * then scans an ini file in each folder to fill album file lists, and finally reads a contacts XML
 * file. Each album's file list is the same List instance stored in a token-keyed dictionary, so
 * ReadFolderIni fills albums in place. A malformed binary file throws InvalidDataException, while
 * unreadable ini or contacts files are only logged.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using uCoreServices.Logger;

namespace Calretec.BusinessLogic;

/// <summary>
/// Files is filled after construction, while Load scans folder ini files, through the shared list
/// created for this album.
/// </summary>
public sealed record PicasaAlbum(string Name, string Token, IReadOnlyList<string> Files);

/// <summary>
/// Picasa のデータフォルダから
/// アルバム・人物と写真フォルダ・ファイルを読み取る。
/// </summary>
public sealed class PicasaDatabase
{
    /// <summary>
    /// Required value of the first UInt32 of the folder table; any other value makes Load throw.
    /// </summary>
    private const uint MagicHash = 1078355558u;
    /// <summary>
    /// Required value of the first UInt32 of each string table read by ReadLines.
    /// </summary>
    private const uint DatHeader = 1070386381u;

    private static readonly XName s_person = StringDecoder.abk(-1501267360);
    private static readonly XName s_name = StringDecoder.abk(-1501267447);
    private static readonly XName s_token = StringDecoder.abk(-1501267426);

    /// <summary>
    /// Taken from the registry by SystemDirectory; null when neither registry view has the value.
    /// </summary>
    public string InstallDirectory { get; private set; }

    public string DatabaseDirectory { get; private set; }

    /// <summary>取り込まれる写真フォルダ</summary>
    public IReadOnlyList<string> Folders { get; private set; }

    /// <summary>取り込まれる写真ファイル</summary>
    public IReadOnlyList<string> Files { get; private set; }

    public IReadOnlyList<PicasaAlbum> Albums { get; private set; }

    public IReadOnlyList<PicasaPerson> Persons { get; private set; }

    /// <summary>Picasa のデータフォルダが存在するか</summary>
    public static bool Exists()
    {
        // Same path that Load checks, so Exists returning false means Load returns null.
        string dir = Path.Combine(DataRootDirectory(), StringDecoder.abk(-1501267159));
        return File.Exists(Path.Combine(dir, StringDecoder.abk(-1501267165)));
    }

    public static PicasaDatabase Load()
    {
        int i;
        byte[] data;
        int folderCount;
        string[] folders;
        string databaseDirectory;
        string dataRoot = DataRootDirectory();
        databaseDirectory = Path.Combine(dataRoot, StringDecoder.abk(-1501267159));
        string cfg = Path.Combine(databaseDirectory, StringDecoder.abk(-1501267165));
        if (!File.Exists(cfg))
        {
            return null;
        }

        data = LoadFile(cfg);
        string error = StringDecoder.abk(-1501267241) + cfg;
        // Eight bytes are needed for the magic value and the entry count that follows it.
        if (data.Length < 8 || BitConverter.ToUInt32(data, 0) != MagicHash)
        {
            throw new InvalidDataException(error);
        }

        folderCount = BitConverter.ToInt32(data, 4);
        // Each entry takes more than one byte, so a count above the file length cannot be valid;
        // this also keeps the arrays below from being oversized.
        if (folderCount < 0 || folderCount > data.Length)
        {
            throw new InvalidDataException(error);
        }

        folders = new string[folderCount];
        int[] parent = new int[folderCount];
        int a = 0;
        int pos = 8;
        for (; a < folderCount; a++)
        {
            // Each entry is a NUL-terminated UTF-8 name followed by 30 bytes, and the parent index
            // is the last four of those bytes.
            int nul = Array.IndexOf(data, (byte)0, pos);
            if (nul < 0 || nul + 1 + 30 > data.Length)
            {
                throw new InvalidDataException(error);
            }

            folders[a] = System.Text.Encoding.UTF8.GetString(data, pos, nul - pos);
            // Example: a name at bytes 8 to 11 with its NUL at 12 moves pos to 43, and the parent
            // index is read from bytes 39 to 42.
            pos = nul + 1 + 30;
            parent[a] = BitConverter.ToInt32(data, pos - 4);
        }

        List<string> dirs = [];
        List<string> files = [];
        HashSet<string> seen = new(StringComparer.OrdinalIgnoreCase);
        for (int j = 0; j < folderCount; j++)
        {
            string name = folders[j];
            int p = parent[j];
            // Names ending in a backslash are folder entries; only the other entries are treated
            // as files.
            if (name.Length == 0 || name.EndsWith('\\'))
            {
                continue; // 空の名前とフォルダエントリはスキップ
            }

            if (p < 0 || p >= folderCount)
            {
                continue;
            }

            // A file whose parent entry is not a folder entry is dropped.
            if (!folders[p].EndsWith('\\'))
            {
                continue;
            }

            files.Add(folders[p] + name);
            // Folders are recorded once, case-insensitively, in the order their first file
            // appears.
            if (seen.Add(folders[p]))
            {
                dirs.Add(folders[p]);
            }
        }

        IReadOnlyList<string> albumTokens = ReadLines(Path.Combine(databaseDirectory, StringDecoder.abk(-1501267232)));
        IReadOnlyList<string> albumNames = ReadLines(Path.Combine(databaseDirectory, StringDecoder.abk(-1501267318)));
        IReadOnlyList<string> albumFlags = ReadLines(Path.Combine(databaseDirectory, StringDecoder.abk(-1501267277)));

        List<PicasaAlbum> albumList = [];
        Dictionary<string, List<string>> albumFiles = new(StringComparer.OrdinalIgnoreCase);
        // Tokens, names and flags are parallel by index; a shorter names or flags list gives an
        // empty name or an unflagged entry.
        for (i = 0; i < albumTokens.Count; i++)
        {
            bool flagged = i < albumFlags.Count && albumFlags[i].Length > 0;
            if (!albumTokens[i].StartsWith(StringDecoder.abk(-1501267376), StringComparison.Ordinal) || flagged)
            {
                continue;
            }

            string s = albumTokens[i];
            int n = 7;
            // The first seven characters are removed, and the rest is the album token.
            string token = s.Substring(n, s.Length - n);
            List<string> files2 = [];
            // A duplicate or empty token is skipped, so the first album with a token keeps it.
            if (token.Length > 0 && albumFiles.TryAdd(token, files2))
            {
                albumList.Add(new PicasaAlbum(i < albumNames.Count ? albumNames[i] : string.Empty, token, files2));
            }
        }

        // With no albums there is nothing to match, so the per-folder ini files are not read.
        if (albumFiles.Count > 0)
        {
            foreach (string dir in dirs)
            {
                ReadFolderIni(dir, albumFiles);
            }
        }

        PicasaDatabase db = new();
        db.InstallDirectory = SystemDirectory();
        db.DatabaseDirectory = databaseDirectory;
        db.Folders = dirs;
        db.Files = files;
        db.Albums = albumList;
        db.Persons = ReadContacts(Path.Combine(dataRoot, StringDecoder.abk(-1501267378), StringDecoder.abk(-1501267331)));
        return db;
    }

    /// <summary>
    /// Returns an empty list when the file is missing, and also after a logged read or XML error.
    /// Persons with a blank token are skipped, and a missing name becomes an empty string.
    /// </summary>
    private static List<PicasaPerson> ReadContacts(string file)
    {
        IEnumerator<XElement> enumerator;
        List<PicasaPerson> list = [];
        if (!File.Exists(file))
        {
            return list;
        }

        try
        {
            FileStream stream;
            using (stream = OpenRead(file))
            {
                enumerator = XDocument.Load(stream).Descendants(s_person).GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        XElement element = enumerator.Current;
                        string token = (string)element.Attribute(s_token);
                        if (!string.IsNullOrWhiteSpace(token))
                        {
                            list.Add(new PicasaPerson((string)element.Attribute(s_name) ?? string.Empty, token));
                        }
                    }
                }
                finally
                {
                    enumerator.Dispose();
                }
            }
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException)
        {
            Logger.Append(StringDecoder.abk(-1501267454) + file + StringDecoder.abk(-1501274542) + ex.Message);
        }

        return list;
    }

    /// <summary>
    /// Lines before the first section header are ignored. The first seven characters of a matching
    /// key line are removed, and the rest is split on commas. Each known album token adds folder
    /// plus section, the file name, to that album's list. Unknown tokens are ignored, and IO errors
    /// are logged without stopping Load.
    /// </summary>
    private static void ReadFolderIni(string folder, Dictionary<string, List<string>> albumFiles)
    {
        string s, section = null, raw;
        try
        {
            string ini = folder + StringDecoder.abk(-1501267419);
            if (!File.Exists(ini))
            {
                return;
            }

            using StreamReader reader = new StreamReader(OpenRead(ini));
            while ((s = reader.ReadLine()) != null)
            {
                s = s.Trim();
                // A header needs at least one character between the brackets, so "[]" is not a
                // section.
                if (s.Length > 2 && s[0] == '[' && s[s.Length - 1] == ']')
                {
                    raw = s;
                    section = raw.Substring(1, raw.Length - 1 - 1);
                    continue;
                }

                if (section != null && s.StartsWith(StringDecoder.abk(-1501272617), StringComparison.OrdinalIgnoreCase))
                {
                    raw = s;
                    int n = 7;
                    foreach (string t in raw.Substring(n, raw.Length - n).Split(','))
                    {
                        if (albumFiles.TryGetValue(t.Trim(), out List<string> list))
                        {
                            list.Add(folder + section);
                        }
                    }
                }
            }
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            Logger.Append(StringDecoder.abk(-1501267454) + folder + StringDecoder.abk(-1501267419) + StringDecoder.abk(-1501274542) + ex.Message);
        }
    }

    /// <summary>
    /// A missing file gives an empty list, but a present file with a bad header or a missing
    /// terminator throws. The header is 20 bytes, with the entry count at offset 16. NUL-terminated
    /// UTF-8 strings start at offset 20, and a negative count yields an empty list.
    /// </summary>
    private static List<string> ReadLines(string path)
    {
        List<string> list = [];
        if (!File.Exists(path))
        {
            return list;
        }

        byte[] data = LoadFile(path);
        if (data.Length < 20 || BitConverter.ToUInt32(data, 0) != DatHeader || BitConverter.ToUInt16(data, 4) != 0)
        {
            throw new InvalidDataException(StringDecoder.abk(-1501272635) + path);
        }

        int count = BitConverter.ToInt32(data, 16);
        int pos = 20;
        for (int i = 0; i < count; i++)
        {
            // Guards against pos moving past the end, because IndexOf would throw there instead of
            // returning -1.
            int nul = pos < data.Length ? Array.IndexOf(data, (byte)0, pos) : -1;
            if (nul < 0)
            {
                throw new InvalidDataException(StringDecoder.abk(-1501272680) + path);
            }

            list.Add(System.Text.Encoding.UTF8.GetString(data, pos, nul - pos));
            pos = nul + 1;
        }

        return list;
    }

    private static FileStream OpenRead(string path)
    {
        // Sharing read, write and delete lets the file be read while another process still has it
        // open for writing.
        return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete);
    }

    private static byte[] LoadFile(string path)
    {
        using FileStream stream = OpenRead(path);
        // Reads the whole file at once; ReadExactly throws if the stream yields fewer bytes than
        // its reported length.
        byte[] array = new byte[stream.Length];
        stream.ReadExactly(array);
        return array;
    }

    private static string DataRootDirectory()
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringDecoder.abk(-1501267186), StringDecoder.abk(-1501267141));
    }

    private static string SystemDirectory()
    {
        // The 32-bit view is tried first, and the first string value found wins.
        RegistryView[] views =
        [
            RegistryView.Registry32,
            RegistryView.Registry64
        ];

        foreach (RegistryView view in views)
        {
            using RegistryKey machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view);
            using RegistryKey key = machine.OpenSubKey(StringDecoder.abk(-1501272648));
            // OpenSubKey returns null for a missing key, and the null-conditional lets the loop
            // move on to the next view.
            if (key?.GetValue(StringDecoder.abk(-1501272667)) is string value)
            {
                return value;
            }
        }
        return null;
    }
}
