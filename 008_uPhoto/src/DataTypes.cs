/*
 * Field-only data holders and two small contracts; the types here declare no methods, so callers
 * fill and read fields directly. Some hold callbacks as plain delegate fields, and
 * SerializedRecord is a protobuf-net contract.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Calretec.Models;
using static Calretec.Platform.Win.FileAssociations;
using Calretec.WinUI;
using Calretec.WinUI.ViewModels;
using Calretec.UI.UI;
using ProtoBuf;
using uCoreServices;
using uCoreServices.Interfaces;
using uPhoto;
using uPhoto.Settings;
using uStorage;
using uStorage.Data;

internal sealed class FolderSelectionState
{
    internal List<IThumbObject> Thumbs;
    internal VirtualFolderNode Folder;
    internal bool IsLoaded;
    /// <summary>
    /// This is a delegate field rather than an event, so any code holding the object can invoke it,
    /// and assigning with = replaces every earlier handler while += combines them.
    /// </summary>
    internal EventHandler<FolderSelectionState> SelectionChanged;
}

internal class TitleStyleHolder
{
    internal TitleTextSize TitleSize;
}

/// <summary>
/// Derives from TreeNode so it can sit in a TreeView while carrying account data and a panel.
/// </summary>
internal sealed class AccountTreeNode : TreeNode
{
    internal AccountType AccountKind;
    internal WebAccount Account;
    internal UserControl Panel;
}

internal sealed class PersonPhotoInfo
{
    public Person Person;
    public bool IsSelected;
    public System.Drawing.Image Thumbnail;
    public string Caption;
}

/// <summary>
/// Width and Height are stored beside Data; nothing in these fields checks that they match the
/// bytes.
/// </summary>
internal sealed class ImageCacheEntry
{
    public byte[] Data;
    public int Width;
    public int Height;
    public DateTime Timestamp;
}

internal sealed partial class ExportSettings
{
    internal ExportFormat Format;
    internal string Title;
    internal string FileName;
    internal List<string> Paths;
}

/// <summary>
/// protobuf-net reads and writes fields by their ProtoMember numbers, so changing or reusing a
/// number breaks reading data written before the change.
/// </summary>
[ProtoContract]
internal sealed class SerializedRecord
{
    [ProtoMember(1)]
    internal long Id;
    [ProtoMember(2)]
    internal DateTime Timestamp;
    [ProtoMember(3)]
    internal int Revision;
    [ProtoMember(4)]
    internal string Title;
    [ProtoMember(5)]
    internal string[] Tags;
    [ProtoMember(6)]
    internal string Location;
    [ProtoMember(7)]
    internal bool IsEnabled;
    [ProtoMember(8)]
    internal string Notes;
    [ProtoMember(9)]
    internal int Rank;
    [ProtoMember(10)]
    internal Guid Token;
}

/// <summary>
/// Wraps an int in a class, so every holder of the same instance sees one shared Index.
/// </summary>
internal sealed class IndexHolder
{
    public int Index;
}

internal class RecentNodeHolder
{
    public RecentNodeType NodeType;
}

internal sealed partial class SourcePair
{
    /// <summary>
    /// Both fields are private, so only code inside this partial class can use them.
    /// </summary>
    private LibraryBackupDialog dialog;
    private BackupEntry entry;
}

internal sealed class FileAssociationSet
{
    public List<AssociationDescriptor> Descriptors;
    public string DisplayName;
    public string Command;
}

/// <summary>
/// Holds two parallel layout, size and location sets, Normal and Full, and two slots, First and
/// Second, each with host, view, view model and screen; Size and Point are structs and are copied
/// on assignment.
/// </summary>
internal sealed class SlideShowWindowState
{
    internal string Username;
    internal WindowLayout NormalLayout;
    internal System.Drawing.Size NormalSize;
    internal System.Drawing.Point NormalLocation;
    internal WindowLayout FullLayout;
    internal System.Drawing.Size FullSize;
    internal System.Drawing.Point FullLocation;
    internal bool IsFullScreen;
    internal bool IsTopMost;
    internal bool IsPlaying;
    internal SlideShowHost FirstHost;
    internal SlideShowHost SecondHost;
    internal SlideshowImageView FirstController;
    internal ImageViewModel FirstViewModel;
    internal SlideshowImageView SecondController;
    internal ImageViewModel SecondViewModel;
    internal Screen FirstScreen;
    internal Screen SecondScreen;
}

internal sealed class FolderPairState
{
    internal VirtualFolderNode SourceFolder;
    internal VirtualFolderNode TargetFolder;
    internal bool IsLinked;
    /// <summary>
    /// Same plain delegate field pattern as SelectionChanged: = overwrites, += combines.
    /// </summary>
    internal EventHandler<FolderPairState> Changed;
}

internal sealed class KeyPair
{
    public string Key;
    public string Secret;
}

/// <summary>
/// Implementers must supply both overloads, one given explicit settings and model and one taking
/// nothing.
/// </summary>
internal interface IProjectSettingsApplier
{
    void Apply(ProjectSettings settings, ApplicationModel model);
    void Apply();
}

internal sealed class RegistryEntry
{
    /// <summary>
    /// RegistryKey implements IDisposable, so the key must be closed by whichever code owns it.
    /// </summary>
    public RegistryKey Key;
    public string ValueName;
}

internal sealed class AssociationSettings
{
    public FileAssociationSet Associations;
    internal AssociationOptions Options;
}

internal sealed class NameHolder
{
    internal string Name;
}
