/*
 * Holds get-only static string properties in nested classes of TR: Tags, Thumbview, Timeline,
 * Toolbar, Tooltips and Tree. Each getter passes two f.bg results to Translate and returns
 * Translate's value as is. Nothing here stores state, so every read runs both f.bg calls and then
 * Translate again, with the first argument evaluated before the second as C# requires. The pair of
 * integer literals is the only data that sets one entry apart from another. Some second literals
 * recur across entries and across classes, which ties those entries together when such a literal
 * is edited.
 */
using System;

namespace uPhoto {
    public partial class TR {
        public partial class Tags {
            /// <summary>
            /// Each property calls ju with two values from f.bg and returns the result. The getter
            /// runs again on every read, so nothing is cached here. The integer literals are the
            /// only thing that distinguishes one entry from another: changing one silently changes
            /// which text this property yields.
            /// </summary>
            public static string YCbCrPositioning { get { return Translate(f.bg(-767746465), f.bg(-767747661)); } }
            /// <summary>
            /// The property name plays no part in the result, because only the two literals reach
            /// f.bg. Renaming ResolutionUnit changes how callers refer to it but not the text it
            /// returns. Editing either literal changes the text without any compile error.
            /// </summary>
            public static string ResolutionUnit { get { return Translate(f.bg(-767747671), f.bg(-767747697)); } }
            /// <summary>
            /// To add an entry by copying a line such as this one, replace both literals. If either
            /// is left as copied, the new property passes the same argument to f.bg as the line it
            /// came from, and the two entries are tied together for that argument.
            /// </summary>
            public static string TransferFunction { get { return Translate(f.bg(-767747591), f.bg(-767747619)); } }
            /// <summary>
            /// ColorSpace and _ColorSpace look alike but share neither literal: this one passes
            /// -767747787 and -767747793, and _ColorSpace passes -767757217 and -767756362. They
            /// can therefore return different text and must be edited separately.
            /// </summary>
            public static string ColorSpace { get { return Translate(f.bg(-767747787), f.bg(-767747793)); } }
            /// <summary>
            /// Each read calls f.bg twice and then Translate. Code that reads a property inside a
            /// loop repeats that work on every pass. Holding the result in a local avoids the
            /// repeat, but the local does not pick up any later change in what Translate returns.
            /// </summary>
            public static string ExposureProgram { get { return Translate(f.bg(-767747839), f.bg(-767747740)); } }
            /// <summary>
            /// ISOSpeedRatings and _ISO_speed have no literal in common (second literals -767747918
            /// and -767756640). This differs from the exposure-time, f-number and aperture pairs
            /// further down, which do share a second literal.
            /// </summary>
            public static string ISOSpeedRatings { get { return Translate(f.bg(-767747745), f.bg(-767747918)); } }
            /// <summary>
            /// The second literal -767747966 is also passed by _Metering_mode, so changing it here
            /// alters both properties. _Metering_mode keeps its own first literal, so the two are
            /// still separate entries.
            /// </summary>
            public static string MeteringMode { get { return Translate(f.bg(-767747926), f.bg(-767747966)); } }
            public static string LightSource { get { return Translate(f.bg(-767747842), f.bg(-767747863)); } }
            /// <summary>
            /// The second argument here is the same literal as in _Flash. Both properties depend on
            /// it together, so edit them as a pair.
            /// </summary>
            public static string Flash { get { return Translate(f.bg(-767747900), f.bg(-767698081)); } }
            /// <summary>
            /// Nothing in these getters catches exceptions. Anything thrown by f.bg or Translate
            /// leaves the property read unchanged and reaches whoever accessed the property.
            /// </summary>
            public static string SubjectArea { get { return Translate(f.bg(-767748043), f.bg(-767748052)); } }
            public static string FocalPlaneResolutionUnit { get { return Translate(f.bg(-767748069), f.bg(-767747993)); } }
            public static string SubjectLocation { get { return Translate(f.bg(-767748027), f.bg(-767747144)); } }
            public static string SensingMethod { get { return Translate(f.bg(-767747181), f.bg(-767747192)); } }
            public static string CustomRendered { get { return Translate(f.bg(-767747099), f.bg(-767747109)); } }
            public static string ExposureMode { get { return Translate(f.bg(-767747275), f.bg(-767747283)); } }
            /// <summary>
            /// The second argument is shared with _White_balance. Keep the two in step.
            /// </summary>
            public static string WhiteBalance { get { return Translate(f.bg(-767747303), f.bg(-767747215)); } }
            /// <summary>
            /// FocalLengthIn35mmFilm, FocalLength and _Focal_length pass three different second
            /// literals (-767747254, -767760895, -767756453). None of the three is tied to another
            /// through that argument.
            /// </summary>
            public static string FocalLengthIn35mmFilm { get { return Translate(f.bg(-767747219), f.bg(-767747254)); } }
            /// <summary>
            /// The second argument is also used by SceneType, so both rely on the same value.
            /// </summary>
            public static string SceneCaptureType { get { return Translate(f.bg(-767747413), f.bg(-767747441)); } }
            public static string Contrast { get { return Translate(f.bg(-767747332), f.bg(-767702753)); } }
            /// <summary>
            /// The getters keep no fields and no locals beyond the call, so concurrent reads share
            /// nothing in this code. Any interaction between them can come only from f.bg or
            /// Translate.
            /// </summary>
            public static string Saturation { get { return Translate(f.bg(-767747352), f.bg(-767747390)); } }
            public static string Sharpness { get { return Translate(f.bg(-767747533), f.bg(-767747540)); } }
            public static string SubjectDistanceRange { get { return Translate(f.bg(-767747556), f.bg(-767747460)); } }
            /// <summary>
            /// GPSDifferential is declared among the exposure values rather than with the other GPS
            /// entries. Declaration order inside the class has no effect on any result, since each
            /// getter stands alone. Entries can be reordered or grouped freely without changing
            /// what they return.
            /// </summary>
            public static string GPSDifferential { get { return Translate(f.bg(-767747503), f.bg(-767760972)); } }
            public static string ShutterSpeedValue { get { return Translate(f.bg(-767761006), f.bg(-767760905)); } }
            public static string BrightnessValue { get { return Translate(f.bg(-767760925), f.bg(-767702732)); } }
            public static string ExposureBiasValue { get { return Translate(f.bg(-767760954), f.bg(-767761093)); } }
            /// <summary>
            /// JPEGInterchangeFormat and JPEGInterchangeFormatLength are separate entries with no
            /// literal in common. The shared prefix of their names links them only for readers, not
            /// in the values passed to Translate.
            /// </summary>
            public static string JPEGInterchangeFormat { get { return Translate(f.bg(-767761129), f.bg(-767761036)); } }
            public static string JPEGInterchangeFormatLength { get { return Translate(f.bg(-767761043), f.bg(-767761228)); } }
            /// <summary>
            /// XResolution, YResolution and _Resolution each have their own pair of literals.
            /// _Resolution passes -767757931 and -767757940 and reuses neither of these, so it does
            /// not follow an edit made here.
            /// </summary>
            public static string XResolution { get { return Translate(f.bg(-767761235), f.bg(-767761276)); } }
            public static string YResolution { get { return Translate(f.bg(-767761153), f.bg(-767761194)); } }
            public static string WhitePoint { get { return Translate(f.bg(-767761202), f.bg(-767761352)); } }
            public static string PrimaryChromaticities { get { return Translate(f.bg(-767761381), f.bg(-767761288)); } }
            public static string YCbCrCoefficients { get { return Translate(f.bg(-767761338), f.bg(-767760453)); } }
            public static string ReferenceBlackWhite { get { return Translate(f.bg(-767760396), f.bg(-767760425)); } }
            public static string CompressedBitsPerPixel { get { return Translate(f.bg(-767760602), f.bg(-767760636)); } }
            /// <summary>
            /// The second argument is shared with _Exposure_time.
            /// </summary>
            public static string ExposureTime { get { return Translate(f.bg(-767760519), f.bg(-767760559)); } }
            /// <summary>
            /// The second argument is shared with _F_number.
            /// </summary>
            public static string FNumber { get { return Translate(f.bg(-767760563), f.bg(-767760712)); } }
            /// <summary>
            /// The second argument is shared with _Aperture.
            /// </summary>
            public static string ApertureValue { get { return Translate(f.bg(-767760725), f.bg(-767717663)); } }
            /// <summary>
            /// MaxApertureValue passes -767760668 as its second argument, not the -767717663 shared
            /// by ApertureValue and _Aperture. Changing that shared literal leaves this property as
            /// it is.
            /// </summary>
            public static string MaxApertureValue { get { return Translate(f.bg(-767760768), f.bg(-767760668)); } }
            public static string SubjectDistance { get { return Translate(f.bg(-767760680), f.bg(-767760833)); } }
            public static string FocalLength { get { return Translate(f.bg(-767760874), f.bg(-767760895)); } }
            public static string FlashEnergy { get { return Translate(f.bg(-767760775), f.bg(-767760816)); } }
            /// <summary>
            /// FocalPlaneXResolution and FocalPlaneYResolution differ in both literals. Swapping
            /// the pairs between the two lines would swap what the properties return, and the
            /// compiler would report nothing.
            /// </summary>
            public static string FocalPlaneXResolution { get { return Translate(f.bg(-767760817), f.bg(-767762004)); } }
            public static string FocalPlaneYResolution { get { return Translate(f.bg(-767762033), f.bg(-767761940)); } }
            public static string ExposureIndex { get { return Translate(f.bg(-767761969), f.bg(-767762140)); } }
            public static string DigitalZoomRatio { get { return Translate(f.bg(-767762159), f.bg(-767762059)); } }
            public static string GainControl { get { return Translate(f.bg(-767762070), f.bg(-767762107)); } }
            /// <summary>
            /// The second arguments of GPSLatitude, GPSLongitude and GPSAltitude are reused by
            /// _Latitude, _Longitude and _Altitude.
            /// </summary>
            public static string GPSLatitude { get { return Translate(f.bg(-767762256), f.bg(-767762261)); } }
            public static string GPSLongitude { get { return Translate(f.bg(-767762278), f.bg(-767762190)); } }
            public static string GPSAltitude { get { return Translate(f.bg(-767762206), f.bg(-767762211)); } }
            /// <summary>
            /// GPSTimeStamp and GPSDateStamp use unrelated literals (second literals -767762396 and
            /// -767760361). Each returns its own text, and editing one has no effect on the other.
            /// </summary>
            public static string GPSTimeStamp { get { return Translate(f.bg(-767762228), f.bg(-767762396)); } }
            public static string GPSDOP { get { return Translate(f.bg(-767762409), f.bg(-767762427)); } }
            public static string GPSSpeed { get { return Translate(f.bg(-767762311), f.bg(-767762347)); } }
            public static string GPSTrack { get { return Translate(f.bg(-767762359), f.bg(-767761499)); } }
            public static string GPSImgDirection { get { return Translate(f.bg(-767761511), f.bg(-767761412)); } }
            public static string GPSDestLatitude { get { return Translate(f.bg(-767761451), f.bg(-767761464)); } }
            public static string GPSDestLongitude { get { return Translate(f.bg(-767761622), f.bg(-767761650)); } }
            public static string GPSDestBearing { get { return Translate(f.bg(-767761567), f.bg(-767761593)); } }
            public static string GPSDestDistance { get { return Translate(f.bg(-767761736), f.bg(-767761761)); } }
            /// <summary>
            /// Inside Tags, the simple name DateTime now resolves to this string property rather
            /// than to the System.DateTime type brought in by the using directive. Code placed in
            /// Tags that needs the type must write System.DateTime in full.
            /// </summary>
            public static string DateTime { get { return Translate(f.bg(-767761679), f.bg(-767761683)); } }
            /// <summary>
            /// ImageDescription and Image_Description are two distinct properties: this one passes
            /// -767761700 and -767761872, and Image_Description passes -767757151 and -767757182.
            /// Callers must pick the one whose text they need.
            /// </summary>
            public static string ImageDescription { get { return Translate(f.bg(-767761700), f.bg(-767761872)); } }
            /// <summary>
            /// Make and Model share no literal with _Device_make or _Device_model. Their four
            /// second literals (-767761890, -767761836, -767756388, -767756317) are all different,
            /// so each of the four properties is edited on its own.
            /// </summary>
            public static string Make { get { return Translate(f.bg(-767761874), f.bg(-767761890)); } }
            public static string Model { get { return Translate(f.bg(-767761817), f.bg(-767761836)); } }
            /// <summary>
            /// The second literal -767758930 is reused by _Software_used, so editing it here also
            /// changes that property. ThumbnailSoftware does not pass it.
            /// </summary>
            public static string Software { get { return Translate(f.bg(-767758926), f.bg(-767758930)); } }
            /// <summary>
            /// Artist and _Artist are independent: their second literals are -767758968 and
            /// -767756712, so changing one leaves the other's text alone.
            /// </summary>
            public static string Artist { get { return Translate(f.bg(-767758950), f.bg(-767758968)); } }
            public static string Copyright { get { return Translate(f.bg(-767758889), f.bg(-767758912)); } }
            public static string RelatedSoundFile { get { return Translate(f.bg(-767759045), f.bg(-767759073)); } }
            public static string DateTimeOriginal { get { return Translate(f.bg(-767758988), f.bg(-767759000)); } }
            public static string DateTimeDigitized { get { return Translate(f.bg(-767759176), f.bg(-767759203)); } }
            public static string SubSecTime { get { return Translate(f.bg(-767759124), f.bg(-767759162)); } }
            public static string SubSecTimeOriginal { get { return Translate(f.bg(-767759300), f.bg(-767759330)); } }
            public static string SubSecTimeDigitized { get { return Translate(f.bg(-767759244), f.bg(-767759273)); } }
            public static string ImageUniqueID { get { return Translate(f.bg(-767759286), f.bg(-767758429)); } }
            public static string SpectralSensitivity { get { return Translate(f.bg(-767758435), f.bg(-767758340)); } }
            /// <summary>
            /// The Ref entries relate to the GPS value entries above only by name. GPSLatitudeRef
            /// uses neither literal of GPSLatitude, so the two can be changed independently.
            /// </summary>
            public static string GPSLatitudeRef { get { return Translate(f.bg(-767758381), f.bg(-767758391)); } }
            public static string GPSLongitudeRef { get { return Translate(f.bg(-767758549), f.bg(-767758578)); } }
            public static string GPSSatellites { get { return Translate(f.bg(-767758493), f.bg(-767758504)); } }
            public static string GPSStatus { get { return Translate(f.bg(-767758674), f.bg(-767758693)); } }
            public static string GPSMeasureMode { get { return Translate(f.bg(-767758607), f.bg(-767758633)); } }
            public static string GPSSpeedRef { get { return Translate(f.bg(-767758646), f.bg(-767758811)); } }
            public static string GPSTrackRef { get { return Translate(f.bg(-767758830), f.bg(-767758835)); } }
            public static string GPSImgDirectionRef { get { return Translate(f.bg(-767758765), f.bg(-767759947)); } }
            public static string GPSMapDatum { get { return Translate(f.bg(-767759972), f.bg(-767759881)); } }
            public static string GPSDestLatitudeRef { get { return Translate(f.bg(-767759913), f.bg(-767759927)); } }
            public static string GPSDestLongitudeRef { get { return Translate(f.bg(-767760099), f.bg(-767760004)); } }
            public static string GPSDestBearingRef { get { return Translate(f.bg(-767760063), f.bg(-767760222)); } }
            public static string GPSDestDistanceRef { get { return Translate(f.bg(-767760247), f.bg(-767760149)); } }
            public static string GPSDateStamp { get { return Translate(f.bg(-767760321), f.bg(-767760361)); } }
            public static string OECF { get { return Translate(f.bg(-767760378), f.bg(-767760266)); } }
            public static string SpatialFrequencyResponse { get { return Translate(f.bg(-767760301), f.bg(-767759425)); } }
            public static string FileSource { get { return Translate(f.bg(-767759460), f.bg(-767759370)); } }
            /// <summary>
            /// The second argument repeats the one in SceneCaptureType. The first argument still
            /// differs, so the two properties are not interchangeable.
            /// </summary>
            public static string SceneType { get { return Translate(f.bg(-767759388), f.bg(-767747441)); } }
            public static string CFAPattern { get { return Translate(f.bg(-767759407), f.bg(-767759413)); } }
            public static string DeviceSettingDescription { get { return Translate(f.bg(-767759559), f.bg(-767759611)); } }
            public static string ExifVersion { get { return Translate(f.bg(-767759517), f.bg(-767759526)); } }
            public static string FlashpixVersion { get { return Translate(f.bg(-767759543), f.bg(-767759700)); } }
            public static string ComponentsConfiguration { get { return Translate(f.bg(-767759737), f.bg(-767759646)); } }
            public static string MakerNote { get { return Translate(f.bg(-767759678), f.bg(-767759809)); } }
            public static string UserComment { get { return Translate(f.bg(-767759852), f.bg(-767759857)); } }
            public static string GPSProcessingMethod { get { return Translate(f.bg(-767759749), f.bg(-767759782)); } }
            public static string GPSAreaInformation { get { return Translate(f.bg(-767756890), f.bg(-767756904)); } }
            /// <summary>
            /// LensManufactor and _Lens_make share no literal, unlike LensModel and _Lens_model
            /// just below, which pass the same second literal -767756996. The name is used as
            /// written, and callers must spell it the same way.
            /// </summary>
            public static string LensManufactor { get { return Translate(f.bg(-767756813), f.bg(-767756823)); } }
            /// <summary>
            /// The second argument is shared with _Lens_model.
            /// </summary>
            public static string LensModel { get { return Translate(f.bg(-767756861), f.bg(-767756996)); } }
            /// <summary>
            /// The second argument is shared with Thumbview.Menu_Rating.
            /// </summary>
            public static string Rating { get { return Translate(f.bg(-767757011), f.bg(-767717502)); } }
            /// <summary>
            /// Pixel_Y_Dimension is declared before Pixel_X_Dimension. Neither shares a literal
            /// with _Dimensions, which passes -767756723 and -767757916.
            /// </summary>
            public static string Pixel_Y_Dimension { get { return Translate(f.bg(-767757029), f.bg(-767756932)); } }
            public static string Pixel_X_Dimension { get { return Translate(f.bg(-767756972), f.bg(-767756983)); } }
            public static string Image_Description { get { return Translate(f.bg(-767757151), f.bg(-767757182)); } }
            /// <summary>
            /// ThumbnailSoftware passes -767757089, not Software's -767758930. It is therefore
            /// independent of both Software and _Software_used.
            /// </summary>
            public static string ThumbnailSoftware { get { return Translate(f.bg(-767757062), f.bg(-767757089)); } }
            public static string ThumbnailDateTime { get { return Translate(f.bg(-767757260), f.bg(-767757271)); } }
            /// <summary>
            /// The underscore-prefixed members below are separate entries. Several of them reuse
            /// the second argument of the matching member above but have their own first argument.
            /// </summary>
            public static string _ContentCreated { get { return Translate(f.bg(-767757298), f.bg(-767757211)); } }
            /// <summary>
            /// Eleven of the twenty-one underscore members reuse the second literal of a
            /// counterpart above. These are _Lens_model, _Aperture, _Exposure_time, _Flash,
            /// _F_number, _Metering_mode, _White_balance, _Latitude, _Longitude, _Altitude and
            /// _Software_used. The other ten, including this one, pass second literals that no
            /// member above passes.
            /// </summary>
            public static string _ColorSpace { get { return Translate(f.bg(-767757217), f.bg(-767756362)); } }
            public static string _Device_make { get { return Translate(f.bg(-767756380), f.bg(-767756388)); } }
            public static string _Device_model { get { return Translate(f.bg(-767756406), f.bg(-767756317)); } }
            public static string _Lens_make { get { return Translate(f.bg(-767756322), f.bg(-767756344)); } }
            public static string _Lens_model { get { return Translate(f.bg(-767756488), f.bg(-767756996)); } }
            public static string _Aperture { get { return Translate(f.bg(-767756525), f.bg(-767717663)); } }
            public static string _Exposure_time { get { return Translate(f.bg(-767756532), f.bg(-767760559)); } }
            public static string _Focal_length { get { return Translate(f.bg(-767756446), f.bg(-767756453)); } }
            public static string _ISO_speed { get { return Translate(f.bg(-767756618), f.bg(-767756640)); } }
            public static string _Flash { get { return Translate(f.bg(-767756656), f.bg(-767698081)); } }
            public static string _F_number { get { return Translate(f.bg(-767756658), f.bg(-767760712)); } }
            public static string _Metering_mode { get { return Translate(f.bg(-767756549), f.bg(-767747966)); } }
            public static string _White_balance { get { return Translate(f.bg(-767756591), f.bg(-767747215)); } }
            /// <summary>
            /// _Latitude, _Longitude and _Altitude take the second literals of GPSLatitude,
            /// GPSLongitude and GPSAltitude (-767762261, -767762190, -767762211). GPSDestLatitude
            /// and GPSDestLongitude pass different values, so only the first three GPS properties
            /// move together with these.
            /// </summary>
            public static string _Latitude { get { return Translate(f.bg(-767756745), f.bg(-767762261)); } }
            public static string _Longitude { get { return Translate(f.bg(-767756768), f.bg(-767762190)); } }
            public static string _Altitude { get { return Translate(f.bg(-767756774), f.bg(-767762211)); } }
            public static string _Software_used { get { return Translate(f.bg(-767756681), f.bg(-767758930)); } }
            public static string _Artist { get { return Translate(f.bg(-767756691), f.bg(-767756712)); } }
            public static string _Dimensions { get { return Translate(f.bg(-767756723), f.bg(-767757916)); } }
            public static string _Resolution { get { return Translate(f.bg(-767757931), f.bg(-767757940)); } }
        }
        /// <summary>
        /// Several entries here share a second argument with members of other classes: Restore with
        /// Tooltips.Toolbar_TrashRestore, Delete with Tooltips.Toolbar_TrashRemove, and Menu_Rating
        /// with Tags.Rating.
        /// </summary>
        public class Thumbview {
            public static string Restore { get { return Translate(f.bg(-767757827), f.bg(-767757867)); } }
            /// <summary>
            /// The second argument is also used by Tooltips.Toolbar_TrashRemove.
            /// </summary>
            public static string Delete { get { return Translate(f.bg(-767758026), f.bg(-767719168)); } }
            public static string Restore_into { get { return Translate(f.bg(-767758047), f.bg(-767758078)); } }
            /// <summary>
            /// this_file_was_on and and_now_doesnt_exist are independent entries. Any joining of
            /// them is done by the code that reads them, and nothing here fixes an order or a
            /// separator between the two.
            /// </summary>
            public static string this_file_was_on { get { return Translate(f.bg(-767757967), f.bg(-767757986)); } }
            public static string and_now_doesnt_exist { get { return Translate(f.bg(-767758007), f.bg(-767758190)); } }
            public static string this_file_is_corrupted_and_can_not_be_read { get { return Translate(f.bg(-767758090), f.bg(-767758131)); } }
            /// <summary>
            /// sec and min are distinct entries with their own literals. Callers that format
            /// durations read them separately.
            /// </summary>
            public static string sec { get { return Translate(f.bg(-767758310), f.bg(-767697602)); } }
            public static string min { get { return Translate(f.bg(-767758218), f.bg(-767758238)); } }
            public static string Touch_off { get { return Translate(f.bg(-767758232), f.bg(-767758258)); } }
            /// <summary>
            /// Showing, All_items, Showing_Only and Filtered each have their own pair of literals,
            /// and none reuses another's second literal. Editing one of these view labels does not
            /// change the others.
            /// </summary>
            public static string Showing { get { return Translate(f.bg(-767757378), f.bg(-767757418)); } }
            public static string All_items { get { return Translate(f.bg(-767757415), f.bg(-767757313)); } }
            public static string Showing_Only { get { return Translate(f.bg(-767757329), f.bg(-767757376)); } }
            public static string No_Groups { get { return Translate(f.bg(-767757508), f.bg(-767757550)); } }
            public static string Grouped { get { return Translate(f.bg(-767757566), f.bg(-767757446)); } }
            public static string Edited { get { return Translate(f.bg(-767757460), f.bg(-767749150)); } }
            public static string Five_Stars { get { return Translate(f.bg(-767757497), f.bg(-767757638)); } }
            public static string Photos { get { return Translate(f.bg(-767757652), f.bg(-767704001)); } }
            public static string Videos { get { return Translate(f.bg(-767757689), f.bg(-767703939)); } }
            public static string Filtered { get { return Translate(f.bg(-767757570), f.bg(-767757609)); } }
            public static string Menu_ShowOnly { get { return Translate(f.bg(-767757626), f.bg(-767757768)); } }
            public static string Menu_SortBy { get { return Translate(f.bg(-767757783), f.bg(-767757811)); } }
            /// <summary>
            /// Among the Menu_ entries, only Menu_Rating borrows a second literal from Tags.
            /// Menu_Camera and Menu_Date share nothing with Make, Model or DateTime; Menu_Date, for
            /// example, passes -767733497 where DateTime passes -767761683.
            /// </summary>
            public static string Menu_Name { get { return Translate(f.bg(-767757700), f.bg(-767696061)); } }
            public static string Menu_PhotosCount { get { return Translate(f.bg(-767757742), f.bg(-767754829)); } }
            public static string Menu_Camera { get { return Translate(f.bg(-767754834), f.bg(-767754878)); } }
            public static string Menu_Date { get { return Translate(f.bg(-767754761), f.bg(-767733497)); } }
            public static string Menu_Keywords { get { return Translate(f.bg(-767754771), f.bg(-767725451)); } }
            public static string Menu_Rating { get { return Translate(f.bg(-767754801), f.bg(-767717502)); } }
            public static string Menu_FileSize { get { return Translate(f.bg(-767754973), f.bg(-767755003)); } }
            /// <summary>
            /// Menu_Ascending and Menu_Descending are separate entries with unrelated literals.
            /// Which one is shown for a sort is decided by callers, not here.
            /// </summary>
            public static string Menu_Ascending { get { return Translate(f.bg(-767754891), f.bg(-767754924)); } }
            public static string Menu_Descending { get { return Translate(f.bg(-767754940), f.bg(-767755100)); } }
            public static string Group_GroupBy { get { return Translate(f.bg(-767755115), f.bg(-767755017)); } }
            public static string Group_EventAlbum { get { return Translate(f.bg(-767755033), f.bg(-767755068)); } }
            public static string Group_Folder { get { return Translate(f.bg(-767755214), f.bg(-767703915)); } }
            public static string Group_People { get { return Translate(f.bg(-767755241), f.bg(-767694119)); } }
            public static string Layout { get { return Translate(f.bg(-767755256), f.bg(-767755165)); } }
            public static string Flat { get { return Translate(f.bg(-767755179), f.bg(-767755186)); } }
            public static string Nested { get { return Translate(f.bg(-767754332), f.bg(-767754337)); } }
            /// <summary>
            /// The _short variants are separate entries from Flat and Nested, each with its own
            /// pair of literals.
            /// </summary>
            public static string Flat_short { get { return Translate(f.bg(-767754255), f.bg(-767754284)); } }
            public static string Nested_short { get { return Translate(f.bg(-767754277), f.bg(-767754436)); } }
        }
        /// <summary>
        /// Timeline is not declared partial, so these two getters are its whole member list. Like
        /// the other classes in this file, it has no fields.
        /// </summary>
        public class Timeline {
            public static string Timeline_events { get { return Translate(f.bg(-767754463), f.bg(-767754496)); } }
            public static string Timeline_days { get { return Translate(f.bg(-767754391), f.bg(-767754422)); } }
        }
        /// <summary>
        /// Members here are distinct from the same-named members in Thumbview and Tooltips. For
        /// example, Toolbar.Delete and Thumbview.Delete use different literals.
        /// </summary>
        public class Toolbar {
            public static string Split { get { return Translate(f.bg(-767754601), f.bg(-767754621)); } }
            public static string Merge { get { return Translate(f.bg(-767754505), f.bg(-767754525)); } }
            /// <summary>
            /// Flag, Drop_flag, Favorite and DropFavorite use four different second literals. The
            /// text for setting a mark and for clearing it comes from unrelated entries, and each
            /// must be edited on its own.
            /// </summary>
            public static string Flag { get { return Translate(f.bg(-767754537), f.bg(-767754558)); } }
            public static string Drop_flag { get { return Translate(f.bg(-767754551), f.bg(-767754719)); } }
            public static string Favorite { get { return Translate(f.bg(-767754735), f.bg(-767750036)); } }
            public static string DropFavorite { get { return Translate(f.bg(-767754744), f.bg(-767688816)); } }
            public static string Rotate { get { return Translate(f.bg(-767754641), f.bg(-767754664)); } }
            public static string Cover { get { return Translate(f.bg(-767754675), f.bg(-767755847)); } }
            /// <summary>
            /// Protect and Release are distinct entries. Release passes -767755895 and -767755805
            /// rather than any variation of Protect's pair, so the two labels do not change
            /// together.
            /// </summary>
            public static string Protect { get { return Translate(f.bg(-767755859), f.bg(-767755897)); } }
            public static string Release { get { return Translate(f.bg(-767755895), f.bg(-767755805)); } }
            /// <summary>
            /// Trash passes -767755839, which is unrelated to the -767755999 shared by Clean and
            /// Delete below. Editing that shared literal leaves Trash unchanged.
            /// </summary>
            public static string Trash { get { return Translate(f.bg(-767755819), f.bg(-767755839)); } }
            /// <summary>
            /// Clean and Delete pass the same second argument and differ only in the first. A
            /// change to that shared literal affects both.
            /// </summary>
            public static string Clean { get { return Translate(f.bg(-767755979), f.bg(-767755999)); } }
            public static string Delete { get { return Translate(f.bg(-767756014), f.bg(-767755999)); } }
            /// <summary>
            /// Toolbar.Restore passes -767756017 and -767755911 and shares neither literal with
            /// Thumbview.Restore. It therefore does not follow edits to the Thumbview entry or to
            /// Tooltips.Toolbar_TrashRestore.
            /// </summary>
            public static string Restore { get { return Translate(f.bg(-767756017), f.bg(-767755911)); } }
            public static string Edit { get { return Translate(f.bg(-767755925), f.bg(-767689396)); } }
            public static string OpenIn { get { return Translate(f.bg(-767755962), f.bg(-767756109)); } }
            public static string Email { get { return Translate(f.bg(-767756123), f.bg(-767756143)); } }
            public static string Share { get { return Translate(f.bg(-767756155), f.bg(-767756047)); } }
            /// <summary>
            /// Flickr and FlickrSynchronize pass different second literals (-767756066 and
            /// -767756181). The plain label and the sync label never share text through this file.
            /// </summary>
            public static string Flickr { get { return Translate(f.bg(-767756059), f.bg(-767756066)); } }
            public static string Google { get { return Translate(f.bg(-767756093), f.bg(-767756228)); } }
            public static string Facebook { get { return Translate(f.bg(-767756255), f.bg(-767756264)); } }
            public static string FlickrSynchronize { get { return Translate(f.bg(-767756277), f.bg(-767756181)); } }
            public static string Twitter { get { return Translate(f.bg(-767756199), f.bg(-767755341)); } }
            public static string Find { get { return Translate(f.bg(-767755355), f.bg(-767755376)); } }
            public static string Print { get { return Translate(f.bg(-767755385), f.bg(-767753899)); } }
            public static string Wallpaper { get { return Translate(f.bg(-767755277), f.bg(-767755285)); } }
            public static string Slideshow { get { return Translate(f.bg(-767755301), f.bg(-767755469)); } }
            public static string Find_Faces { get { return Translate(f.bg(-767755485), f.bg(-767755496)); } }
        }
        /// <summary>
        /// Tooltip properties are separate entries from the Toolbar labels they accompany. Editing
        /// a Toolbar member does not change the matching tooltip.
        /// </summary>
        public class Tooltips {
            /// <summary>
            /// The Fullscreen_ tooltips each use their own literals. Enter, Exit, Touch and the two
            /// DualScreen entries are not derived from one another and can be edited one at a time.
            /// </summary>
            public static string Fullscreen_Exit { get { return Translate(f.bg(-767755511), f.bg(-767755416)); } }
            public static string Fullscreen_Enter { get { return Translate(f.bg(-767755441), f.bg(-767755601)); } }
            public static string Fullscreen_Touch { get { return Translate(f.bg(-767755645), f.bg(-767755549)); } }
            public static string Fullscreen_DualScreenOn { get { return Translate(f.bg(-767755555), f.bg(-767755740)); } }
            public static string Fullscreen_DualScreenOff { get { return Translate(f.bg(-767755759), f.bg(-767755655)); } }
            public static string Add_new_item_to_the_Library { get { return Translate(f.bg(-767755693), f.bg(-767769178)); } }
            public static string Show_Hide_Properties_Panel { get { return Translate(f.bg(-767769212), f.bg(-767769110)); } }
            public static string Show_Hide_Keywords_Panel { get { return Translate(f.bg(-767769151), f.bg(-767769303)); } }
            public static string Show_Hide_Collection { get { return Translate(f.bg(-767769336), f.bg(-767769260)); } }
            public static string Show_Hide_Toolbox_Panel { get { return Translate(f.bg(-767769271), f.bg(-767769456)); } }
            /// <summary>
            /// Play_Slideshow and Toolbar.Slideshow share no literal (-767769388 versus
            /// -767755469). Changing the toolbar label does not change this tooltip.
            /// </summary>
            public static string Play_Slideshow { get { return Translate(f.bg(-767769358), f.bg(-767769388)); } }
            /// <summary>
            /// The second argument is shared with Toolbar.Find_Faces.
            /// </summary>
            public static string Find_Faces { get { return Translate(f.bg(-767769407), f.bg(-767755496)); } }
            public static string Next_Photo { get { return Translate(f.bg(-767769561), f.bg(-767769571)); } }
            public static string Prev_Photo { get { return Translate(f.bg(-767769590), f.bg(-767769504)); } }
            public static string Folder_Classic { get { return Translate(f.bg(-767769507), f.bg(-767768641)); } }
            public static string Folder_New { get { return Translate(f.bg(-767768701), f.bg(-767768583)); } }
            public static string Thumbs_Aspect_Ratio { get { return Translate(f.bg(-767768632), f.bg(-767768809)); } }
            public static string Filmstrip { get { return Translate(f.bg(-767768720), f.bg(-767768727)); } }
            /// <summary>
            /// Toolbar_Merge and Toolbar_MergeAlbums are separate tooltips, and neither reuses
            /// Toolbar.Merge's literals. Each of the three merge texts is edited on its own.
            /// </summary>
            public static string Toolbar_Merge { get { return Translate(f.bg(-767768768), f.bg(-767768923)); } }
            public static string Toolbar_MergeAlbums { get { return Translate(f.bg(-767768946), f.bg(-767768851)); } }
            public static string Toolbar_Split { get { return Translate(f.bg(-767769034), f.bg(-767769045)); } }
            public static string Toolbar_Flag { get { return Translate(f.bg(-767768975), f.bg(-767769003)); } }
            public static string Toolbar_FlagDrop { get { return Translate(f.bg(-767770178), f.bg(-767770210)); } }
            public static string Toolbar_Favorite { get { return Translate(f.bg(-767770142), f.bg(-767770174)); } }
            public static string Toolbar_FavoriteDrop { get { return Translate(f.bg(-767770323), f.bg(-767770359)); } }
            public static string Toolbar_Find { get { return Translate(f.bg(-767770275), f.bg(-767770447)); } }
            public static string Toolbar_Cover { get { return Translate(f.bg(-767770480), f.bg(-767770379)); } }
            public static string Toolbar_Protect { get { return Translate(f.bg(-767770403), f.bg(-767770564)); } }
            public static string Toolbar_Unprotect { get { return Translate(f.bg(-767770600), f.bg(-767770503)); } }
            /// <summary>
            /// Toolbar_Trash passes -767769692 of its own. Toolbar_TrashRestore and
            /// Toolbar_TrashRemove borrow their second literals from Thumbview.Restore and
            /// Thumbview.Delete, so only those two tooltips move with the Thumbview entries.
            /// </summary>
            public static string Toolbar_Trash { get { return Translate(f.bg(-767770557), f.bg(-767769692)); } }
            /// <summary>
            /// The second argument is shared with Thumbview.Restore.
            /// </summary>
            public static string Toolbar_TrashRestore { get { return Translate(f.bg(-767769700), f.bg(-767757867)); } }
            public static string Toolbar_TrashRemove { get { return Translate(f.bg(-767769608), f.bg(-767719168)); } }
            public static string Toolbar_Edit { get { return Translate(f.bg(-767769657), f.bg(-767769797)); } }
            public static string Toolbar_Adjust { get { return Translate(f.bg(-767769832), f.bg(-767769734)); } }
            public static string Toolbar_Email { get { return Translate(f.bg(-767769751), f.bg(-767769782)); } }
            public static string Toolbar_Share { get { return Translate(f.bg(-767769962), f.bg(-767769973)); } }
            public static string Toolbar_Flickr { get { return Translate(f.bg(-767769873), f.bg(-767769919)); } }
            public static string Toolbar_FlickrSync { get { return Translate(f.bg(-767770077), f.bg(-767770111)); } }
            public static string Toolbar_Google { get { return Translate(f.bg(-767770027), f.bg(-767767113)); } }
            public static string Toolbar_GoogleSync { get { return Translate(f.bg(-767767152), f.bg(-767767042)); } }
            public static string Toolbar_Wallpaper { get { return Translate(f.bg(-767767091), f.bg(-767767254)); } }
            public static string Toolbar_Print { get { return Translate(f.bg(-767767283), f.bg(-767767186)); } }
            public static string Keywords_Edit { get { return Translate(f.bg(-767767230), f.bg(-767767385)); } }
            public static string Keywords_Search { get { return Translate(f.bg(-767767405), f.bg(-767767310)); } }
            public static string Keywords_Add { get { return Translate(f.bg(-767767342), f.bg(-767767498)); } }
            /// <summary>
            /// Zoom_Actual and Zoom_ToFit are the last entries of Tooltips. Their second literals,
            /// -767767528 and -767767468, appear nowhere else in the file, so editing them affects
            /// only these properties.
            /// </summary>
            public static string Zoom_Actual { get { return Translate(f.bg(-767767515), f.bg(-767767528)); } }
            public static string Zoom_ToFit { get { return Translate(f.bg(-767767426), f.bg(-767767468)); } }
        }
        public partial class Tree {
            /// <summary>
            /// Like every other property here, this evaluates ju on each read.
            /// </summary>
            public static string Show_Recent { get { return Translate(f.bg(-767767486), f.bg(-767766595)); } }
        }
    }
}
