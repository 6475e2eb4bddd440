/*
 * Keeps a shared catalog of icons for each collection type in three static tables: a large bitmap
 * from the image resources, a small bitmap drawn from an icon-font glyph, and the glyph and font
 * pair itself. The private constructor fills these tables when the static instance field is
 * initialized, so the first use of the type builds them all. One drawing helper turns text, font,
 * pixel size, side and colour into a centred bitmap, and it also makes the badge and caption
 * images. Other fixed images are loaded from files beside the executable.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using uCoreServices.TreeView;
using uPhoto;
using uPhoto.Controls;

internal sealed partial class IconCatalog
{
    private IconCatalog()
    {
        // The tables are created here and not by field initializers. Because instance is the first
        // static field, this constructor runs before any later static initializer, so an
        // initializer on these fields would run afterwards and replace the filled tables.
        IconCatalog.iconsByType = new Dictionary<CollectionType, Bitmap>();
        IconCatalog.smallIconsByType = new Dictionary<CollectionType, Bitmap>();
        IconCatalog.viewsByType = new Dictionary<CollectionType, KeyPair>();
        // None gets only a large icon, so the small-icon table and the glyph table have no entry
        // for it.
        IconCatalog.iconsByType.Add(CollectionType.None, AppIcons.fba());
        // Each call adds the type to all three tables, and Dictionary.Add throws on a key that is
        // already present, so each type may be registered only once.
        IconCatalog.edo(CollectionType.Photos, "pictures", FontNames.bts, "picturesBig");
        IconCatalog.edo(CollectionType.Albums, "albums", FontNames.btr, "albums");
        IconCatalog.edo(CollectionType.Backup, "backup", FontNames.btr, "backup");
        IconCatalog.edo(CollectionType.Calendar, "calendar", FontNames.btr, "calendarBigFull");
        IconCatalog.edo(CollectionType.Faces, "people", FontNames.btr, "faces");
        IconCatalog.edo(CollectionType.OpenedFolder, "files", FontNames.btr, "dataFolderBig");
        // OpenedFolder and Folder share the "files" glyph and differ only in their big icon.
        IconCatalog.edo(CollectionType.Folder, "files", FontNames.btr, "picturesFileBig");
        IconCatalog.edo(CollectionType.Trash, "trash", FontNames.btr, "trashBig");
        IconCatalog.edo(CollectionType.Places, "places", FontNames.btr, "gps");
        IconCatalog.edo(CollectionType.Email, "conversation", FontNames.btr, "email");
        IconCatalog.edo(CollectionType.Safes, "protectedPhotos", FontNames.btw, "safe");
        IconCatalog.edo(CollectionType.YearCollection, "yearCollection", FontNames.btr, "year");
        IconCatalog.edo(CollectionType.MonthCollection, "monthCollection", FontNames.btr, "month");
        IconCatalog.edo(CollectionType.MonthSummary, "monthSummary", FontNames.btr, "monthSummary");
        IconCatalog.edo(CollectionType.Flagged, "tags", FontNames.btr, "tags");
        IconCatalog.edo(CollectionType.DayCollection, "dayCollection", FontNames.btr, "today");
        // These three reuse the month, day and year collection glyphs, so their small icons match
        // those types and only their large icons differ.
        IconCatalog.edo(CollectionType.CountryCollection, "monthCollection", FontNames.btr, "country");
        IconCatalog.edo(CollectionType.CityCollection, "dayCollection", FontNames.btr, "city");
        IconCatalog.edo(CollectionType.LocationCollection, "yearCollection", FontNames.btr, "location");
        IconCatalog.edo(CollectionType.WeekCollection, "weekCollection", FontNames.btr, "week");
        IconCatalog.edo(CollectionType.InternetComputer, "computerInternet", FontNames.btr, "computerInternet");
        IconCatalog.edo(CollectionType.ConnectedComputer, "connectedComputer", FontNames.btr, "connComp");
        IconCatalog.edo(CollectionType.Computer, "computer", FontNames.btr, "computer");
        // RemoteComputer shares both its glyph and its large icon with ConnectedComputer, just as
        // Gadget and UsbStorage share theirs with each other.
        IconCatalog.edo(CollectionType.RemoteComputer, "connectedComputer", FontNames.btr, "connComp");
        IconCatalog.edo(CollectionType.Gadget, "usbConnectedComputer", FontNames.btr, "usbDevice");
        IconCatalog.edo(CollectionType.UsbStorage, "usbConnectedComputer", FontNames.btr, "usbDevice");
        IconCatalog.edo(CollectionType.iPhone, "iPhone", FontNames.btr, "usbDevice");
        IconCatalog.edo(CollectionType.Drive, "hardDisk", FontNames.btk, "hardDisk");
        IconCatalog.edo(CollectionType.Year, "year", FontNames.btr, "year");
        IconCatalog.edo(CollectionType.Month, "month", FontNames.btr, "month");
        IconCatalog.edo(CollectionType.Week, "week", FontNames.btr, "week");
        IconCatalog.edo(CollectionType.Today, "today", FontNames.btr, "today");
        IconCatalog.edo(CollectionType.Weekday, "weekday", FontNames.btr, "weekday");
        IconCatalog.edo(CollectionType.PlacesCountry, "placesCountry", FontNames.btr, "placesCountry");
        IconCatalog.edo(CollectionType.Country, "country", FontNames.btr, "country");
        IconCatalog.edo(CollectionType.CountryState, "countryState", FontNames.btr, "countryState");
        IconCatalog.edo(CollectionType.State, "states_name", FontNames.btr, "states_name");
        IconCatalog.edo(CollectionType.City, "theCity_name", FontNames.btr, "theCity_name");
        IconCatalog.edo(CollectionType.Album, "userCollection", FontNames.btr, "usercollection");
        IconCatalog.edo(CollectionType.Favorites, "favourite", FontNames.btr, "favouritesBig");
        IconCatalog.edo(CollectionType.Rating, "rating", FontNames.btr, "favouritesBig");
    }

    /// <summary>
    /// Static initializers run in textual order, so this one runs the constructor before TitleIcon
    /// and the file-loaded images below. The constructor therefore must not read those fields,
    /// which are still null at that point.
    /// </summary>
    private static readonly IconCatalog instance = new IconCatalog();

    public static Bitmap TitleIcon = IconCatalog.edo("Windows 11", FontNames.btr, 20, FontManager.ScaleInteger(40), Color.Black);

    /// <summary>
    /// Instance bitmaps such as this one are created before the constructor body runs, each time an
    /// IconCatalog is constructed.
    /// </summary>
    public Bitmap LargeThumbnail = IconCatalog.edo("paperboat", FontNames.btr, 200, BasicConstant.ThumbnailSize, Color.Black);

    /// <summary>
    /// Image.FromFile reads this from the startup folder during type initialization. A missing or
    /// unreadable file throws there and makes the type initializer fail, and GDI+ keeps the file
    /// locked while the bitmap is alive.
    /// </summary>
    public static Bitmap AppIconLarge = (Bitmap)Image.FromFile(Path.Combine(Application.StartupPath, "Crypto4Net.JPG"));

    public static Bitmap AppIconSmall = (Bitmap)Image.FromFile(Path.Combine(Application.StartupPath, "Crypto4Net.JPG"));

    public static Bitmap StartIcon = (Bitmap)Image.FromFile(Path.Combine(Application.StartupPath, "about.jpg"));

    public static Bitmap StopIcon = (Bitmap)Image.FromFile(Path.Combine(Application.StartupPath, "header-icon.png"));

    public static Bitmap CaptionIcon = IconCatalog.edo("See More...", FontNames.btr, 12, FontManager.ScaleInteger(16), Color.Black);

    public static Bitmap PlaceholderImage = IconCatalog.edo("Preview", FontNames.btr, 68, FontManager.ScaleInteger(100), Color.Gray);

    public static Bitmap ThumbnailIcon = IconCatalog.edo("pictures", FontNames.btr, 200, BasicConstant.ThumbnailSize, Color.Black);

    public Bitmap SmallBadge = IconCatalog.edo("Albums", FontNames.btr, 12, FontManager.ScaleInteger(20), Color.Black);

    public Bitmap SelectedBadge = IconCatalog.edo("Places", FontNames.bts, 12, FontManager.ScaleInteger(20), Color.Black);

    public Bitmap HoverBadge = IconCatalog.edo("People", FontNames.btr, 12, FontManager.ScaleInteger(20), Color.Black);

    public Bitmap DefaultBadge = IconCatalog.edo("pictures", FontNames.btr, 12, FontManager.ScaleInteger(20), Color.Black);

    /// <summary>
    /// Returns the one catalog; the first call runs the type initializer that fills the tables.
    /// </summary>
    internal static IconCatalog edo() => IconCatalog.instance;

    /// <summary>
    /// Registers a collection type: its large icon from the image resources, its small icon drawn
    /// from the glyph in the given icon font, and the glyph and font pair the views draw with.
    /// </summary>
    private static void edo(CollectionType type, string glyph, string fontName, string largeIconName)
    {
        IconCatalog.iconsByType.Add(type, ImageResources.Get(largeIconName));
        // Small icons draw the glyph at 12 pixels on a square whose side comes from
        // FontManager.ScaleInteger(16), so the side can follow scaling while the glyph height
        // stays fixed.
        IconCatalog.smallIconsByType.Add(type, IconCatalog.edo(glyph, fontName, 12, FontManager.ScaleInteger(16), Color.Black));
        // Keeps the glyph in Key and the font name in Secret, so the same glyph can be redrawn at
        // any size.
        IconCatalog.viewsByType.Add(type, new KeyPair { Key = glyph, Secret = fontName });
    }

    /// <summary>
    /// Draws the text in the font, fontSize pixels high, centred on a transparent square bitmap of
    /// the given side.
    /// </summary>
    private static Bitmap edo(string text, string fontName, int fontSize, int size, Color color)
    {
        // The caller owns the returned bitmap; only the Graphics, Font, brush and format are
        // disposed here. GraphicsUnit.Pixel makes fontSize a height in pixels rather than in
        // points.
        Bitmap bitmap = new Bitmap(size, size);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        using (Font font = new Font(fontName, fontSize, FontStyle.Regular, GraphicsUnit.Pixel))
        using (SolidBrush brush = new SolidBrush(color))
        using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
        {
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // The layout rectangle is the whole square; with the default StringFormat flags, text
            // wider than the square wraps, and anything outside it is clipped.
            graphics.DrawString(text, font, brush, new RectangleF(0, 0, size, size), format);
        }
        return bitmap;
    }

    private static Dictionary<CollectionType, Bitmap> iconsByType;

    private static Dictionary<CollectionType, Bitmap> smallIconsByType;

    /// <summary>
    /// Internal, unlike the two bitmap tables, so other code in the assembly can read the glyph and
    /// font pairs directly.
    /// </summary>
    internal static Dictionary<CollectionType, KeyPair> viewsByType;
}
