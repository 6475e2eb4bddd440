/*
 * Exposes static read-only string properties, grouped into nested classes of TR, whose values come
 * from TR.Translate applied to two f.bg results. Each getter calls f.bg twice with integer
 * literals and passes the first result to Translate's first parameter and the second to its
 * second. It returns whatever Translate gives back. The properties share no state, hold no fields
 * and need no order of calls. Callers reach a text through both class names, for example
 * TR.Import.Change. Adding a text means adding another property of the same shape to the matching
 * nested class.
 */
namespace uPhoto
{
    public partial class TR
    {

        public partial class Home
        {
            /// <summary>
            /// On every read, both f.bg calls run before Translate, left argument first, because C#
            /// evaluates arguments left to right. Any side effect or exception from f.bg or
            /// Translate therefore happens on each access and propagates out of the getter to
            /// whoever read the property.
            /// </summary>
            public static string Import_from_Calretec { get { return TR.Translate(f.bg(-767715797), f.bg(-767715831)); } }
            public static string Import_Library { get { return TR.Translate(f.bg(-767715734), f.bg(-767715776)); } }
            public static string Windows_Live_Photo_Gallery { get { return TR.Translate(f.bg(-767716931), f.bg(-767716985)); } }
            /// <summary>
            /// The getter takes no arguments and has no setter, so a caller cannot supply context
            /// or override the text by assignment. The only way to get a different text is to use a
            /// different pair of numbers, or to change what f.bg or Translate return.
            /// </summary>
            public static string Found_on_this_computer { get { return TR.Translate(f.bg(-767716892), f.bg(-767716926)); } }
        }

        /// <summary>
        /// ImageView is not declared static, so new TR.ImageView() compiles, but the instance has
        /// nothing to use because every member is static. The properties are reached through the
        /// type name alone.
        /// </summary>
        public class ImageView
        {
            /// <summary>
            /// Every property in this file works the same way: each read calls TR.Translate again with
            /// two f.bg values, and nothing is cached. A caller that stores the returned string in
            /// a field keeps that copy and will not see a later result of Translate.
            /// </summary>
            public static string No_File { get { return TR.Translate(f.bg(-767717081), f.bg(-767717089)); } }
            /// <summary>
            /// The two numbers are plain int literals that the getter uses only as f.bg arguments.
            /// It does not validate, trim or post-process the string that comes back; an empty or
            /// null result from Translate reaches the caller unchanged.
            /// </summary>
            public static string File_is_corrupted { get { return TR.Translate(f.bg(-767717119), f.bg(-767717009)); } }
            public static string Video_duration { get { return TR.Translate(f.bg(-767717049), f.bg(-767717210)); } }
        }

        /// <summary>
        /// Import holds most of the file's properties. Each one is independent of the others here;
        /// reading one never reads or changes another. Because of that, reordering, adding or
        /// removing a property has no effect on the rest of the class.
        /// </summary>
        public class Import
        {
            public static string The_library_files_location { get { return TR.Translate(f.bg(-767717232), f.bg(-767717128)); } }
            public static string There_are_no_images_found { get { return TR.Translate(f.bg(-767717333), f.bg(-767717262)); } }
            public static string Find_and_select_a_folder { get { return TR.Translate(f.bg(-767716463), f.bg(-767716357)); } }
            public static string Change { get { return TR.Translate(f.bg(-767716407), f.bg(-767716571)); } }
            public static string This_PC { get { return TR.Translate(f.bg(-767716586), f.bg(-767716605)); } }
            public static string Desktop { get { return TR.Translate(f.bg(-767716491), f.bg(-767716498)); } }
            public static string no_images { get { return TR.Translate(f.bg(-767716528), f.bg(-767716533)); } }
            public static string image { get { return TR.Translate(f.bg(-767716677), f.bg(-767716714)); } }
            public static string GoUp { get { return TR.Translate(f.bg(-767716710), f.bg(-767716728)); } }
            public static string One_event_per_day { get { return TR.Translate(f.bg(-767716612), f.bg(-767716641)); } }
            public static string One_event_per_week { get { return TR.Translate(f.bg(-767716809), f.bg(-767716841)); } }
            public static string Two__hour_gaps { get { return TR.Translate(f.bg(-767716852), f.bg(-767716768)); } }
            public static string Eight__hour_gaps { get { return TR.Translate(f.bg(-767716772), f.bg(-767713858)); } }
            public static string One_event_per_folder { get { return TR.Translate(f.bg(-767713880), f.bg(-767713802)); } }
            public static string No_events { get { return TR.Translate(f.bg(-767713811), f.bg(-767713852)); } }
            public static string Split_to_Events { get { return TR.Translate(f.bg(-767713987), f.bg(-767714018)); } }
            public static string Remaining_time { get { return TR.Translate(f.bg(-767714040), f.bg(-767713940)); } }
            public static string Import_All { get { return TR.Translate(f.bg(-767713959), f.bg(-767714127)); } }
            /// <summary>
            /// The second number, -767714173, is the same literal that MCBrowser.Import_Selected
            /// passes, while the first numbers differ. The two properties still call f.bg
            /// separately. Editing the literal in one property leaves the other unchanged, so
            /// keeping them in step is a manual task.
            /// </summary>
            public static string Import_Selected { get { return TR.Translate(f.bg(-767714130), f.bg(-767714173)); } }
            public static string Stop_Import { get { return TR.Translate(f.bg(-767714051), f.bg(-767714094)); } }
            /// <summary>
            /// The getter inserts no values into the returned text. If a caller needs a count or
            /// another value in it, the caller does that after reading the property. A mismatch
            /// between the text and the caller's arguments shows only at runtime.
            /// </summary>
            public static string Import_is_completed_but_0_files_are_not_imported_because_those_files_are_corrupted { get { return TR.Translate(f.bg(-767714112), f.bg(-767714208)); } }
            public static string Import_is_completed_but_one_file_is_not_imported_because_this_file_is_corrupted { get { return TR.Translate(f.bg(-767713309), f.bg(-767713532)); } }
            public static string The_local_photo_storage_is_unaccessible_Can_not_copy_photos_into { get { return TR.Translate(f.bg(-767713633), f.bg(-767713599)); } }
            /// <summary>
            /// This text is also returned as is, with no values filled in here. The names of these
            /// properties are the only link to their callers. Renaming one breaks every caller at
            /// compile time, which is safer than changing the numbers, since nothing checks those.
            /// </summary>
            public static string There_is_insufficient_space_on_the_drive_0_to_start_import_Additional_1_is_required { get { return TR.Translate(f.bg(-767713783), f.bg(-767714922)); } }
            public static string There_is_insufficient_space_in_the_local_store_to_copy_all_photos_from_removable_drive { get { return TR.Translate(f.bg(-767714871), f.bg(-767714987)); } }
            public static string Local_store_is_changed_to { get { return TR.Translate(f.bg(-767715324), f.bg(-767715217)); } }
            public static string The_selected_location_0_can_not_be_used_as_local_store { get { return TR.Translate(f.bg(-767714380), f.bg(-767714320)); } }
            public static string Import_was_not_started { get { return TR.Translate(f.bg(-767714532), f.bg(-767714440)); } }
            public static string There_are_some_small_images_found { get { return TR.Translate(f.bg(-767714467), f.bg(-767714644)); } }
            /// <summary>
            /// This getter works exactly like its neighbours. The meaning a caller attaches to the
            /// text comes from where the text is shown, not from anything in this code.
            /// </summary>
            public static string Calretec_does_not_copy_photos { get { return TR.Translate(f.bg(-767714797), f.bg(-767714716)); } }
            public static string Photos_will_be_copied_from_network_shares_only { get { return TR.Translate(f.bg(-767728209), f.bg(-767728157)); } }
            public static string Photos_will_be_copied_from_memory_cards_only { get { return TR.Translate(f.bg(-767728333), f.bg(-767728375)); } }
            public static string Photos_will_be_copied_from_network_shares_and_memory_cards_only { get { return TR.Translate(f.bg(-767728293), f.bg(-767728500)); } }
            public static string Files_from_network_drives { get { return TR.Translate(f.bg(-767728435), f.bg(-767728620)); } }
            public static string Files_from_removable_drives { get { return TR.Translate(f.bg(-767728553), f.bg(-767727684)); } }
            public static string There_is_no_enough_free_space { get { return TR.Translate(f.bg(-767727619), f.bg(-767727680)); } }
            public static string Picasa_is_not_found { get { return TR.Translate(f.bg(-767727798), f.bg(-767727957)); } }
            public static string Wlpg_is_not_found { get { return TR.Translate(f.bg(-767727923), f.bg(-767728084)); } }
            public static string Calretec_is_not_found { get { return TR.Translate(f.bg(-767729243), f.bg(-767729266)); } }
            public static string Calretec_cannot_be_read { get { return TR.Translate(f.bg(-767729207), f.bg(-767729392)); } }
            public static string Import_is_completed { get { return TR.Translate(f.bg(-767729315), f.bg(-767729478)); } }
            public static string List_of_skipped_files { get { return TR.Translate(f.bg(-767729520), f.bg(-767729409)); } }
            public static string File_name { get { return TR.Translate(f.bg(-767729453), f.bg(-767729462)); } }
            public static string Show_details { get { return TR.Translate(f.bg(-767729606), f.bg(-767729648)); } }
            public static string Some_photos_from_this_memory_card { get { return TR.Translate(f.bg(-767729649), f.bg(-767729570)); } }
            public static string Such_photos_will_not_be { get { return TR.Translate(f.bg(-767728742), f.bg(-767728665)); } }
            public static string Copy_anyway { get { return TR.Translate(f.bg(-767728836), f.bg(-767728875)); } }
            public static string There_are_no_files { get { return TR.Translate(f.bg(-767728893), f.bg(-767728797)); } }
            public static string No_new_photos_were_imported { get { return TR.Translate(f.bg(-767728976), f.bg(-767728999)); } }
            public static string Oh_Snap_iPhone { get { return TR.Translate(f.bg(-767729034), f.bg(-767729046)); } }
            /// <summary>
            /// The last Import property ends the class. New Import texts can go anywhere inside the
            /// braces, because member order in the class has no effect on behaviour.
            /// </summary>
            public static string Oh_Snap_instructions { get { return TR.Translate(f.bg(-767726275), f.bg(-767726309)); } }
        }

        /// <summary>
        /// ImportOptions repeats the same pattern. Its properties return whatever Translate
        /// returns, including null if Translate ever returns null. The getter adds no fallback
        /// text, so a caller that needs a non-null string has to supply one itself.
        /// </summary>
        public class ImportOptions
        {
            public static string File_and_Folder { get { return TR.Translate(f.bg(-767726215), f.bg(-767726267)); } }
            public static string Files_imported_from_local_drives { get { return TR.Translate(f.bg(-767726418), f.bg(-767726341)); } }
            public static string Files_imported_from_removable_copied { get { return TR.Translate(f.bg(-767725696), f.bg(-767725607)); } }
            public static string Files_imported_from_network_copied { get { return TR.Translate(f.bg(-767725946), f.bg(-767725871)); } }
            public static string Files_imported_from_network_not { get { return TR.Translate(f.bg(-767726016), f.bg(-767727204)); } }
            public static string Copied_files_will_be_saved { get { return TR.Translate(f.bg(-767727241), f.bg(-767727290)); } }
            public static string The_options_listed_above { get { return TR.Translate(f.bg(-767727567), f.bg(-767727614)); } }
            public static string Start_Import { get { return TR.Translate(f.bg(-767726715), f.bg(-767726622)); } }
            public static string Files_on_network_drives { get { return TR.Translate(f.bg(-767726639), f.bg(-767726811)); } }
            public static string Files_on_removable_drives { get { return TR.Translate(f.bg(-767726841), f.bg(-767726743)); } }
            public static string Files_will_be_copied_to_this_PC { get { return TR.Translate(f.bg(-767726775), f.bg(-767726971)); } }
            public static string Files_will_not_be_copied_to_this_PC { get { return TR.Translate(f.bg(-767726865), f.bg(-767727065)); } }
            /// <summary>
            /// Into_0 does no formatting here either; it returns the Translate result directly. Any
            /// value meant to go into the text is added by the caller after the read.
            /// </summary>
            public static string Into_0 { get { return TR.Translate(f.bg(-767727091), f.bg(-767727008)); } }
        }

        /// <summary>
        /// InfoPanel mixes lower-case and capitalized property names. C# identifiers are
        /// case-sensitive, so description is distinct from any member spelled Description, and
        /// callers must match this exact spelling.
        /// </summary>
        public class InfoPanel
        {
            public static string Info_Panel { get { return TR.Translate(f.bg(-767727021), f.bg(-767727028)); } }
            public static string description { get { return TR.Translate(f.bg(-767724099), f.bg(-767724143)); } }
            public static string Show_Exif { get { return TR.Translate(f.bg(-767724145), f.bg(-767724059)); } }
            public static string Hide_Exif { get { return TR.Translate(f.bg(-767724075), f.bg(-767724085)); } }
            /// <summary>
            /// Add_a_description and Add_a_caption are separate properties with separate number
            /// pairs. Reading one has no bearing on the other, and neither falls back to the other
            /// when its own result is empty.
            /// </summary>
            public static string Add_a_description { get { return TR.Translate(f.bg(-767724229), f.bg(-767724263)); } }
            public static string Add_a_caption { get { return TR.Translate(f.bg(-767724175), f.bg(-767724205)); } }
            /// <summary>
            /// The returned text is not checked as a date format pattern. If a caller passes it to
            /// a date-formatting call, an invalid pattern would fail or misformat there, not in
            /// this getter.
            /// </summary>
            public static string Date_Taken_Format { get { return TR.Translate(f.bg(-767724214), f.bg(-767724376)); } }
        }

        /// <summary>
        /// Jobs groups its properties the same way as the other classes. Grouping only affects how
        /// callers name a text, for example TR.Jobs.Running. It creates no shared state between the
        /// properties.
        /// </summary>
        public class Jobs
        {
            public static string Running { get { return TR.Translate(f.bg(-767724416), f.bg(-767724289)); } }
            public static string Next { get { return TR.Translate(f.bg(-767724306), f.bg(-767724322)); } }
            public static string FailedToMove { get { return TR.Translate(f.bg(-767724350), f.bg(-767724486)); } }
            public static string MoveFolder { get { return TR.Translate(f.bg(-767724418), f.bg(-767724440)); } }
            public static string Shift_time_of_photos { get { return TR.Translate(f.bg(-767724476), f.bg(-767723612)); } }
            public static string Shifting_time_of_photos { get { return TR.Translate(f.bg(-767723621), f.bg(-767723546)); } }
            public static string Importing { get { return TR.Translate(f.bg(-767723560), f.bg(-767723723)); } }
            public static string Import_photos { get { return TR.Translate(f.bg(-767723732), f.bg(-767723771)); } }
            public static string Creating_covers { get { return TR.Translate(f.bg(-767723663), f.bg(-767723692)); } }
            public static string Finalizing { get { return TR.Translate(f.bg(-767723698), f.bg(-767723848)); } }
            /// <summary>
            /// The second number, -767723891, matches the one that MCBrowser.Searching_photos
            /// passes, while the first numbers differ. The two properties remain separate getters,
            /// each making its own f.bg and Translate calls.
            /// </summary>
            public static string Searching_photos { get { return TR.Translate(f.bg(-767723863), f.bg(-767723891)); } }
            public static string Adding_keyword { get { return TR.Translate(f.bg(-767723804), f.bg(-767723814)); } }
            public static string Adding_faces { get { return TR.Translate(f.bg(-767723980), f.bg(-767723988)); } }
            public static string Removing_keyword { get { return TR.Translate(f.bg(-767724008), f.bg(-767723908)); } }
            public static string Replacing_keyword { get { return TR.Translate(f.bg(-767723948), f.bg(-767723959)); } }
            public static string Rotate_photos { get { return TR.Translate(f.bg(-767725138), f.bg(-767725177)); } }
            public static string Rotating_photos { get { return TR.Translate(f.bg(-767725069), f.bg(-767725098)); } }
            public static string Closing_Calretec { get { return TR.Translate(f.bg(-767725120), f.bg(-767725275)); } }
            public static string Scan_images_for_changes { get { return TR.Translate(f.bg(-767725283), f.bg(-767725192)); } }
            public static string Rating { get { return TR.Translate(f.bg(-767725244), f.bg(-767725390)); } }
            public static string Writing_locations { get { return TR.Translate(f.bg(-767725396), f.bg(-767725439)); } }
            public static string Captions { get { return TR.Translate(f.bg(-767725319), f.bg(-767725355)); } }
            /// <summary>
            /// Each read repeats all three calls. Code that reads these texts in a tight loop pays
            /// that cost every time, unless it stores the result, with the staleness the ImageView
            /// comment notes.
            /// </summary>
            public static string Face_recognition { get { return TR.Translate(f.bg(-767725364), f.bg(-767725536)); } }
        }

        /// <summary>
        /// Keyword holds the same getter pattern. Its property names include underscores and
        /// trailing triple underscores that are valid C# identifiers, and callers must spell them
        /// exactly as declared.
        /// </summary>
        public class Keyword
        {
            public static string Keywords { get { return TR.Translate(f.bg(-767725542), f.bg(-767725451)); } }
            public static string Keywords__Search { get { return TR.Translate(f.bg(-767725468), f.bg(-767725497)); } }
            public static string Keywords__Edit { get { return TR.Translate(f.bg(-767724628), f.bg(-767724671)); } }
            public static string Selected { get { return TR.Translate(f.bg(-767724566), f.bg(-767724603)); } }
            public static string ContextMenu_ChangeKeyword { get { return TR.Translate(f.bg(-767724748), f.bg(-767724772)); } }
            public static string ContextMenu_DeleteKeyword { get { return TR.Translate(f.bg(-767724674), f.bg(-767724730)); } }
            public static string ChangeKeyword { get { return TR.Translate(f.bg(-767724867), f.bg(-767724911)); } }
            public static string ChangeTheKeyword_0 { get { return TR.Translate(f.bg(-767724918), f.bg(-767724819)); } }
            public static string ToANewKeyword { get { return TR.Translate(f.bg(-767724850), f.bg(-767725022)); } }
            public static string TypeNewKeywordsHere___ { get { return TR.Translate(f.bg(-767725027), f.bg(-767724954)); } }
            public static string SuggestionsBelow { get { return TR.Translate(f.bg(-767724986), f.bg(-767722055)); } }
            /// <summary>
            /// AND_NOT and EXCLUDE are ordinary string properties. Nothing in this code ties them
            /// to a query or filter operation; any such use belongs to the caller.
            /// </summary>
            public static string AND_NOT { get { return TR.Translate(f.bg(-767722095), f.bg(-767722101)); } }
            public static string EXCLUDE { get { return TR.Translate(f.bg(-767721987), f.bg(-767722025)); } }
            public static string Shift_click { get { return TR.Translate(f.bg(-767722043), f.bg(-767722181)); } }
            public static string Add_a_keyword { get { return TR.Translate(f.bg(-767722238), f.bg(-767722138)); } }
            public static string Add_keywords_0 { get { return TR.Translate(f.bg(-767722159), f.bg(-767722318)); } }
            public static string Add_keywords_0_selected { get { return TR.Translate(f.bg(-767722254), f.bg(-767722276)); } }
            public static string Filter_is_on { get { return TR.Translate(f.bg(-767722471), f.bg(-767722372)); } }
            public static string Reset { get { return TR.Translate(f.bg(-767722389), f.bg(-767699634)); } }
            public static string No_photos_selected { get { return TR.Translate(f.bg(-767722425), f.bg(-767721564)); } }
            /// <summary>
            /// _selected begins with an underscore but is still a public static property, reached
            /// as TR.Keyword._selected like any other.
            /// </summary>
            public static string _selected { get { return TR.Translate(f.bg(-767721571), f.bg(-767721483)); } }
            public static string New_keywords { get { return TR.Translate(f.bg(-767721499), f.bg(-767721512)); } }
            /// <summary>
            /// Select_photos_to_apply closes Keyword. As elsewhere, the class offers no way to list
            /// or enumerate its texts except reflection over its static properties.
            /// </summary>
            public static string Select_photos_to_apply { get { return TR.Translate(f.bg(-767721676), f.bg(-767721711)); } }
        }

        /// <summary>
        /// Library's getters follow the same two-call pattern. Reading LoadFailedMessage or
        /// DatabaseUnavailableMessage does not depend on any load state, because these properties
        /// read nothing but their own literals.
        /// </summary>
        public class Library
        {
            public static string DatabaseUnavailableTitle { get { return TR.Translate(f.bg(-767721620), f.bg(-767721801)); } }
            public static string DatabaseUnavailableMessage { get { return TR.Translate(f.bg(-767721833), f.bg(-767721732)); } }
            public static string LoadingLibrary { get { return TR.Translate(f.bg(-767721879), f.bg(-767721910)); } }
            public static string LoadFailedTitle { get { return TR.Translate(f.bg(-767723093), f.bg(-767723123)); } }
            public static string LoadFailedMessage { get { return TR.Translate(f.bg(-767723049), f.bg(-767723209)); } }
            public static string Retry { get { return TR.Translate(f.bg(-767723241), f.bg(-767723261)); } }
            public static string NotLoadedYet { get { return TR.Translate(f.bg(-767723145), f.bg(-767723158)); } }
        }

        /// <summary>
        /// LibraryBackupView includes the lower-case property never. Like description in InfoPanel,
        /// it is case-sensitive and distinct from any capitalized spelling.
        /// </summary>
        public class LibraryBackupView
        {
            public static string Library_Backup { get { return TR.Translate(f.bg(-767723337), f.bg(-767723362)); } }
            public static string Last_backup_was_on { get { return TR.Translate(f.bg(-767723381), f.bg(-767723298)); } }
            public static string Last_backup_path { get { return TR.Translate(f.bg(-767723468), f.bg(-767723491)); } }
            public static string This_backup_path { get { return TR.Translate(f.bg(-767723403), f.bg(-767723430)); } }
            public static string never { get { return TR.Translate(f.bg(-767722574), f.bg(-767722604)); } }
            public static string Backup_library { get { return TR.Translate(f.bg(-767722600), f.bg(-767722525)); } }
            /// <summary>
            /// Backup_library and Restore_library each return only a string. Reading them starts no
            /// operation, because the getter does nothing besides the f.bg and Translate calls.
            /// </summary>
            public static string Restore_library { get { return TR.Translate(f.bg(-767722532), f.bg(-767722716)); } }
        }

        /// <summary>
        /// MAPI exposes one independent getter per text. Nothing in this class maps a numeric
        /// result value to one of these properties, so a caller that picks a text by a code has to
        /// do that mapping itself.
        /// </summary>
        public class MAPI
        {
            public static string OK { get { return TR.Translate(f.bg(-767722723), f.bg(-767722737)); } }
            public static string User_abort { get { return TR.Translate(f.bg(-767722640), f.bg(-767722646)); } }
            public static string General_MAPI_failure { get { return TR.Translate(f.bg(-767722681), f.bg(-767722841)); } }
            public static string MAPI_login_failure { get { return TR.Translate(f.bg(-767722874), f.bg(-767722760)); } }
            public static string Disk_full { get { return TR.Translate(f.bg(-767722787), f.bg(-767722954)); } }
            public static string Insufficient_memory { get { return TR.Translate(f.bg(-767722974), f.bg(-767723003)); } }
            public static string Access_denied { get { return TR.Translate(f.bg(-767722905), f.bg(-767722916)); } }
            /// <summary>
            /// unknown is lower-case and is distinct from Unknown_recipient. Both are separate
            /// getters with unrelated number pairs.
            /// </summary>
            public static string unknown { get { return TR.Translate(f.bg(-767736396), f.bg(-767736413)); } }
            public static string Too_many_sessions { get { return TR.Translate(f.bg(-767736417), f.bg(-767736336)); } }
            public static string Too_many_files_were_specified { get { return TR.Translate(f.bg(-767736364), f.bg(-767736515)); } }
            public static string Too_many_recipients_were_specified { get { return TR.Translate(f.bg(-767736571), f.bg(-767736489)); } }
            public static string A_specified_attachment_was_not_found { get { return TR.Translate(f.bg(-767736647), f.bg(-767736695)); } }
            public static string Attachment_open_failure { get { return TR.Translate(f.bg(-767736615), f.bg(-767736796)); } }
            public static string Attachment_write_failure { get { return TR.Translate(f.bg(-767736829), f.bg(-767736721)); } }
            public static string Unknown_recipient { get { return TR.Translate(f.bg(-767736757), f.bg(-767735892)); } }
            public static string Bad_recipient_type { get { return TR.Translate(f.bg(-767735935), f.bg(-767735837)); } }
            public static string No_messages { get { return TR.Translate(f.bg(-767735867), f.bg(-767736004)); } }
            public static string Invalid_message { get { return TR.Translate(f.bg(-767736041), f.bg(-767736054)); } }
            public static string Text_too_large { get { return TR.Translate(f.bg(-767735967), f.bg(-767735993)); } }
            public static string Invalid_session { get { return TR.Translate(f.bg(-767736131), f.bg(-767736176)); } }
            public static string Type_not_supported { get { return TR.Translate(f.bg(-767736073), f.bg(-767736087)); } }
            public static string A_recipient_was_specified_ambiguously { get { return TR.Translate(f.bg(-767736117), f.bg(-767736296)); } }
            public static string Message_in_use { get { return TR.Translate(f.bg(-767736215), f.bg(-767736241)); } }
            public static string Network_failure { get { return TR.Translate(f.bg(-767737435), f.bg(-767737448)); } }
            public static string Invalid_edit_fields { get { return TR.Translate(f.bg(-767737345), f.bg(-767737378)); } }
            public static string Invalid_recipients { get { return TR.Translate(f.bg(-767737551), f.bg(-767737581)); } }
            /// <summary>
            /// Not_supported and Type_not_supported are separate properties. Choosing the wrong one
            /// compiles without complaint, because every property has the same type and shape.
            /// </summary>
            public static string Not_supported { get { return TR.Translate(f.bg(-767737483), f.bg(-767737494)); } }
        }

        public partial class MCBrowser
        {
            /// <summary>
            /// MCBrowser is declared partial, which the language allows, so more members of this
            /// class could be declared elsewhere without editing this one. Its properties here use
            /// the same two-call getter.
            /// </summary>
            public static string Add_event_name { get { return TR.Translate(f.bg(-767737533), f.bg(-767737694)); } }
            public static string All_Photos { get { return TR.Translate(f.bg(-767737702), f.bg(-767737615)); } }
            public static string New_Photos { get { return TR.Translate(f.bg(-767737618), f.bg(-767737659)); } }
            public static string Import_0_Photos { get { return TR.Translate(f.bg(-767737806), f.bg(-767737838)); } }
            /// <summary>
            /// This second number matches Import.Import_Selected. As with any shared literal, each
            /// property keeps its own copy, and editing one does not update the other.
            /// </summary>
            public static string Import_Selected { get { return TR.Translate(f.bg(-767737846), f.bg(-767714173)); } }
            public static string is_imported_already { get { return TR.Translate(f.bg(-767737750), f.bg(-767736906)); } }
            public static string are_imported_already { get { return TR.Translate(f.bg(-767736938), f.bg(-767736845)); } }
            public static string There_are_no_new_photos { get { return TR.Translate(f.bg(-767736879), f.bg(-767737031)); } }
            /// <summary>
            /// This second number matches Jobs.Searching_photos, and the same rule applies: each
            /// literal is a separate copy.
            /// </summary>
            public static string Searching_photos { get { return TR.Translate(f.bg(-767737061), f.bg(-767723891)); } }
            public static string Searching_photos_found { get { return TR.Translate(f.bg(-767736968), f.bg(-767737021)); } }
            public static string Hide_already_imported { get { return TR.Translate(f.bg(-767737195), f.bg(-767737089)); } }
            public static string Split_Events { get { return TR.Translate(f.bg(-767737133), f.bg(-767737292)); } }
        }

        /// <summary>
        /// MultiplePad holds five one-word texts with the same getter shape. Their order in the
        /// class has no effect on behaviour.
        /// </summary>
        public class MultiplePad
        {
            public static string Photos { get { return TR.Translate(f.bg(-767737309), f.bg(-767737320)); } }
            public static string Movies { get { return TR.Translate(f.bg(-767737334), f.bg(-767737245)); } }
            public static string Events { get { return TR.Translate(f.bg(-767737259), f.bg(-767737270)); } }
            public static string Albums { get { return TR.Translate(f.bg(-767734340), f.bg(-767734379)); } }
            public static string Persons { get { return TR.Translate(f.bg(-767734393), f.bg(-767734275)); } }
        }

        /// <summary>
        /// NavigationBar pairs a short text with a matching _Message text. Each member of the pair
        /// is read independently, and reading one does not load or check the other.
        /// </summary>
        public class NavigationBar
        {
            public static string High_CPU_Usage { get { return TR.Translate(f.bg(-767734292), f.bg(-767734325)); } }
            public static string High_CPU_Usage_Message { get { return TR.Translate(f.bg(-767734492), f.bg(-767734517)); } }
            public static string Insiders_build { get { return TR.Translate(f.bg(-767734642), f.bg(-767734547)); } }
            public static string Insiders_build_Message { get { return TR.Translate(f.bg(-767734586), f.bg(-767734739)); } }
        }

        /// <summary>
        /// The attribute fixes the XML type name as CalretecUpdateTR, so XmlSerializer keeps
        /// using that name even if this C# class is renamed. Its members are static, and
        /// XmlSerializer writes only instance members, so none of these texts appear in serialized
        /// output.
        /// </summary>
        [System.Xml.Serialization.XmlType("CalretecUpdateTR")]
        public class CalretecUpdate
        {
            /// <summary>
            /// Each pair of numbers is passed through f.bg independently. Swapping the two
            /// arguments of any property changes what Translate receives, and the compiler does not
            /// catch it.
            /// </summary>
            public static string Calretec_server_is_not_accessible_at_the_moment { get { return TR.Translate(f.bg(-767734701), f.bg(-767733864)); } }
            /// <summary>
            /// These getters behave like all the others. The XmlType attribute on the enclosing
            /// class does not change how they are read or what they return.
            /// </summary>
            public static string New_version_of_Calretec_is_released { get { return TR.Translate(f.bg(-767733813), f.bg(-767734004)); } }
            public static string The_latest_version_of_Calretec_is_installed_already { get { return TR.Translate(f.bg(-767733941), f.bg(-767734020)); } }
            /// <summary>
            /// Update_package_was_not_downloaded_with_success only returns a string. Nothing here
            /// reports success or failure; that state lives with the caller.
            /// </summary>
            public static string Update_package_was_not_downloaded_with_success { get { return TR.Translate(f.bg(-767734221), f.bg(-767734147)); } }
        }

        /// <summary>
        /// Places has the most properties after Import. Each one stands alone, with no shared
        /// fields or helpers, so a property can be added or removed without touching the rest of
        /// the class.
        /// </summary>
        public class Places
        {
            public static string Filter_by_place { get { return TR.Translate(f.bg(-767735387), f.bg(-767735418)); } }
            public static string There_are_no_photos { get { return TR.Translate(f.bg(-767735311), f.bg(-767735330)); } }
            public static string Filter_by_person { get { return TR.Translate(f.bg(-767735505), f.bg(-767735551)); } }
            public static string Type_a_name { get { return TR.Translate(f.bg(-767735431), f.bg(-767735458)); } }
            public static string Map { get { return TR.Translate(f.bg(-767735476), f.bg(-767735619)); } }
            public static string Map_services_unavailable { get { return TR.Translate(f.bg(-767735645), f.bg(-767735667)); } }
            public static string Browser { get { return TR.Translate(f.bg(-767735788), f.bg(-767735807)); } }
            public static string Grid { get { return TR.Translate(f.bg(-767735693), f.bg(-767735711)); } }
            public static string Tracks { get { return TR.Translate(f.bg(-767735724), f.bg(-767735744)); } }
            public static string Info { get { return TR.Translate(f.bg(-767734859), f.bg(-767734877)); } }
            /// <summary>
            /// All_0 adds no values to its text. A caller that wants a number or name inside the
            /// text supplies it after reading the property.
            /// </summary>
            public static string All_0 { get { return TR.Translate(f.bg(-767734890), f.bg(-767734907)); } }
            public static string Empty { get { return TR.Translate(f.bg(-767734795), f.bg(-767734816)); } }
            public static string Add_a_Location { get { return TR.Translate(f.bg(-767734830), f.bg(-767734986)); } }
            public static string Multiple_locations { get { return TR.Translate(f.bg(-767734994), f.bg(-767735026)); } }
            public static string You_are_about_to_assign { get { return TR.Translate(f.bg(-767734937), f.bg(-767734976)); } }
            public static string Coordinates { get { return TR.Translate(f.bg(-767735266), f.bg(-767735177)); } }
            public static string Click_on_the_map { get { return TR.Translate(f.bg(-767735198), f.bg(-767735228)); } }
            public static string You_are_about_to_remove_locations { get { return TR.Translate(f.bg(-767732307), f.bg(-767732228)); } }
            public static string Locations_are_removed { get { return TR.Translate(f.bg(-767732401), f.bg(-767732566)); } }
            public static string You_are_about_to_delete_GPS { get { return TR.Translate(f.bg(-767732496), f.bg(-767732519)); } }
            public static string You_are_about_to_delete_IPTC { get { return TR.Translate(f.bg(-767732640), f.bg(-767731786)); } }
            public static string Photos_with_GPS_tag { get { return TR.Translate(f.bg(-767731746), f.bg(-767731905)); } }
            public static string Photos_with_IPTC_data { get { return TR.Translate(f.bg(-767731950), f.bg(-767731855)); } }
            public static string Photos_without_GPS_tag { get { return TR.Translate(f.bg(-767731886), f.bg(-767732034)); } }
            public static string Photos_in_the_Library { get { return TR.Translate(f.bg(-767732080), f.bg(-767731969)); } }
            public static string Photos_without_IPTC_data { get { return TR.Translate(f.bg(-767732016), f.bg(-767732166)); } }
            public static string View_All { get { return TR.Translate(f.bg(-767732198), f.bg(-767732108)); } }
            /// <summary>
            /// The_file_0 likewise returns the Translate result unformatted. Whatever is meant to
            /// fill the text is added by the caller.
            /// </summary>
            public static string The_file_0 { get { return TR.Translate(f.bg(-767732121), f.bg(-767732129)); } }
            public static string GPX_Tracks { get { return TR.Translate(f.bg(-767733333), f.bg(-767733373)); } }
            public static string Add_a_Track { get { return TR.Translate(f.bg(-767733264), f.bg(-767733271)); } }
            public static string Show_on_map { get { return TR.Translate(f.bg(-767733310), f.bg(-767733445)); } }
            public static string Date { get { return TR.Translate(f.bg(-767733463), f.bg(-767733497)); } }
            /// <summary>
            /// Title's second number lies far from its neighbours' values. Each pair is handled on
            /// its own, so the numbers need not follow any order across properties.
            /// </summary>
            public static string Title { get { return TR.Translate(f.bg(-767733494), f.bg(-767717437)); } }
            public static string Creator { get { return TR.Translate(f.bg(-767733383), f.bg(-767733422)); } }
            public static string File { get { return TR.Translate(f.bg(-767733436), f.bg(-767733582)); } }
            public static string Delete_Track { get { return TR.Translate(f.bg(-767733575), f.bg(-767733601)); } }
            public static string Country { get { return TR.Translate(f.bg(-767733622), f.bg(-767733529)); } }
            public static string State { get { return TR.Translate(f.bg(-767733527), f.bg(-767733564)); } }
            public static string City { get { return TR.Translate(f.bg(-767733560), f.bg(-767733722)); } }
            public static string Location { get { return TR.Translate(f.bg(-767733715), f.bg(-767733753)); } }
            public static string Location_address { get { return TR.Translate(f.bg(-767733642), f.bg(-767733656)); } }
            public static string Sublocation { get { return TR.Translate(f.bg(-767732811), f.bg(-767732822)); } }
            public static string Province { get { return TR.Translate(f.bg(-767732840), f.bg(-767732750)); } }
            public static string Clear { get { return TR.Translate(f.bg(-767732753), f.bg(-767732774)); } }
            public static string Large_map { get { return TR.Translate(f.bg(-767732786), f.bg(-767732935)); } }
            public static string Edit_location { get { return TR.Translate(f.bg(-767732972), f.bg(-767732981)); } }
            /// <summary>
            /// A new property copies this shape with a new pair of literals. The compiler checks
            /// nothing about the pair, so a wrong or reused number shows up only at runtime, in the
            /// text returned to callers.
            /// </summary>
            public static string Set_location_on_map { get { return TR.Translate(f.bg(-767732889), f.bg(-767732924)); } }
        }
    }
}
