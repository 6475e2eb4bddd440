// Stand-in for Microsoft.WindowsAPICodePack.Shell (the Windows shell namespace wrapper; not served
// here): shell objects for file-system paths, read through System.IO, with the members the
// program calls. Non-file-system shell items (devices) are not seen; icons are not drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MS.WindowsAPICodePack.Internal
{
    /// <summary>HRESULT values returned by the shell calls.</summary>
    public enum HResult
    {
        Ok = 0x0000,
        False = 0x0001,
        InvalidArguments = unchecked((int)0x80070057),
        OutOfMemory = unchecked((int)0x8007000E),
        NoInterface = unchecked((int)0x80004002),
        Fail = unchecked((int)0x80004005),
        ElementNotFound = unchecked((int)0x80070490),
        TypeElementNotFound = unchecked((int)0x8002802B),
        NoObject = unchecked((int)0x800401E5),
        Win32ErrorCanceled = 1223,
        Canceled = unchecked((int)0x800704C7),
        ResourceInUse = unchecked((int)0x800700AA),
        AccessDenied = unchecked((int)0x80030005),
    }
}

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    /// <summary>A typed shell property value.</summary>
    public class ShellProperty<T>
    {
        public ShellProperty(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}

namespace Microsoft.WindowsAPICodePack.Shell
{
    using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

    public enum ShellThumbnailFormatOption
    {
        Default,
        ThumbnailOnly = 0x1,
        IconOnly = 0x4,
    }

    public enum ShellThumbnailRetrievalOption
    {
        Default,
        CacheOnly = 0x2,
        MemoryOnly = 0x8,
    }

    /// <summary>An item of the shell namespace; here a file or folder path.</summary>
    public abstract class ShellObject : IDisposable
    {
        /// <summary>SFGAO attribute bits the program tests.</summary>
        internal const uint SfgaoFolder = 0x20000000;
        internal const uint SfgaoFileSystem = 0x40000000;
        internal const uint SfgaoHidden = 0x00080000;
        internal const uint SfgaoCompressed = 0x04000000;
        internal const uint SfgaoSystem = 0x00001000;

        private ShellThumbnail thumbnail;

        protected ShellObject(string parsingName)
        {
            ParsingName = parsingName;
        }

        public string ParsingName { get; }

        public virtual string Name
        {
            get
            {
                var name = Path.GetFileName(ParsingName.TrimEnd('\\', '/'));
                return string.IsNullOrEmpty(name) ? ParsingName : name;
            }
        }

        public ShellProperties Properties => new ShellProperties(this);

        public ShellThumbnail Thumbnail => thumbnail ??= new ShellThumbnail();

        /// <summary>The shell object for a file or folder path.</summary>
        public static ShellObject FromParsingName(string parsingName)
        {
            if (string.IsNullOrEmpty(parsingName))
                throw new ArgumentNullException(nameof(parsingName));
            if (Directory.Exists(parsingName))
                return new ShellFolder(parsingName);
            if (File.Exists(parsingName))
                return new ShellFile(parsingName);
            throw new FileNotFoundException("No shell item has this parsing name.", parsingName);
        }

        /// <summary>The SFGAO flags of the item, read from its file-system attributes.</summary>
        internal uint? ReadSfgaoFlags()
        {
            FileAttributes attributes;
            try
            {
                attributes = File.GetAttributes(ParsingName);
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
            uint flags = SfgaoFileSystem;
            if ((attributes & FileAttributes.Directory) != 0) flags |= SfgaoFolder;
            if ((attributes & FileAttributes.Hidden) != 0) flags |= SfgaoHidden;
            if ((attributes & FileAttributes.Compressed) != 0) flags |= SfgaoCompressed;
            if ((attributes & FileAttributes.System) != 0) flags |= SfgaoSystem;
            return flags;
        }

        public override string ToString() => Name;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>A shell item that holds other items.</summary>
    public abstract class ShellContainer : ShellObject, IEnumerable<ShellObject>
    {
        protected ShellContainer(string parsingName)
            : base(parsingName)
        {
        }

        public virtual IEnumerator<ShellObject> GetEnumerator()
        {
            foreach (var entry in Directory.EnumerateFileSystemEntries(ParsingName))
            {
                if (Directory.Exists(entry))
                    yield return new ShellFolder(entry);
                else
                    yield return new ShellFile(entry);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ShellFolder : ShellContainer
    {
        internal ShellFolder(string parsingName)
            : base(parsingName)
        {
        }
    }

    public class ShellFile : ShellObject
    {
        internal ShellFile(string parsingName)
            : base(parsingName)
        {
        }

        public string Path => ParsingName;
    }

    public interface IKnownFolder : IEnumerable<ShellObject>
    {
        string Path { get; }
    }

    /// <summary>A known folder: a container with a fixed list of items or a real path.</summary>
    internal sealed class KnownFolderContainer : ShellContainer, IKnownFolder
    {
        private readonly Func<IEnumerable<ShellObject>> items;

        internal KnownFolderContainer(string parsingName, Func<IEnumerable<ShellObject>> items)
            : base(parsingName)
        {
            this.items = items;
        }

        public string Path => ParsingName;

        public override IEnumerator<ShellObject> GetEnumerator()
        {
            return items != null ? items().GetEnumerator() : base.GetEnumerator();
        }
    }

    public static class KnownFolders
    {
        /// <summary>"This PC": the ready drives of the computer.</summary>
        public static IKnownFolder Computer => new KnownFolderContainer(
            "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}",
            () => DriveInfo.GetDrives().Where(d => d.IsReady)
                           .Select(d => (ShellObject)new ShellFolder(d.RootDirectory.FullName)).ToList());

        /// <summary>The user's desktop folder.</summary>
        public static IKnownFolder Desktop => new KnownFolderContainer(
            Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), null);
    }

    public class ShellProperties
    {
        private readonly ShellObject owner;

        internal ShellProperties(ShellObject owner)
        {
            this.owner = owner;
        }

        public ShellSystemProperties System => new ShellSystemProperties(owner);
    }

    public class ShellSystemProperties
    {
        private readonly ShellObject owner;

        internal ShellSystemProperties(ShellObject owner)
        {
            this.owner = owner;
        }

        /// <summary>System.SFGAOFlags: the item's attribute bits.</summary>
        public ShellProperty<uint?> SFGAOFlags => new ShellProperty<uint?>(owner.ReadSfgaoFlags());
    }

    /// <summary>The thumbnail settings of a shell item; the stand-in draws no icons.</summary>
    public class ShellThumbnail
    {
        public System.Windows.Size CurrentSize { get; set; }
        public ShellThumbnailFormatOption FormatOption { get; set; }
        public ShellThumbnailRetrievalOption RetrievalOption { get; set; }

        /// <summary>The small icon of the item; not available here.</summary>
        public System.Drawing.Icon SmallIcon =>
            throw new NotSupportedException("Shell icons are not available in this stand-in.");

        /// <summary>The large and medium thumbnails of the item; not available here.</summary>
        public System.Drawing.Bitmap LargeBitmap =>
            throw new NotSupportedException("Shell thumbnails are not available in this stand-in.");

        public System.Drawing.Bitmap MediumBitmap =>
            throw new NotSupportedException("Shell thumbnails are not available in this stand-in.");
    }
}
