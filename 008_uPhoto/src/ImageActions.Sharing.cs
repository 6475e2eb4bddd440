using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using GraphicProcessor.JpegProcessor;
using uCoreServices.Enumerations;
using uPhoto;
using uPhoto.Controls;
using uStorage.Data;
using Calretec.Models;
using Calretec.UI.Services.MailIntegration;
using uCoreServices.Text;
using static uStorage.DB;

internal sealed partial class ImageActions
{
    /// <summary>The thumbnails view of the current screen.</summary>
    private static ThumbViewGL GetThumbnailView() => ApplicationModel.CurrentModel.GetThumbnailsView();
}

/// <summary>What the share actions read of a photo's file on disk.</summary>
internal static class PictureFileDiskExtensions
{
    extension(PictureFile picture)
    {
        /// <summary>The photo's file is not on the disk.</summary>
        public bool PathIsMissing => !File.Exists(DBInstance.Executor.Pic_FullFilePath(picture));

        /// <summary>The extension of the photo's own file, with its dot (".jpg").</summary>
        public string PathExtensionOriginal => Path.GetExtension(DBInstance.Executor.Pic_FullFilePath(picture)) ?? string.Empty;
    }

    /// <summary>An extension (".cr2") of a RAW format.</summary>
    public static bool IsRaw(this string extension) => uCoreServices.FAL.FAL.GetFormatByExtension(extension) == BinaryFormat.Raw;

    /// <summary>An extension of a file Google Photos does not take: neither a photo nor a video.</summary>
    public static bool IsGoogle_Incompatible_File_Format_for_Photos(this string extension)
    {
        switch (uCoreServices.FAL.FAL.GetFormatByExtension(extension))
        {
            case BinaryFormat.Jpeg:
            case BinaryFormat.Png:
            case BinaryFormat.Gif:
            case BinaryFormat.Bmp:
            case BinaryFormat.Tiff:
            case BinaryFormat.Heic:
            case BinaryFormat.HeifGroup:
            case BinaryFormat.Raw:
            case BinaryFormat.Video:
            case BinaryFormat.Mov:
            case BinaryFormat.Mp4:
            case BinaryFormat.Image:
                return false;
            default:
                return true;
        }
    }
}

/// <summary>The e-mail attachments: each photo as a JPEG of the chosen size in the temporary folder.</summary>
internal static class JpegResizeAttachments
{
    extension(JpegResize)
    {
        /// <summary>
        /// Writes the photo, fitted into the option's bounds (original size for Original), as a JPEG
        /// into LocalApplicationData\Calretec\TemporaryAttachments and returns its path; null when the
        /// file can't be read. With stripExif the copy holds no EXIF data.
        /// </summary>
        public static string ResizeAndSavePhoto(PictureFile picture, JpegResizeOptions options, bool stripExif)
        {
            string source = DBInstance.Executor.Pic_FullFilePath(picture);
            if (!File.Exists(source))
                return null;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Calretec", "TemporaryAttachments");
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, Path.GetFileNameWithoutExtension(source) + ".jpg");
            try
            {
                using (Image image = Image.FromFile(source))
                {
                    if (options.Original && !stripExif && image.RawFormat.Equals(ImageFormat.Jpeg))
                    {
                        File.Copy(source, target, true);
                        return target;
                    }
                    Size size = image.Size;
                    if (!options.Original && options.X > 0 && options.Y > 0)
                    {
                        double scale = Math.Min(1.0, Math.Min((double)options.X / image.Width, (double)options.Y / image.Height));
                        size = new Size(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                    }
                    using (Bitmap bitmap = new Bitmap(size.Width, size.Height))
                    {
                        using (Graphics graphics = Graphics.FromImage(bitmap))
                        {
                            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            graphics.DrawImage(image, 0, 0, size.Width, size.Height);
                        }
                        if (!stripExif)
                        {
                            foreach (PropertyItem item in image.PropertyItems)
                                bitmap.SetPropertyItem(item);
                        }
                        bitmap.Save(target, ImageFormat.Jpeg);
                    }
                }
                return target;
            }
            catch (Exception ex)
            {
                uCoreServices.Logger.Logger.Append(ex.ToString());
                return null;
            }
        }
    }
}

/// <summary>
/// Mail through the default mail program (Simple MAPI, MAPISendMail of mapi32.dll): attachments,
/// a recipient, and the program's compose window. Its results are MAPI's codes; GetLastError tells
/// the last one in words (TR.MAPI).
/// </summary>
internal sealed class MAPI
{
    private readonly List<string> attachments = new List<string>();
    private readonly List<string> recipients = new List<string>();
    private int lastError;

    public void AddAttachment(string path) => attachments.Add(path);

    public void AddRecipientTo(string address) => recipients.Add(address);

    /// <summary>Opens the mail program's compose window (modal) and returns MAPI's result code.</summary>
    public int SendMailPopup(string subject, string body)
    {
        const int MAPI_LOGON_UI = 0x1;
        const int MAPI_DIALOG = 0x8;
        const int MAPI_TO = 1;
        var allocated = new List<IntPtr>();
        try
        {
            var message = new MapiMessage { subject = subject, noteText = body };
            if (recipients.Count > 0)
            {
                int size = Marshal.SizeOf(typeof(MapiRecipDesc));
                IntPtr block = Marshal.AllocHGlobal(size * recipients.Count);
                allocated.Add(block);
                for (int i = 0; i < recipients.Count; i++)
                    Marshal.StructureToPtr(new MapiRecipDesc { recipClass = MAPI_TO, name = recipients[i], address = "SMTP:" + recipients[i] }, block + i * size, false);
                message.recips = block;
                message.recipCount = recipients.Count;
            }
            if (attachments.Count > 0)
            {
                int size = Marshal.SizeOf(typeof(MapiFileDesc));
                IntPtr block = Marshal.AllocHGlobal(size * attachments.Count);
                allocated.Add(block);
                for (int i = 0; i < attachments.Count; i++)
                    Marshal.StructureToPtr(new MapiFileDesc { position = -1, path = attachments[i], name = Path.GetFileName(attachments[i]) }, block + i * size, false);
                message.files = block;
                message.fileCount = attachments.Count;
            }
            lastError = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
        }
        catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
        {
            lastError = 2;
        }
        finally
        {
            allocated.ForEach(Marshal.FreeHGlobal);
        }
        return lastError;
    }

    /// <summary>The last result in words.</summary>
    public string GetLastError()
    {
        switch (lastError)
        {
            case 0: return TR.MAPI.OK;
            case 1: return TR.MAPI.User_abort;
            case 3: return TR.MAPI.MAPI_login_failure;
            case 4: return TR.MAPI.Disk_full;
            case 5: return TR.MAPI.Insufficient_memory;
            default: return TR.MAPI.General_MAPI_failure + " (" + lastError + ")";
        }
    }

    [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
    private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private sealed class MapiMessage
    {
        public int reserved;
        public string subject;
        public string noteText;
        public string messageType;
        public string dateReceived;
        public string conversationID;
        public int flags;
        public IntPtr originator;
        public int recipCount;
        public IntPtr recips;
        public int fileCount;
        public IntPtr files;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private struct MapiRecipDesc
    {
        public int reserved;
        public int recipClass;
        public string name;
        public string address;
        public int eIDSize;
        public IntPtr entryID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private struct MapiFileDesc
    {
        public int reserved;
        public int flags;
        public int position;
        public string path;
        public string name;
        public IntPtr type;
    }
}

/// <summary>What ImageActions reads of the e-mail dialog: the send-to, subject and text it was given.</summary>
internal sealed partial class EmailImagesForm
{
    public string SendTo => toTextBox.Text;

    public string Subject => subjectTextBox.Text;

    public string EmailBody => messageTextBox.Text;

    /// <summary>The attached copies hold no EXIF data (location, camera) when set.</summary>
    public bool StripEXIFFromEmailImages;

    private List<string> doNotAskAnymore = new List<string>();

    /// <summary>
    /// The photos to send; win10 offers the Windows 10 mail button; resizeDefault is the size chosen
    /// last time (JpegResizeOptions.ToString of it); doNotAskAnymore the addresses of earlier sends.
    /// </summary>
    public void Setup(List<PictureFile> pictures, bool isPendingRefresh, bool win10, string resizeDefault, List<string> doNotAskAnymore)
    {
        this.pictures = pictures;
        this.doNotAskAnymore = doNotAskAnymore ?? new List<string>();
        countLabel.Text = TextFormatter.FormatPhotos(pictures.Count);
        windowsMailButton.Visible = win10;
        ConvertRawEnabled = pictures.Any(p => p.PathExtensionOriginal.IsRaw());
        convertRawCheckBox.Visible = ConvertRawEnabled;
        convertRawCheckBox.Checked = ConvertRawEnabled;
        imageSizeComboBox.Items.Clear();
        foreach (JpegResizeOptions option in JpegResize.GetOptions())
            imageSizeComboBox.Items.Add(option);
        JpegResizeOptions chosen = JpegResize.GetOptions().FirstOrDefault(o => o.ToString() == resizeDefault) ?? JpegResize.GetOptions().FirstOrDefault(o => o.Web);
        imageSizeComboBox.SelectedItem = chosen;
        ResizeOptions = chosen;
        toTextBox.AutoCompleteCustomSource.AddRange(this.doNotAskAnymore.Where(a => !string.IsNullOrEmpty(a)).Distinct().ToArray());
        toTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
        toTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        imageSizeComboBox.SelectedIndexChanged += (s, e) => ResizeOptions = imageSizeComboBox.SelectedItem as JpegResizeOptions ?? ResizeOptions;
        convertRawCheckBox.CheckedChanged += (s, e) => ConvertRawEnabled = convertRawCheckBox.Checked;
        defaultMailButton.Click += (s, e) => Send(MailApp.Default);
        outlookButton.Click += (s, e) => Send(MailApp.Outlook);
        windowsMailButton.Click += (s, e) => Send(MailApp.Win10);
        sendButton.Click += (s, e) => Send(MailApp);
        cancelButton.Click += (s, e) => DialogResult = System.Windows.Forms.DialogResult.Cancel;
        addMessageLinkLabel.LinkClicked += (s, e) => messagePanel.Visible = true;
        hideMessageLinkLabel.LinkClicked += (s, e) => messagePanel.Visible = false;
    }

    private void Send(MailApp app)
    {
        MailApp = app;
        DialogResult = System.Windows.Forms.DialogResult.OK;
    }
}

namespace uCoreServices
{
    /// <summary>Hands a notice to the program's message hub (Messages), where views listening for its type take it.</summary>
    public sealed class Messenger
    {
        public static readonly Messenger Default = new Messenger();

        public void Send<TMessage>(TMessage message) => Calretec.BusinessLogic.Messages.Instance.Publish(message);
    }

    /// <summary>A failure of the program's own services that the user may answer by trying again.</summary>
    public class CoreException : Exception
    {
    }
}

/// <summary>The Flickr upload dialog over its task: set name, privacy and size go into the task on Publish.</summary>
internal sealed partial class FlickrShareForm
{
    /// <summary>Set when the user asked for the account settings instead of publishing.</summary>
    public bool AccountSettingsRequested;

    public void Setup(TaskFlickrShare task, WebAccountFlickr account)
    {
        shareTask = task;
        accountNameLabel.Text = account?.Username ?? string.Empty;
        setNameTextBox.Text = task.FlickAlbumName;
        setNameTextBox.Enabled = !task.NoSet;
        rawWarningLabel.Visible = task.RAWPresent;
        viewableByComboBox.Items.Clear();
        foreach (FlickrUploadPrivacy privacy in Enum.GetValues(typeof(FlickrUploadPrivacy)))
            viewableByComboBox.Items.Add(privacy);
        viewableByComboBox.SelectedItem = task.Privacy;
        photoSizeComboBox.SelectedIndex = ShareSizes.IndexOf(task.Resize);
        publishButton.Click += (s, e) =>
        {
            shareTask.FlickAlbumName = setNameTextBox.Text;
            if (viewableByComboBox.SelectedItem is FlickrUploadPrivacy chosen)
                shareTask.Privacy = chosen;
            shareTask.Resize = ShareSizes.ResizeOf(photoSizeComboBox.SelectedIndex, shareTask.Resize);
            DialogResult = System.Windows.Forms.DialogResult.OK;
        };
        cancelButton.Click += (s, e) => DialogResult = System.Windows.Forms.DialogResult.Cancel;
        changeAccountsButton.Click += (s, e) =>
        {
            AccountSettingsRequested = true;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        };
    }
}

/// <summary>The Google Photos upload dialog over its task: album title and size go into the task on Publish.</summary>
internal sealed partial class GooglePhotosShareForm
{
    /// <summary>Set when the user asked for the account settings instead of publishing.</summary>
    public bool AccountSettingsRequested;

    public void Setup(TaskGoogleShare task, WebAccountGoogle account)
    {
        shareTask = task;
        accountLabel.Text = account?.email ?? string.Empty;
        albumTitleTextBox.Text = task.FlickAlbumName;
        formatsLabel.Visible = task.GoogleIncompatibleFormatsPresent;
        photoSizeComboBox.SelectedIndex = ShareSizes.IndexOf(task.Resize);
        publishButton.Click += (s, e) =>
        {
            publishRequested = true;
            shareTask.FlickAlbumName = albumTitleTextBox.Text;
            shareTask.Resize = ShareSizes.ResizeOf(photoSizeComboBox.SelectedIndex, shareTask.Resize);
            DialogResult = System.Windows.Forms.DialogResult.OK;
        };
        cancelButton.Click += (s, e) => DialogResult = System.Windows.Forms.DialogResult.Cancel;
        changeAccountsButton.Click += (s, e) =>
        {
            AccountSettingsRequested = true;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        };
    }
}

/// <summary>The share dialogs' size list (Translate's order: web, optimized, actual size) against the task's resize value.</summary>
internal static class ShareSizes
{
    internal static int IndexOf(FlickrUploadResize resize)
    {
        switch (resize)
        {
            case FlickrUploadResize.Max1024:
                return 0;
            case FlickrUploadResize.Original:
                return 2;
            default:
                return 1;
        }
    }

    internal static FlickrUploadResize ResizeOf(int index, FlickrUploadResize current)
    {
        switch (index)
        {
            case 0:
                return FlickrUploadResize.Max1024;
            case 1:
                return current == FlickrUploadResize.Max1024 || current == FlickrUploadResize.Original ? FlickrUploadResize.Max2048 : current;
            case 2:
                return FlickrUploadResize.Original;
            default:
                return current;
        }
    }
}
