/*
 * Exposes strings through public static read-only properties, grouped in classes nested inside TR,
 * so callers write TR.Exif.Flash or TR.Faces.Confirm. Every property has the same shape: two f.bg
 * calls on negative integers, whose results are passed to TR.Translate, which supplies the
 * returned string. No property stores a value, so each read repeats all three calls. The code
 * keeps no shared state and needs no particular call order. Exif and Home are declared partial, so
 * their members may be spread over several declarations; each other nested class must be complete
 * in its one declaration.
 */
namespace uPhoto
{
	// C# wrapper for TR translation tables
	//
	// Usage: TR.General.OK, TR.Filter.File_types, etc.

	public partial class TR
	{
		public partial class Exif
		{
			/// <summary>
			/// Every getter in this code follows this pattern. It is expression-bodied with no
			/// backing field. C# evaluates arguments left to right, so f.bg runs on the first
			/// integer, then on the second, and both results go to TR.Translate. Nothing is cached,
			/// so code that reads a property once per list row makes all three calls on every row.
			/// Any exception from these calls reaches whoever reads the property.
			/// </summary>
			public static string Fluorescent => TR.Translate(f.bg(-767697966), f.bg(-767697971));
			public static string Tungsten_incandescent_light => TR.Translate(f.bg(-767698117), f.bg(-767698174));
			/// <summary>
			/// Exif.Flash and General.Flash are separate members with different first integers.
			/// They share the second integer, -767698081, so both hand TR.Translate the same second
			/// argument. Changing that integer in one property leaves the other as it was.
			/// </summary>
			public static string Flash => TR.Translate(f.bg(-767698066), f.bg(-767698081));
			public static string Fine_weather => TR.Translate(f.bg(-767698109), f.bg(-767698245));
			public static string Cloudy_weather => TR.Translate(f.bg(-767698282), f.bg(-767698292));
			public static string Shade => TR.Translate(f.bg(-767698183), f.bg(-767698218));
			public static string Daylight_fluorescent => TR.Translate(f.bg(-767698214), f.bg(-767698374));
			public static string Day_white_fluorescent => TR.Translate(f.bg(-767698325), f.bg(-767698360));
			public static string Cool_white_fluorescent => TR.Translate(f.bg(-767711769), f.bg(-767711803));
			public static string White_fluorescent => TR.Translate(f.bg(-767711874), f.bg(-767711917));
			public static string Standard_light_A => TR.Translate(f.bg(-767712124), f.bg(-767712008));
			public static string Standard_light_B => TR.Translate(f.bg(-767712045), f.bg(-767712201));
			public static string Standard_light_C => TR.Translate(f.bg(-767712210), f.bg(-767712254));
			public static string ISO_studio_tungsten => TR.Translate(f.bg(-767712131), f.bg(-767712164));
			public static string other_light_source => TR.Translate(f.bg(-767711310), f.bg(-767711340));
			/// <summary>
			/// _Flash_Fired_ and _Flash_Did_Not_Fire_ are identifiers of their own, distinct from
			/// Fired and the other flash entries, and each passes its own integer pair. Callers
			/// must use the underscored spelling exactly.
			/// </summary>
			public static string _Flash_Fired_ => TR.Translate(f.bg(-767711347), f.bg(-767711262));
			public static string _Flash_Did_Not_Fire_ => TR.Translate(f.bg(-767711281), f.bg(-767711441));
			public static string No_Flash => TR.Translate(f.bg(-767711366), f.bg(-767711402));
			public static string Fired => TR.Translate(f.bg(-767711399), f.bg(-767711562));
			public static string Fired_Return_not_detected => TR.Translate(f.bg(-767711558), f.bg(-767711609));
			public static string Fired_Return_detected => TR.Translate(f.bg(-767711516), f.bg(-767711547));
			public static string On_Did_not_fire => TR.Translate(f.bg(-767711706), f.bg(-767711715));
			public static string On_Fired => TR.Translate(f.bg(-767711628), f.bg(-767711648));
			public static string On_Return_not_detected => TR.Translate(f.bg(-767711664), f.bg(-767712834));
			public static string On_Return_detected => TR.Translate(f.bg(-767712880), f.bg(-767712782));
			public static string Off_Did_not_fire => TR.Translate(f.bg(-767712792), f.bg(-767712820));
			public static string Off_Did_not_fire_Return_not_detected => TR.Translate(f.bg(-767712988), f.bg(-767712908));
			public static string Auto_Did_not_fire => TR.Translate(f.bg(-767712935), f.bg(-767713094));
			public static string Auto_Fired => TR.Translate(f.bg(-767713133), f.bg(-767713139));
			public static string Auto_Fired_Return_not_detected => TR.Translate(f.bg(-767713029), f.bg(-767713087));
			public static string Auto_Fired_Return_detected => TR.Translate(f.bg(-767713240), f.bg(-767713166));
			public static string No_flash_function => TR.Translate(f.bg(-767713199), f.bg(-767712334));
			public static string Off_No_flash_function => TR.Translate(f.bg(-767712342), f.bg(-767712373));
			public static string Fired_Red_eye_reduction => TR.Translate(f.bg(-767712276), f.bg(-767712309));
			public static string Fired_Red_eye_reduction_Return_not_detected => TR.Translate(f.bg(-767712470), f.bg(-767712411));
			public static string Fired_Red_eye_reduction_Return_detected => TR.Translate(f.bg(-767712591), f.bg(-767712628));
			public static string On_Red_eye_reduction => TR.Translate(f.bg(-767712548), f.bg(-767712708));
			public static string On_Red_eye_reduction_Return_not_detected => TR.Translate(f.bg(-767712752), f.bg(-767712660));
			public static string On_Red_eye_reduction_Return_detected => TR.Translate(f.bg(-767709763), f.bg(-767709811));
			public static string Off_Red_eye_reduction => TR.Translate(f.bg(-767709730), f.bg(-767709889));
			public static string Auto_Did_not_fire_Red_eye_reduction => TR.Translate(f.bg(-767709936), f.bg(-767709853));
			public static string Auto_Fired_Red_eye_reduction => TR.Translate(f.bg(-767710025), f.bg(-767710049));
			public static string Auto_Fired_Red_eye_reduction_Return_not_detected => TR.Translate(f.bg(-767709960), f.bg(-767710148));
			public static string Auto_Fired_Red_eye_reduction_Return_detected => TR.Translate(f.bg(-767710094), f.bg(-767710134));
			public static string Inch => TR.Translate(f.bg(-767709308), f.bg(-767709196));
			public static string Centimeter => TR.Translate(f.bg(-767709189), f.bg(-767709227));
			public static string No_Unit => TR.Translate(f.bg(-767709246), f.bg(-767709391));
			public static string Normal => TR.Translate(f.bg(-767709405), f.bg(-767709423));
			public static string Low_saturation => TR.Translate(f.bg(-767709438), f.bg(-767709320));
			public static string High_saturation => TR.Translate(f.bg(-767709355), f.bg(-767709368));
			public static string Reserved => TR.Translate(f.bg(-767709534), f.bg(-767709538));
			public static string Soft => TR.Translate(f.bg(-767709567), f.bg(-767709455));
			public static string Hard => TR.Translate(f.bg(-767709468), f.bg(-767709484));
			public static string Uncompressed => TR.Translate(f.bg(-767709477), f.bg(-767709645));
			public static string JPEG_compression => TR.Translate(f.bg(-767709650), f.bg(-767709694));
			/// <summary>
			/// Orient_1 through Orient_8 are eight separate members with unrelated integer pairs.
			/// The digit belongs only to the identifier, and nothing here maps a number to one of
			/// them. A caller that picks an entry from a numeric value needs its own switch or
			/// lookup.
			/// </summary>
			public static string Orient_1 => TR.Translate(f.bg(-767709589), f.bg(-767709625));
			public static string Orient_2 => TR.Translate(f.bg(-767710751), f.bg(-767710755));
			public static string Orient_3 => TR.Translate(f.bg(-767710876), f.bg(-767710896));
			public static string Orient_4 => TR.Translate(f.bg(-767711002), f.bg(-767711022));
			public static string Orient_5 => TR.Translate(f.bg(-767711109), f.bg(-767711145));
			public static string Orient_6 => TR.Translate(f.bg(-767710222), f.bg(-767710226));
			public static string Orient_7 => TR.Translate(f.bg(-767710454), f.bg(-767710362));
			public static string Orient_8 => TR.Translate(f.bg(-767710591), f.bg(-767710467));
			public static string centered => TR.Translate(f.bg(-767710713), f.bg(-767710605));
			public static string co_sited => TR.Translate(f.bg(-767710622), f.bg(-767710626));
			public static string Uncalibrated => TR.Translate(f.bg(-767710655), f.bg(-767707719));
			public static string Normal_process => TR.Translate(f.bg(-767707756), f.bg(-767707766));
			public static string Custom_process => TR.Translate(f.bg(-767707673), f.bg(-767707684));
			public static string Panorama => TR.Translate(f.bg(-767707703), f.bg(-767707867));
			public static string Portrait => TR.Translate(f.bg(-767707884), f.bg(-767707904));
			public static string Auto_exposure => TR.Translate(f.bg(-767707789), f.bg(-767707800));
			public static string Manual_exposure => TR.Translate(f.bg(-767707836), f.bg(-767707973));
			public static string Auto_bracket => TR.Translate(f.bg(-767708011), f.bg(-767708019));
			public static string Auto_white_balance => TR.Translate(f.bg(-767707912), f.bg(-767707942));
			public static string Manual_white_balance => TR.Translate(f.bg(-767708109), f.bg(-767708141));
			public static string Standard => TR.Translate(f.bg(-767708042), f.bg(-767708062));
			public static string Landscape => TR.Translate(f.bg(-767708075), f.bg(-767708082));
			public static string Night_scene => TR.Translate(f.bg(-767707202), f.bg(-767707223));
			public static string Macro => TR.Translate(f.bg(-767707257), f.bg(-767707148));
			public static string Close_view => TR.Translate(f.bg(-767707144), f.bg(-767707182));
			public static string Distant_view => TR.Translate(f.bg(-767707197), f.bg(-767707333));
			public static string Measurement_without_differential_correction => TR.Translate(f.bg(-767707370), f.bg(-767707295));
			public static string Differential_correction_applied => TR.Translate(f.bg(-767707457), f.bg(-767707518));
			public static string Property => TR.Translate(f.bg(-767707412), f.bg(-767707432));
			/// <summary>
			/// Exif.Value shares its second integer, -767707592, with General.Value, while their
			/// first integers differ. Editing one leaves the other untouched.
			/// </summary>
			public static string Value => TR.Translate(f.bg(-767707445), f.bg(-767707592));
			public static string Metadata => TR.Translate(f.bg(-767707604), f.bg(-767707624));
			public static string Maker_Notes => TR.Translate(f.bg(-767707532), f.bg(-767707537));
			public static string Show_More => TR.Translate(f.bg(-767707555), f.bg(-767708746));
			/// <summary>
			/// Show_More and Show_Less only return strings. Any expand or collapse behaviour must
			/// live in the caller.
			/// </summary>
			public static string Show_Less => TR.Translate(f.bg(-767708762), f.bg(-767708781));
		}

		/// <summary>
		/// ExifTagsPad holds a single property and is not declared partial, so any new member has
		/// to be added inside this declaration.
		/// </summary>
		public class ExifTagsPad
		{
			public static string Exif_Tags => TR.Translate(f.bg(-767708797), f.bg(-767708697));
		}

		public class Faces
		{
			/// <summary>
			/// Digits in names such as Is_this_0, Not_0 and Page_0_of_1 are part of the identifier
			/// only. The getter returns TR.Translate's result as is and inserts nothing into it, so
			/// any values that belong in the text must be filled in by the caller.
			/// </summary>
			public static string Is_this_0 => TR.Translate(f.bg(-767708713), f.bg(-767708735));
			public static string unnamed => TR.Translate(f.bg(-767708868), f.bg(-767708888));
			public static string Click_to_name => TR.Translate(f.bg(-767708902), f.bg(-767708816));
			public static string Source_Xmp => TR.Translate(f.bg(-767708820), f.bg(-767708857));
			public static string Source_Detector => TR.Translate(f.bg(-767709007), f.bg(-767709035));
			public static string Source_Manual => TR.Translate(f.bg(-767709042), f.bg(-767708956));
			public static string Waiting_until => TR.Translate(f.bg(-767708975), f.bg(-767709129));
			public static string Your_CPU => TR.Translate(f.bg(-767709059), f.bg(-767709098));
			public static string Searching_for_faces => TR.Translate(f.bg(-767708261), f.bg(-767708165));
			public static string Searching_for_faces_paused => TR.Translate(f.bg(-767708356), f.bg(-767708409));
			/// <summary>
			/// Suspend and Resume, like the search and detection entries around them, only supply
			/// text. Reading them does nothing beyond the same two f.bg calls and one TR.Translate
			/// call that every property makes, and pauses or resumes no work.
			/// </summary>
			public static string Suspend => TR.Translate(f.bg(-767708322), f.bg(-767708342));
			public static string Resume => TR.Translate(f.bg(-767708482), f.bg(-767708499));
			public static string may_be_in => TR.Translate(f.bg(-767708514), f.bg(-767708536));
			public static string Click_to_confirm => TR.Translate(f.bg(-767708450), f.bg(-767708621));
			/// <summary>
			/// C# identifiers are case-sensitive, so click_to_confirm is a separate member from
			/// Click_to_confirm and has its own integer pair. A caller that changes the letter case
			/// of the name gets a different member and a different pair of arguments.
			/// </summary>
			public static string click_to_confirm => TR.Translate(f.bg(-767708659), f.bg(-767708562));
			public static string click_to_reject => TR.Translate(f.bg(-767708583), f.bg(-767705667));
			public static string Not_0 => TR.Translate(f.bg(-767705705), f.bg(-767705723));
			public static string deleted => TR.Translate(f.bg(-767705609), f.bg(-767705629));
			public static string removed => TR.Translate(f.bg(-767705643), f.bg(-767705663));
			public static string Confirm_Additional_Faces => TR.Translate(f.bg(-767705805), f.bg(-767705828));
			public static string There_are_unnamed => TR.Translate(f.bg(-767705769), f.bg(-767705783));
			public static string You_can_name => TR.Translate(f.bg(-767705980), f.bg(-767705859));
			public static string Continue_To_Faces => TR.Translate(f.bg(-767706107), f.bg(-767706009));
			public static string type_name => TR.Translate(f.bg(-767706017), f.bg(-767706039));
			public static string Add_a_face => TR.Translate(f.bg(-767705159), f.bg(-767705200));
			/// <summary>
			/// A member of a class may not share that class's name in C#, so this property of Faces
			/// cannot be called Faces. Renaming Faces_ to Faces would not compile.
			/// </summary>
			public static string Faces_ => TR.Translate(f.bg(-767705204), f.bg(-767694276));
			public static string Unconfirmed_Faces => TR.Translate(f.bg(-767705093), f.bg(-767705123));
			public static string A_person_and_a_pet => TR.Translate(f.bg(-767705281), f.bg(-767705314));
			public static string Confirm => TR.Translate(f.bg(-767705237), f.bg(-767705273));
			public static string Remove_this_Face => TR.Translate(f.bg(-767705271), f.bg(-767705430));
			public static string Reject_this_face => TR.Translate(f.bg(-767705467), f.bg(-767705370));
			/// <summary>
			/// The name suffixes are part of the identifiers only. No key handling happens here, so
			/// any shortcut binding must be wired up where these strings are used.
			/// </summary>
			public static string Remove_this_Face_From_Stack_Ctrl2 => TR.Translate(f.bg(-767705391), f.bg(-767705543));
			public static string Delete_this_face_from_the_Library_Ctrl3 => TR.Translate(f.bg(-767705593), f.bg(-767705495));
			public static string Assign_a_different_Ctrl1 => TR.Translate(f.bg(-767706703), f.bg(-767706736));
			public static string Assign_a_name_Ctrl1 => TR.Translate(f.bg(-767706649), f.bg(-767706659));
			public static string Reject => TR.Translate(f.bg(-767706822), f.bg(-767706839));
			public static string Merge_People => TR.Translate(f.bg(-767706854), f.bg(-767706765));
			public static string Make_Cover_Photo => TR.Translate(f.bg(-767706770), f.bg(-767706813));
			public static string This_is_not => TR.Translate(f.bg(-767706950), f.bg(-767706990));
			public static string Remove_face => TR.Translate(f.bg(-767706885), f.bg(-767706925));
			public static string Delete_Person => TR.Translate(f.bg(-767706943), f.bg(-767707097));
			public static string Name_Faces => TR.Translate(f.bg(-767707117), f.bg(-767707126));
			public static string There_are_0_unnamed_faces => TR.Translate(f.bg(-767707034), f.bg(-767707072));
			public static string Page_0_of_1 => TR.Translate(f.bg(-767706117), f.bg(-767706157));
			public static string Forget_all_0_faces => TR.Translate(f.bg(-767706163), f.bg(-767706324));
			public static string Remove_Stack => TR.Translate(f.bg(-767706271), f.bg(-767706298));
			public static string Merge_Stacks => TR.Translate(f.bg(-767706443), f.bg(-767706454));
			public static string You_are_about_to_merge => TR.Translate(f.bg(-767706471), f.bg(-767706396));
			public static string You_are_about_to_delete_person => TR.Translate(f.bg(-767706530), f.bg(-767720027));
			public static string Right_Click_to_Confirm => TR.Translate(f.bg(-767720070), f.bg(-767720103));
			public static string Unnamed_0 => TR.Translate(f.bg(-767720303), f.bg(-767720309));
			public static string Face_detection_complete => TR.Translate(f.bg(-767720217), f.bg(-767720253));
			public static string Face_detection_pending => TR.Translate(f.bg(-767720392), f.bg(-767720441));
			public static string Who_is_this_person => TR.Translate(f.bg(-767720321), f.bg(-767720354));
			public static string Apply_Changes => TR.Translate(f.bg(-767719500), f.bg(-767719510));
			public static string FullPeopleNames => TR.Translate(f.bg(-767719546), f.bg(-767719430));
			public static string StartGivingNames => TR.Translate(f.bg(-767719470), f.bg(-767719625));
			/// <summary>
			/// Faces.Empty is an ordinary computed property, not a constant or a cached value. Like
			/// its neighbours, it runs both f.bg calls and TR.Translate on each read.
			/// </summary>
			public static string Empty => TR.Translate(f.bg(-767719605), f.bg(-767719751));
			public static string There_is_another_person_with_the_same_name => TR.Translate(f.bg(-767719884), f.bg(-767719921));
		}

		/// <summary>
		/// Filter.All and General.all live in different classes, differ in letter case and pass
		/// different integer pairs. They are separate members, and replacing one reference with the
		/// other changes which arguments reach TR.Translate.
		/// </summary>
		public class Filter
		{
			public static string Filter_By => TR.Translate(f.bg(-767721072), f.bg(-767721077));
			public static string File_types => TR.Translate(f.bg(-767720968), f.bg(-767721008));
			public static string All => TR.Translate(f.bg(-767721010), f.bg(-767721153));
			public static string Basic_formats => TR.Translate(f.bg(-767721179), f.bg(-767721192));
			public static string RAW_formats => TR.Translate(f.bg(-767721100), f.bg(-767721107));
			public static string HEIC_formats => TR.Translate(f.bg(-767721125), f.bg(-767721295));
		}

		/// <summary>
		/// General has the most members, and several of its names differ only by case from others
		/// here, such as title and Title or untitled_event and Untitled_event. Each keeps its own
		/// integers, so callers must pick the exact spelling.
		/// </summary>
		public class General
		{
			public static string OK => TR.Translate(f.bg(-767721300), f.bg(-767721315));
			public static string Event => TR.Translate(f.bg(-767721342), f.bg(-767721218));
			public static string Events => TR.Translate(f.bg(-767721246), f.bg(-767721249));
			public static string All_photos => TR.Translate(f.bg(-767721280), f.bg(-767721415));
			public static string Shared => TR.Translate(f.bg(-767721450), f.bg(-767721469));
			public static string Search => TR.Translate(f.bg(-767721356), f.bg(-767689364));
			public static string Search_help => TR.Translate(f.bg(-767721375), f.bg(-767721401));
			public static string Folder => TR.Translate(f.bg(-767703880), f.bg(-767703915));
			public static string Picture => TR.Translate(f.bg(-767720523), f.bg(-767720529));
			public static string Smart_album => TR.Translate(f.bg(-767720559), f.bg(-767720457));
			public static string New_item => TR.Translate(f.bg(-767720475), f.bg(-767720484));
			public static string Live_Album => TR.Translate(f.bg(-767720497), f.bg(-767720668));
			public static string Album_Folder => TR.Translate(f.bg(-767720683), f.bg(-767720696));
			public static string untitled_album => TR.Translate(f.bg(-767720601), f.bg(-767720616));
			public static string untitled_event => TR.Translate(f.bg(-767720779), f.bg(-767720810));
			/// <summary>
			/// Untitled_event and untitled_event are two members with two distinct integer pairs.
			/// Letter case alone selects between them.
			/// </summary>
			public static string Untitled_event => TR.Translate(f.bg(-767720829), f.bg(-767720732));
			public static string untitled_folder => TR.Translate(f.bg(-767720751), f.bg(-767720909));
			public static string name => TR.Translate(f.bg(-767720915), f.bg(-767720936));
			public static string events => TR.Translate(f.bg(-767720945), f.bg(-767720840));
			public static string from => TR.Translate(f.bg(-767720851), f.bg(-767720872));
			public static string to => TR.Translate(f.bg(-767720881), f.bg(-767717956));
			public static string size => TR.Translate(f.bg(-767717979), f.bg(-767718000));
			public static string title => TR.Translate(f.bg(-767718009), f.bg(-767717901));
			public static string date => TR.Translate(f.bg(-767717913), f.bg(-767717934));
			public static string time => TR.Translate(f.bg(-767717927), f.bg(-767718092));
			public static string camera => TR.Translate(f.bg(-767718085), f.bg(-767718124));
			public static string kind => TR.Translate(f.bg(-767718119), f.bg(-767718028));
			public static string keywords => TR.Translate(f.bg(-767718021), f.bg(-767718062));
			public static string Any_text => TR.Translate(f.bg(-767718075), f.bg(-767699604));
			public static string Description => TR.Translate(f.bg(-767718212), f.bg(-767693379));
			/// <summary>
			/// Shares its second integer, -767707592, with Exif.Value, and has a different first
			/// integer.
			/// </summary>
			public static string Value => TR.Translate(f.bg(-767718254), f.bg(-767707592));
			public static string DateCaptured => TR.Translate(f.bg(-767718258), f.bg(-767718171));
			public static string DateAdded => TR.Translate(f.bg(-767718191), f.bg(-767718199));
			public static string Face => TR.Translate(f.bg(-767718362), f.bg(-767718379));
			public static string Filename => TR.Translate(f.bg(-767718376), f.bg(-767718285));
			public static string Filepath => TR.Translate(f.bg(-767718302), f.bg(-767718307));
			public static string Keyword => TR.Translate(f.bg(-767718323), f.bg(-767717465));
			public static string Rating => TR.Translate(f.bg(-767717463), f.bg(-767717502));
			public static string Photo => TR.Translate(f.bg(-767703838), f.bg(-767703842));
			public static string Place => TR.Translate(f.bg(-767717385), f.bg(-767717405));
			/// <summary>
			/// Title and title both belong to General and pass different integer pairs. Only letter
			/// case tells them apart at a call site.
			/// </summary>
			public static string Title => TR.Translate(f.bg(-767717417), f.bg(-767717437));
			public static string Caption => TR.Translate(f.bg(-767717577), f.bg(-767696304));
			public static string Camera_model => TR.Translate(f.bg(-767717599), f.bg(-767717628));
			public static string FileFormat => TR.Translate(f.bg(-767717517), f.bg(-767717528));
			public static string MediaType => TR.Translate(f.bg(-767717562), f.bg(-767717698));
			public static string SharedIn => TR.Translate(f.bg(-767717713), f.bg(-767717754));
			public static string Aperture => TR.Translate(f.bg(-767717642), f.bg(-767717663));
			/// <summary>
			/// Shares its second integer, -767698081, with Exif.Flash, and has its own first
			/// integer.
			/// </summary>
			public static string Flash => TR.Translate(f.bg(-767717680), f.bg(-767698081));
			public static string FocalLength => TR.Translate(f.bg(-767717684), f.bg(-767717854));
			public static string ISO => TR.Translate(f.bg(-767717871), f.bg(-767717873));
			public static string Lens => TR.Translate(f.bg(-767717771), f.bg(-767717792));
			public static string ShutterSpeed => TR.Translate(f.bg(-767717801), f.bg(-767717814));
			public static string None => TR.Translate(f.bg(-767719002), f.bg(-767719019));
			public static string all => TR.Translate(f.bg(-767719016), f.bg(-767718922));
			public static string any => TR.Translate(f.bg(-767718916), f.bg(-767718934));
			public static string and => TR.Translate(f.bg(-767718960), f.bg(-767718962));
			public static string or => TR.Translate(f.bg(-767719116), f.bg(-767719131));
			public static string Empty_Trash => TR.Translate(f.bg(-767719126), f.bg(-767719168));
			public static string waiting => TR.Translate(f.bg(-767719046), f.bg(-767719084));
			public static string Sending_report => TR.Translate(f.bg(-767719098), f.bg(-767719237));
			/// <summary>
			/// Numeric_bytes, Numeric_KB, Numeric_MB and Numeric_GB each return a string only. No
			/// unit conversion or number formatting happens here, so a caller showing a size must
			/// scale the byte count and insert the number itself.
			/// </summary>
			public static string Numeric_bytes => TR.Translate(f.bg(-767719277), f.bg(-767719177));
			public static string Numeric_KB => TR.Translate(f.bg(-767719173), f.bg(-767719216));
			public static string Numeric_MB => TR.Translate(f.bg(-767719207), f.bg(-767719362));
			public static string Numeric_GB => TR.Translate(f.bg(-767719385), f.bg(-767719396));
			public static string Add_Change_applications_list => TR.Translate(f.bg(-767719419), f.bg(-767719320));
			public static string Set_Default_Editor => TR.Translate(f.bg(-767719359), f.bg(-767718482));
			public static string Select_Default_Edit_Program => TR.Translate(f.bg(-767718521), f.bg(-767718419));
			public static string Hide_default_Windows_programs => TR.Translate(f.bg(-767718453), f.bg(-767718625));
			public static string Remove => TR.Translate(f.bg(-767718569), f.bg(-767688816));
			public static string Applications => TR.Translate(f.bg(-767718592), f.bg(-767718745));
			public static string Help => TR.Translate(f.bg(-767718778), f.bg(-767718667));
			public static string Open_in_Event => TR.Translate(f.bg(-767718664), f.bg(-767718692));
			public static string Type_a_name_to_filter => TR.Translate(f.bg(-767718712), f.bg(-767718892));
			public static string The_path_is_not_accessible => TR.Translate(f.bg(-767718813), f.bg(-767718840));
			public static string Filter__ => TR.Translate(f.bg(-767715927), f.bg(-767715968));
			public static string Layout__ => TR.Translate(f.bg(-767715851), f.bg(-767715860));
			public static string Rename => TR.Translate(f.bg(-767715887), f.bg(-767715894));
			public static string Sort => TR.Translate(f.bg(-767716038), f.bg(-767716055));
			public static string By_Last_Name => TR.Translate(f.bg(-767716068), f.bg(-767715981));
			public static string By_First_Name => TR.Translate(f.bg(-767715986), f.bg(-767716030));
			public static string By_Count => TR.Translate(f.bg(-767716162), f.bg(-767716183));
		}

		/// <summary>
		/// Holidays is not partial and holds only string properties. Choosing or computing any
		/// calendar days is left to the code that reads them.
		/// </summary>
		public class Holidays
		{
			public static string Show => TR.Translate(f.bg(-767716200), f.bg(-767716108));
			public static string US_National => TR.Translate(f.bg(-767716104), f.bg(-767716129));
			public static string Hebrew => TR.Translate(f.bg(-767716302), f.bg(-767716308));
			public static string Christian => TR.Translate(f.bg(-767716346), f.bg(-767716225));
			/// <summary>
			/// Miscelanous is the exact identifier that callers compile against. Renaming it
			/// requires updating every reference.
			/// </summary>
			public static string Miscelanous => TR.Translate(f.bg(-767716268), f.bg(-767716277));
			public static string Halloween => TR.Translate(f.bg(-767715418), f.bg(-767695025));
			public static string Valentine => TR.Translate(f.bg(-767715425), f.bg(-767695635));
		}

		public partial class Home
		{
			/// <summary>
			/// Home is declared partial like Exif, so the C# compiler joins these members with any
			/// other partial declarations of TR.Home into one class, and two declarations must not
			/// define the same name.
			/// </summary>
			public static string Welcome => TR.Translate(f.bg(-767715340), f.bg(-767715357));
			public static string Loading => TR.Translate(f.bg(-767715386), f.bg(-767715531));
			public static string Drag_photos_here => TR.Translate(f.bg(-767715550), f.bg(-767715578));
			public static string Go_to_File_Import_to_Library => TR.Translate(f.bg(-767715471), f.bg(-767715495));
			public static string Connect_a_camera_or_memory_card => TR.Translate(f.bg(-767715677), f.bg(-767715594));
			public static string Import_from_Picasa => TR.Translate(f.bg(-767715632), f.bg(-767715790));
		}
	}
}
