/*
 * Gives the forms typed access to named images, icons and one setting. Every image accessor goes
 * through ImageResources, which asks one shared ResourceManager for the named entry and turns each
 * kind of failure into null, so callers must allow for a null image. Properties and methods alike
 * repeat the lookup on every access, and nothing here keeps an image between calls. Several
 * classes share the name Resources in different namespaces, and two of them read the same Warning
 * entry. Settings stands apart: it exposes one application-scoped value through the settings base
 * class.
 */
using System.Configuration;
using System.Drawing;
using System.Resources;
using Calretec.UI.Theme;

// The forms' image resources (the .resx files and their images are not in the tree) and the
// scrambled resource accessors that reach them. Every image is looked up by name in the
// program's image resources; a missing one is null.

internal static class ImageResources
{
	/// <summary>
	/// Reads the uPhoto.Images resources embedded in this assembly. This one instance serves every
	/// accessor in the file and is created when the class is first used.
	/// </summary>
	private static readonly ResourceManager manager = new ResourceManager("uPhoto.Images", typeof(ImageResources).Assembly);

	/// <summary>
	/// Returns null in three cases: no resource file of this base name is found (the exception
	/// below), no entry has this name, or the entry is not a Bitmap (the as cast). Any other
	/// exception from the lookup reaches the caller.
	/// </summary>
	internal static Bitmap Get(string name)
	{
		try
		{
			return manager.GetObject(name) as Bitmap;
		}
		catch (MissingManifestResourceException)
		{
			return null;
		}
	}

	/// <summary>
	/// Uses the same lookup and null rules as Get, but for Icon entries, so a Bitmap stored under
	/// the name gives null here.
	/// </summary>
	internal static Icon GetIcon(string name)
	{
		try
		{
			return manager.GetObject(name) as Icon;
		}
		catch (MissingManifestResourceException)
		{
			return null;
		}
	}
}

/// <summary>
/// Each property access runs a new lookup, so reading album twice asks the resource manager twice.
/// </summary>
internal static class Resources
{
	internal static Bitmap album => ImageResources.Get("album");
	internal static Bitmap folder => ImageResources.Get("folder");
	internal static Bitmap live_album => ImageResources.Get("live_album");
	internal static Bitmap smart_album => ImageResources.Get("smart_album");
	internal static Bitmap calretec_md => ImageResources.Get("calretec_md");
	internal static Bitmap ce_normal => ImageResources.Get("ce_normal");
	internal static Bitmap ce_hover => ImageResources.Get("ce_hover");
	internal static Bitmap info_normal => ImageResources.Get("info_normal");
	internal static Bitmap info_pressed => ImageResources.Get("info_pressed");
	internal static Bitmap search => ImageResources.Get("search");
}

/// <summary>
/// Follows the same pattern as Resources above, each property forwarding its own name to
/// ImageResources.Get.
/// </summary>
internal static class R
{
	internal static Bitmap EventName_Edit => ImageResources.Get("EventName_Edit");
	internal static Bitmap MCIcon_Blueray => ImageResources.Get("MCIcon_Blueray");
	internal static Bitmap MCIcon_CD => ImageResources.Get("MCIcon_CD");
	internal static Bitmap MCIcon_Flash => ImageResources.Get("MCIcon_Flash");
	internal static Bitmap MCIcon_Nikon => ImageResources.Get("MCIcon_Nikon");
	internal static Bitmap MCIcon_SD => ImageResources.Get("MCIcon_SD");
	internal static Bitmap Panel_Bottom_Background => ImageResources.Get("Panel_Bottom_Background");
	internal static Bitmap Panel_Top_Background => ImageResources.Get("Panel_Top_Background");
}

/// <summary>Horizontal scroll bar skin images (WButton's scroll bar in WUI.cs).</summary>
internal static class jg
{
	/// <summary>
	/// Each call runs a new lookup, and callers get null for any name the resources lack.
	/// </summary>
	internal static Bitmap ilt() => ImageResources.Get("HBarTrack");
	internal static Bitmap buj() => ImageResources.Get("HBarLeftCap");
	internal static Bitmap buk() => ImageResources.Get("HBarLeftCapPressed");
	internal static Bitmap bul() => ImageResources.Get("HBarRightCap");
	internal static Bitmap bum() => ImageResources.Get("HBarRightCapPressed");
	internal static Bitmap buo() => ImageResources.Get("HBarKnob");
	internal static Bitmap bun() => ImageResources.Get("HBarKnobLeft");
	internal static Bitmap bup() => ImageResources.Get("HBarKnobRight");
}

/// <summary>Preview images of the thumbnail settings page, one per info panel.</summary>
internal static class md
{
	internal static Bitmap ctq() => ImageResources.Get("Settings_Thumb_Panel6");
	internal static Bitmap ctr() => ImageResources.Get("Settings_Thumb_Caption");
	internal static Bitmap cts() => ImageResources.Get("Settings_Thumb_Filename");
	internal static Bitmap ctt() => ImageResources.Get("Settings_Thumb_Base");
	internal static Bitmap ctu() => ImageResources.Get("Settings_Thumb_Keywords");
	internal static Bitmap ctv() => ImageResources.Get("Settings_Thumb_Rating");
	internal static Bitmap ctw() => ImageResources.Get("Settings_Thumb_Date");
}

/// <summary>Header image of the e-mail dialog.</summary>
internal static class ImageProvider
{
	internal static Bitmap cwr() => ImageResources.Get("EmailHeader");
}

/// <summary>Warning icon of the delete confirmation.</summary>
internal static class gw
{
	internal static Bitmap blj() => ImageResources.Get("DeleteWarning");
}

/// <summary>Background of the duplicates sorting bar (ucSortingBar).</summary>
internal static class em
{
	internal static Bitmap iit() => ImageResources.Get("SortingBarBackground");
}

/// <summary>Map-pin icon of the GPS condition's pick button.</summary>
internal static class jm
{
	internal static Bitmap bwa() => ImageResources.Get("PickPoint");
}

/// <summary>
/// Unlike the classes of properties, these are methods, and each call looks the image up again.
/// </summary>
internal static class SkinImages
{
	internal static Bitmap VBarKnob() => ImageResources.Get("VBarKnob");
	internal static Bitmap VBarKnobTop() => ImageResources.Get("VBarKnobTop");
	internal static Bitmap VBarKnobBottom() => ImageResources.Get("VBarKnobBottom");
}

/// <summary>The colour palette of the WinForms controls.</summary>
internal static class Skin
{
	/// <summary>
	/// One palette is shared by every caller. The field is neither readonly nor a property, so any
	/// assignment replaces it for all of them.
	/// </summary>
	internal static ColorPalette ctx = new ColorPalette();
}

internal static class KeywordIcons
{
	internal static Bitmap Bolt => ImageResources.Get("KeywordBolt");
	internal static Bitmap Star => ImageResources.Get("KeywordStar");
}

internal static class ImagesFactory
{
	internal static Bitmap UnderConstructionImage => ImageResources.Get("UnderConstruction");
}

internal static class Shared
{
	/// <summary>
	/// Because this class is nested, callers write Shared.Resources, and it stays a separate type
	/// from the global Resources above.
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap WESTERN_BUTTON => ImageResources.Get("WESTERN_BUTTON");
		internal static Bitmap WESTERN_BUTTON_DOWN => ImageResources.Get("WESTERN_BUTTON_DOWN");
	}
}

internal static class AppIcons
{
	/// <summary>
	/// This is the only accessor that reads an Icon, through GetIcon. fba reads a Bitmap entry
	/// under a different name.
	/// </summary>
	internal static Icon idb() => ImageResources.GetIcon("AppIcon");
	internal static Bitmap fba() => ImageResources.Get("AppIconBitmap");
}

namespace uPhoto.Properties
{
	/// <summary>
	/// This class and the global Resources are separate types. Which one a caller gets depends on
	/// its namespace and using directives.
	/// </summary>
	internal static class Resources
	{
		/// <summary>
		/// Reads the same Warning entry as Calretec.UI.Properties.Resources.Warning.
		/// </summary>
		internal static Bitmap Warning => ImageResources.Get("Warning");
		internal static Bitmap _164handshake => ImageResources.Get("_164handshake");
		internal static Bitmap apps => ImageResources.Get("apps");
		internal static Bitmap brush => ImageResources.Get("brush");
		internal static Bitmap dialog24x24 => ImageResources.Get("dialog24x24");
		internal static Bitmap download24x24 => ImageResources.Get("download24x24");
		internal static Bitmap locale => ImageResources.Get("locale");
		internal static Bitmap raw24x24 => ImageResources.Get("raw24x24");
		internal static Bitmap settings => ImageResources.Get("settings");
		internal static Bitmap thumbnails24x24 => ImageResources.Get("thumbnails24x24");
		internal static Bitmap SelectedLCD => ImageResources.Get("SelectedLCD");
		internal static Bitmap Settings_Info_SelectedAppears => ImageResources.Get("Settings_Info_SelectedAppears");
		internal static Bitmap Settings_Info_SelectedBasic => ImageResources.Get("Settings_Info_SelectedBasic");
		internal static Bitmap Settings_Info_SelectedFaces => ImageResources.Get("Settings_Info_SelectedFaces");
		internal static Bitmap Settings_Info_SelectedKeywords => ImageResources.Get("Settings_Info_SelectedKeywords");
		internal static Bitmap Settings_Info_SelectedPet => ImageResources.Get("Settings_Info_SelectedPet");
		internal static Bitmap RestartRequired => ImageResources.Get("RestartRequired");
		internal static Bitmap support16 => ImageResources.Get("support16");
		internal static Bitmap support_disabled16 => ImageResources.Get("support_disabled16");
		internal static Bitmap ProgressBarBackground => ImageResources.Get("ProgressBarBackground");
		internal static Bitmap ProgressBarProgress => ImageResources.Get("ProgressBarProgress");
		internal static Bitmap SmallButton => ImageResources.Get("SmallButton");
		internal static Bitmap SmallButtonHovered => ImageResources.Get("SmallButtonHovered");
		internal static Bitmap EAN => ImageResources.Get("EAN");
	}
}

namespace Calretec.Properties
{
	internal static class Resources
	{
		internal static Bitmap AboutBackground => ImageResources.Get("AboutBackground");
		internal static Bitmap UpdatePanelBackground => ImageResources.Get("UpdatePanelBackground");
		internal static Bitmap WarningPanelBackground => ImageResources.Get("WarningPanelBackground");
	}
}

namespace Calretec.UI.Properties
{
	internal static class Resources
	{
		internal static Bitmap Overwrite => ImageResources.Get("Overwrite");
		internal static Bitmap Warning => ImageResources.Get("Warning");
		internal static Bitmap FaceItemBackImage => ImageResources.Get("FaceItemBackImage");
		internal static Bitmap FaceItemSelectedBackImage => ImageResources.Get("FaceItemSelectedBackImage");
		internal static Bitmap FaceItemsBarDividerImage => ImageResources.Get("FaceItemsBarDividerImage");
	}

	/// <summary>
	/// Exposes its value through the ApplicationSettingsBase indexer. Because the setting is
	/// application-scoped, it is read-only at run time and falls back to its DefaultSettingValue
	/// when the configuration gives none.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized marks the instance so that its property access is serialized and returns
		/// the same object, which is why the cast succeeds. Every caller shares this instance
		/// through Default.
		/// </summary>
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default => defaultInstance;

		/// <summary>Put between the names of the safes in a list.</summary>
		[ApplicationScopedSetting]
		[DefaultSettingValue(", ")]
		public string Safe_Splitter => (string)this["Safe_Splitter"];
	}
}

namespace Calretec.WinUI.Properties
{
	internal static class Resources
	{
		internal static Bitmap bulb => ImageResources.Get("bulb");
	}
}
