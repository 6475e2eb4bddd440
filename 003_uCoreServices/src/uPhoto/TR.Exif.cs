/*
 * Supplies display texts for EXIF tag values and descriptions. Each expression-bodied property
 * calls TR.Translate again on every read, passing its key and an English fallback, so nothing is
 * cached.
 */
namespace uPhoto
{
    // Texts of the EXIF tag collection and tag descriptions that the translation tables lack;
    // written as TR.cs writes its Exif texts (key, English fallback).
    public partial class TR
    {
        public static string Exif_Ycc => TR.Translate("Exif_Ycc", "Ycc");
        public static string Exif_R => TR.Translate("Exif_R", "R");
        public static string Exif_G => TR.Translate("Exif_G", "G");
        public static string Exif_B => TR.Translate("Exif_B", "B");
        /// <summary>
        /// Exif_B1 has its own key but the same English fallback as Exif_B, so both show "B" until
        /// a translation gives Exif_B1 a different text.
        /// </summary>
        public static string Exif_B1 => TR.Translate("Exif_B1", "B");

        public partial class Exif
        {
            /// <summary>
            /// Keys in the nested Exif class carry an "Exif." prefix, unlike the top-level Exif_
            /// keys above, so the two groups never share a key.
            /// </summary>
            public static string DSC => TR.Translate("Exif.DSC", "DSC");
            public static string FlashPix_Format_Version_1_0_or_later => TR.Translate("Exif.FlashPix_Format_Version_1_0_or_later", "FlashPix Format Version 1.0 or later");
            public static string information => TR.Translate("Exif.information", "information");
            public static string Component_0_is_excluded => TR.Translate("Exif.Component_0_is_excluded", "Component 0 is excluded");
            public static string HDR => TR.Translate("Exif.HDR", "HDR");
            public static string Golf => TR.Translate("Exif.Golf", "Golf");
            public static string Resize => TR.Translate("Exif.Resize", "Resize");
            public static string Duplicate => TR.Translate("Exif.Duplicate", "Duplicate");
            public static string Fisheye => TR.Translate("Exif.Fisheye", "Fisheye");
        }
    }
}
