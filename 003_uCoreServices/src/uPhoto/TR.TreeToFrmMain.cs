/*
 * Exposes named string values as read-only static properties, grouped into Tree and a set of
 * form-named classes nested inside TR. Each getter passes the results of two f.bg calls, evaluated
 * left to right, to Translate and returns whatever Translate gives back. No property reads
 * another, and nothing here holds a field, a cache or a setup step, so properties can be read in
 * any order and at any time. Callers reach a value through its full class path, for example
 * TR.frmMain.Importing or TR.Tree.Photos. Exceptions raised by f.bg or Translate are not caught
 * here and reach whoever read the property. A few entries pass the same second number while their
 * first numbers differ.
 */
namespace uPhoto;

public partial class TR
{
    public partial class Tree
    {
        /// <summary>
        /// Every getter here calls ju afresh on each read and caches nothing, so a value read twice
        /// can differ if whatever ju consults changes in between. Store the result locally when one
        /// text must stay the same across a whole operation.
        /// </summary>
        public static string Show_Media_Types { get => Translate(f.bg(-767766613), f.bg(-767766641)); }

        /// <summary>
        /// Show_Timeline and Timeline pass different pairs of numbers, so they are independent
        /// entries. Editing either property's arguments leaves the other property untouched.
        /// </summary>
        public static string Show_Timeline { get => Translate(f.bg(-767766554), f.bg(-767766561)); }

        public static string Search_results { get => Translate(f.bg(-767766581), f.bg(-767766751)); }

        /// <summary>
        /// SECTIONS, LIBRARY, RECENT, DEVICES, WEB and MEDIATYPES are written in capitals but
        /// behave like every other getter here: one Translate call with two f.bg arguments on each
        /// read, and no setter.
        /// </summary>
        public static string SECTIONS { get => Translate(f.bg(-767766758), f.bg(-767766666)); }

        public static string LIBRARY { get => Translate(f.bg(-767766663), f.bg(-767766700)); }

        public static string RECENT { get => Translate(f.bg(-767766714), f.bg(-767766860)); }

        public static string DEVICES { get => Translate(f.bg(-767766855), f.bg(-767766892)); }

        public static string WEB { get => Translate(f.bg(-767766906), f.bg(-767766903)); }

        /// <summary>
        /// MEDIATYPES and Show_Media_Types take separate number pairs, so nothing in this class
        /// keeps their results equal.
        /// </summary>
        public static string MEDIATYPES { get => Translate(f.bg(-767766811), f.bg(-767766817)); }

        /// <summary>
        /// The second argument is given as a bare number. Copy it exactly from an existing entry,
        /// because a mistyped number builds without error and only shows up at run time.
        /// </summary>
        public static string ALBUMS { get => Translate(f.bg(-767766835), f.bg(-767703881)); }

        /// <summary>
        /// The second argument here is the same one frmKnownFolders.Folders uses. Changing it in
        /// one place and not the other makes the two entries disagree.
        /// </summary>
        public static string FOLDERS { get => Translate(f.bg(-767766981), f.bg(-767703824)); }

        /// <summary>
        /// My_albums and ALBUMS share neither argument. They are two separate entries even though
        /// their names overlap.
        /// </summary>
        public static string My_albums { get => Translate(f.bg(-767767018), f.bg(-767767037)); }

        public static string Events { get => Translate(f.bg(-767766925), f.bg(-767721249)); }

        public static string Photos { get => Translate(f.bg(-767766943), f.bg(-767704001)); }

        public static string Years { get => Translate(f.bg(-767766945), f.bg(-767766964)); }

        public static string Months { get => Translate(f.bg(-767768144), f.bg(-767768146)); }

        public static string Faces { get => Translate(f.bg(-767768173), f.bg(-767694276)); }

        public static string People { get => Translate(f.bg(-767768192), f.bg(-767694119)); }

        public static string Places { get => Translate(f.bg(-767768066), f.bg(-767768084)); }

        public static string Moments { get => Translate(f.bg(-767768111), f.bg(-767768116)); }

        public static string Holidays { get => Translate(f.bg(-767768258), f.bg(-767768278)); }

        public static string Calendar { get => Translate(f.bg(-767768291), f.bg(-767768311)); }

        public static string Timeline { get => Translate(f.bg(-767768200), f.bg(-767768236)); }

        public static string Protected { get => Translate(f.bg(-767768249), f.bg(-767768400)); }

        public static string Duplicates { get => Translate(f.bg(-767768416), f.bg(-767768422)); }

        /// <summary>
        /// The digits in Last_12_Months are only part of the identifier. The getter reads no number
        /// from the name and takes no input.
        /// </summary>
        public static string Last_12_Months { get => Translate(f.bg(-767768437), f.bg(-767768351)); }

        /// <summary>
        /// The second argument is shared with frmMain.Last_Import, while the first arguments
        /// differ. The two entries stay separate properties even though part of their input
        /// matches.
        /// </summary>
        public static string Last_Import { get => Translate(f.bg(-767768358), f.bg(-767768523)); }

        /// <summary>
        /// Flagged and Favorites sit next to each other with unrelated argument pairs. The order in
        /// which properties are declared in a class has no effect on what any getter returns.
        /// </summary>
        public static string Flagged { get => Translate(f.bg(-767768543), f.bg(-767750137)); }

        public static string Favorites { get => Translate(f.bg(-767768548), f.bg(-767768567)); }

        public static string Trash { get => Translate(f.bg(-767768455), f.bg(-767768490)); }

        public static string Memory_card { get => Translate(f.bg(-767768506), f.bg(-767767631)); }

        /// <summary>
        /// The getters from Flickr through SmugMug, and Instagram further down, each take a
        /// distinct number pair. Renaming one of them breaks only callers of that member, because
        /// no getter refers to another.
        /// </summary>
        public static string Flickr { get => Translate(f.bg(-767767633), f.bg(-767756066)); }

        public static string Google { get => Translate(f.bg(-767767651), f.bg(-767756228)); }

        public static string Facebook { get => Translate(f.bg(-767767669), f.bg(-767756264)); }

        public static string Twitter { get => Translate(f.bg(-767767577), f.bg(-767755341)); }

        public static string Camera_Roll { get => Translate(f.bg(-767767598), f.bg(-767767603)); }

        public static string SmugMug { get => Translate(f.bg(-767767749), f.bg(-767767786)); }

        /// <summary>
        /// HDR, Panoramas, Portrait, Videos, Selfies, LongExposure and Screenshots follow the same
        /// pattern. No list or loop here enumerates these properties, so a new entry in this group
        /// needs its own getter with both arguments.
        /// </summary>
        public static string HDR { get => Translate(f.bg(-767767784), f.bg(-767749588)); }

        public static string Panoramas { get => Translate(f.bg(-767767797), f.bg(-767767708)); }

        public static string Portrait { get => Translate(f.bg(-767767724), f.bg(-767707904)); }

        public static string Videos { get => Translate(f.bg(-767767744), f.bg(-767703939)); }

        public static string Selfies { get => Translate(f.bg(-767767874), f.bg(-767767891)); }

        public static string LongExposure { get => Translate(f.bg(-767767905), f.bg(-767767817)); }

        public static string Screenshots { get => Translate(f.bg(-767767837), f.bg(-767767846)); }

        public static string Instagram { get => Translate(f.bg(-767767864), f.bg(-767768027)); }

        /// <summary>
        /// ActiveJobs returns text only. It reads no job state and holds no count.
        /// </summary>
        public static string ActiveJobs { get => Translate(f.bg(-767768043), f.bg(-767768049)); }

        /// <summary>
        /// InvalidCharacters and CannotRenameRoot only supply text. The checks that decide when
        /// they are shown are not made by these getters.
        /// </summary>
        public static string InvalidCharacters { get => Translate(f.bg(-767765060), f.bg(-767765103)); }

        public static string CannotRenameRoot { get => Translate(f.bg(-767765048), f.bg(-767765204)); }

        /// <summary>
        /// DragCreateAlbum and DragAddToAlbum are separate entries with distinct arguments. Neither
        /// is built from ALBUMS or My_albums.
        /// </summary>
        public static string DragCreateAlbum { get => Translate(f.bg(-767765137), f.bg(-767765182)); }

        public static string DragAddToAlbum { get => Translate(f.bg(-767765316), f.bg(-767765358)); }

        /// <summary>
        /// This property and You_are_about_to_remove_the_folder_0 pass the same second argument, so
        /// editing that number affects both.
        /// </summary>
        public static string RemoveFolder { get => Translate(f.bg(-767765375), f.bg(-767765255)); }

        /// <summary>
        /// Import_to_Library, Import_Files and Add_New_Item are three independent entries. None of
        /// them is built from LIBRARY or from any other property.
        /// </summary>
        public static string Import_to_Library { get => Translate(f.bg(-767765408), f.bg(-767765435)); }

        /// <summary>
        /// The second argument is the same as the one LIBRARY uses. Keep the two in step if either
        /// is changed.
        /// </summary>
        public static string My_Collection { get => Translate(f.bg(-767764547), f.bg(-767766700)); }

        public static string Import_Files { get => Translate(f.bg(-767764590), f.bg(-767764598)); }

        public static string Add_New_Item { get => Translate(f.bg(-767764501), f.bg(-767764541)); }

        public static string You_are_about_to_remove_the_folder_0 { get => Translate(f.bg(-767764704), f.bg(-767765255)); }

        /// <summary>
        /// Folders_layout, Flat_list and Nested_folders are plain getters, as are the cover and
        /// sort entries after them. Nothing here records which option is selected.
        /// </summary>
        public static string Folders_layout { get => Translate(f.bg(-767764624), f.bg(-767764650)); }

        public static string Flat_list { get => Translate(f.bg(-767764672), f.bg(-767764803)); }

        public static string Nested_folders { get => Translate(f.bg(-767764819), f.bg(-767764861)); }

        /// <summary>
        /// Folder_covers, No_covers, Small_covers and Large_covers each pass their own numbers.
        /// Reading one has no effect on the others.
        /// </summary>
        public static string Folder_covers { get => Translate(f.bg(-767764740), f.bg(-767764779)); }

        public static string No_covers { get => Translate(f.bg(-767764786), f.bg(-767764933)); }

        public static string Small_covers { get => Translate(f.bg(-767764949), f.bg(-767764989)); }

        public static string Large_covers { get => Translate(f.bg(-767764866), f.bg(-767764906)); }

        /// <summary>
        /// Sort and the four sort entries after it take no input, so any chosen order is not stored
        /// or applied in this class.
        /// </summary>
        public static string Sort { get => Translate(f.bg(-767764923), f.bg(-767716055)); }

        public static string ByName { get => Translate(f.bg(-767766091), f.bg(-767766109)); }

        public static string Newest { get => Translate(f.bg(-767766123), f.bg(-767766141)); }

        public static string Oldest { get => Translate(f.bg(-767766019), f.bg(-767766037)); }

        /// <summary>
        /// RecentChanged is the last member of Tree. The classes that follow are siblings nested
        /// directly in TR, not inside Tree, so they are reached as TR.frmAbout, TR.frmMain and so
        /// on.
        /// </summary>
        public static string RecentChanged { get => Translate(f.bg(-767766075), f.bg(-767766214)); }
    }

    /// <summary>
    /// The class is not static, but every member is a static property, so creating an instance
    /// gives no access to these texts.
    /// </summary>
    public class frmAbout
    {
        /// <summary>
        /// Both frmAbout members are static getters with no backing field. Because frmAbout
        /// declares no constructor, the compiler supplies a public parameterless one.
        /// </summary>
        public static string About_Calretec { get => Translate(f.bg(-767766244), f.bg(-767766148)); }

        public static string End_User_License_Agreement { get => Translate(f.bg(-767766186), f.bg(-767766340)); }
    }

    /// <summary>
    /// Like frmAbout, frmAuthorization is an ordinary class that holds only static getters. Code
    /// reaches them through the type name, for example TR.frmAuthorization.Password.
    /// </summary>
    public class frmAuthorization
    {
        /// <summary>
        /// The name _Authorization differs from the class name frmAuthorization. C# rejects a
        /// member named exactly like its enclosing type, so the two names must stay different.
        /// </summary>
        public static string _Authorization { get => Translate(f.bg(-767766371), f.bg(-767766298)); }

        /// <summary>
        /// Sign_In_to_unlock_all_safes and Sign_In_to_reset_password_for_safe pass arguments
        /// different from those of Sign_In and frmMain.Sign_In_to_register. Each is a separate
        /// Translate call.
        /// </summary>
        public static string Sign_In_to_unlock_all_safes { get => Translate(f.bg(-767766318), f.bg(-767766495)); }

        public static string Sign_In_to_reset_password_for_safe { get => Translate(f.bg(-767766403), f.bg(-767765581)); }

        /// <summary>
        /// The second argument is shared with frmEmailImages.Email. These are two separate
        /// properties in different classes that pass the same number.
        /// </summary>
        public static string Email { get => Translate(f.bg(-767765623), f.bg(-767756143)); }

        public static string Password { get => Translate(f.bg(-767765526), f.bg(-767765558)); }

        /// <summary>
        /// New_Password and New_Password_Verify are two entries with unrelated numbers. Neither
        /// getter compares or checks a password.
        /// </summary>
        public static string New_Password { get => Translate(f.bg(-767765699), f.bg(-767765735)); }

        public static string New_Password_Verify { get => Translate(f.bg(-767765644), f.bg(-767765669)); }

        public static string Sign_In { get => Translate(f.bg(-767765839), f.bg(-767765872)); }

        /// <summary>
        /// Change here and the Change_ members of frmEditTime and frmLibraryManage are unrelated
        /// entries. They share no argument.
        /// </summary>
        public static string Change { get => Translate(f.bg(-767765886), f.bg(-767716571)); }

        public static string wrong_password { get => Translate(f.bg(-767765788), f.bg(-767765810)); }

        public static string Change_password_of_your_account { get => Translate(f.bg(-767765957), f.bg(-767765902)); }

        public static string Create_account { get => Translate(f.bg(-767765924), f.bg(-767691967)); }

        public static string Forgot_password { get => Translate(f.bg(-767763034), f.bg(-767763071)); }

        public static string This_procedure { get => Translate(f.bg(-767762952), f.bg(-767763006)); }

        /// <summary>
        /// The error entries in this class, from Your_email_or_password_was_entered_incorrectly
        /// down to New_password_can_not_be_blank, only return strings. None of them throws or
        /// validates input.
        /// </summary>
        public static string Your_email_or_password_was_entered_incorrectly { get => Translate(f.bg(-767763272), f.bg(-767763230)); }

        public static string Another_account_is_registered_in_Calretec_already { get => Translate(f.bg(-767763393), f.bg(-767763358)); }

        public static string Password_is_changed_with_success { get => Translate(f.bg(-767762501), f.bg(-767762445)); }

        public static string New_password_and_verified_new_password_does_not_match { get => Translate(f.bg(-767762469), f.bg(-767762676)); }

        public static string New_password_can_not_be_blank { get => Translate(f.bg(-767762624), f.bg(-767762787)); }
    }

   /// <summary>
   /// This is the only static class in the file, so unlike the other form classes it cannot be
   /// instantiated.
   /// </summary>
   public static class frmBatchRename
   {
        /// <summary>
        /// Since frmBatchRename is static, the compiler requires every member to be static too.
        /// Adding an instance member here fails to build.
        /// </summary>
        public static string Batch_rename_files { get => Translate(f.bg(-767762695), f.bg(-767762751)); }

        public static string Rename_files { get => Translate(f.bg(-767762906), f.bg(-767762940)); }

        public static string You_are_about_to_rename_0 { get => Translate(f.bg(-767762829), f.bg(-767762878)); }

        public static string New_file_name { get => Translate(f.bg(-767763981), f.bg(-767764002)); }

        public static string Sample { get => Translate(f.bg(-767764021), f.bg(-767764177)); }

        public static string Sequential_number { get => Translate(f.bg(-767764207), f.bg(-767764104)); }

        public static string Do_not_add_a_number { get => Translate(f.bg(-767764144), f.bg(-767764295)); }

        public static string Add_numbers_to_names { get => Translate(f.bg(-767764322), f.bg(-767764252)); }

        public static string Start_with { get => Translate(f.bg(-767764261), f.bg(-767764421)); }

        /// <summary>
        /// No_leading_zero and Leading_zeros are separate entries. These getters take no input, so
        /// a digit count cannot be passed through them.
        /// </summary>
        public static string No_leading_zero { get => Translate(f.bg(-767764439), f.bg(-767764366)); }

        public static string Leading_zeros { get => Translate(f.bg(-767764388), f.bg(-767763525)); }

        public static string Timestamp { get => Translate(f.bg(-767763582), f.bg(-767763483)); }

        public static string Do_not_add_timestamps { get => Translate(f.bg(-767763499), f.bg(-767763656)); }

        public static string Add_timestamps_to_names { get => Translate(f.bg(-767763684), f.bg(-767763615)); }

        /// <summary>
        /// Inside frmBatchRename, an unqualified Format refers to this property. Calls written as
        /// string.Format are unaffected.
        /// </summary>
        public static string Format { get => Translate(f.bg(-767763645), f.bg(-767763801)); }

        public static string Batch_rename_completed { get => Translate(f.bg(-767763799), f.bg(-767763715)); }

        public static string Current_name { get => Translate(f.bg(-767763746), f.bg(-767763908)); }

        public static string New_name { get => Translate(f.bg(-767763925), f.bg(-767763955)); }

        public static string Please_select_one_or_several_images_to_proceed { get => Translate(f.bg(-767763844), f.bg(-767777352)); }
    }

    /// <summary>
    /// frmEditCaptions has its own argument pair for each of its five entries: the combined
    /// Change_caption_or_description, and separate Change_ and Enter_a_ entries for caption and
    /// description.
    /// </summary>
    public class frmEditCaptions
    {
        public static string Change_caption_or_description { get => Translate(f.bg(-767777294), f.bg(-767777330)); }

        public static string Change_Caption { get => Translate(f.bg(-767777511), f.bg(-767777438)); }

        public static string Change_Description { get => Translate(f.bg(-767777441), f.bg(-767777628)); }

        public static string Enter_a_Description { get => Translate(f.bg(-767777635), f.bg(-767777565)); }

        public static string Enter_a_Caption { get => Translate(f.bg(-767777575), f.bg(-767777757)); }
    }

    /// <summary>
    /// The time entries in frmEditTime hold no dates. Any date or range shown next to them comes
    /// from whoever reads the property.
    /// </summary>
    public class frmEditTime
    {
       public static string Change_time_of_selected_photos { get => Translate(f.bg(-767777763), f.bg(-767777686)); }

       public static string Time_of_photos { get => Translate(f.bg(-767776836), f.bg(-767776867)); }

       public static string New_time_for_basic_photo { get => Translate(f.bg(-767776769), f.bg(-767776830)); }

       public static string New_time_of_photos { get => Translate(f.bg(-767776992), f.bg(-767777011)); }

       public static string Modify_original_files { get => Translate(f.bg(-767776941), f.bg(-767777093)); }

       public static string Change_time { get => Translate(f.bg(-767777152), f.bg(-767777054)); }

       public static string New_date_and_time { get => Translate(f.bg(-767777072), f.bg(-767777220)); }

       public static string Date_range_of_photos { get => Translate(f.bg(-767777254), f.bg(-767777179)); }

       /// <summary>
       /// New_date_and_time_of_the_earliest and New_date_and_time are separate entries with
       /// different numbers.
       /// </summary>
       public static string New_date_and_time_of_the_earliest { get => Translate(f.bg(-767777192), f.bg(-767778412)); }

       public static string New_date_range_of_photos { get => Translate(f.bg(-767778330), f.bg(-767778355)); }
    }

    /// <summary>
    /// Default_Mail and Windows_10_Mail in frmEmailImages are two fixed entries. Choosing between
    /// them is not done in this class.
    /// </summary>
    public class frmEmailImages
    {
        public static string New_Message { get => Translate(f.bg(-767778516), f.bg(-767778547)); }

        public static string To { get => Translate(f.bg(-767778437), f.bg(-767778477)); }

        public static string Subject { get => Translate(f.bg(-767778471), f.bg(-767778630)); }

        public static string Images_size { get => Translate(f.bg(-767778643), f.bg(-767778678)); }

        public static string Email_photos { get => Translate(f.bg(-767778567), f.bg(-767778617)); }

        public static string Selected_photos { get => Translate(f.bg(-767778766), f.bg(-767778785)); }

        public static string Size_of_photos { get => Translate(f.bg(-767778807), f.bg(-767778731)); }

        public static string Recipient { get => Translate(f.bg(-767778738), f.bg(-767777887)); }

        public static string Message_text { get => Translate(f.bg(-767777903), f.bg(-767777793)); }

        public static string Add_Message_Text { get => Translate(f.bg(-767777814), f.bg(-767777996)); }

        public static string Email { get => Translate(f.bg(-767778001), f.bg(-767756143)); }

        public static string Default_Mail { get => Translate(f.bg(-767778046), f.bg(-767777952)); }

        public static string Windows_10_Mail { get => Translate(f.bg(-767777953), f.bg(-767778120)); }

        /// <summary>
        /// Convert_RAW here and frmExportPhotos.Convert_RAW_and_HEIC_formats_to_JPEG pass different
        /// arguments. Changing one property's numbers does not touch the other.
        /// </summary>
        public static string Convert_RAW { get => Translate(f.bg(-767778158), f.bg(-767778061)); }

        public static string Email_signature { get => Translate(f.bg(-767778094), f.bg(-767778241)); }
    }

   public class frmExportPhotos
   {
        /// <summary>
        /// Export_0_with_total_size_1 and
        /// There_is_no_enough_free_space_on_drive_0_to_export_selected_photos_1 carry digits in
        /// their names but take no input. Each returns Translate's result as it is.
        /// </summary>
        public static string Export_0_with_total_size_1 { get => Translate(f.bg(-767775319), f.bg(-767775258)); }

        public static string Export_photos { get => Translate(f.bg(-767775293), f.bg(-767775441)); }

        public static string Export_to { get => Translate(f.bg(-767775461), f.bg(-767775365)); }

        public static string Progress { get => Translate(f.bg(-767775384), f.bg(-767775413)); }

        public static string select_target_folder { get => Translate(f.bg(-767775557), f.bg(-767775602)); }

        public static string Resize_and_convert_to_JPEG { get => Translate(f.bg(-767775517), f.bg(-767775696)); }

        public static string Convert_RAW_and_HEIC_formats_to_JPEG { get => Translate(f.bg(-767775714), f.bg(-767775659)); }

        public static string There_is_no_enough_free_space_on_drive_0_to_export_selected_photos_1 { get => Translate(f.bg(-767774792), f.bg(-767774753)); }

        public static string Please_select { get => Translate(f.bg(-767774906), f.bg(-767775070)); }

        public static string Export_photos_with { get => Translate(f.bg(-767775020), f.bg(-767775171)); }

        public static string Export_person_clips { get => Translate(f.bg(-767775205), f.bg(-767775135)); }
   }

   /// <summary>
   /// Send_feedback and the other frmFeedback members are getters that return a string. Reading
   /// them sends nothing.
   /// </summary>
   public class frmFeedback
   {
        public static string Feedback { get => Translate(f.bg(-767775154), f.bg(-767776347)); }

        public static string Send_feedback { get => Translate(f.bg(-767776364), f.bg(-767776268)); }

        public static string Your_email { get => Translate(f.bg(-767776288), f.bg(-767776315)); }

        public static string Feedback_is_received_with_success { get => Translate(f.bg(-767776462), f.bg(-767776498)); }

        public static string Error_is_occured_during_send_feedback { get => Translate(f.bg(-767776422), f.bg(-767776622)); }

        public static string There_is_a_feedback_that_has_not { get => Translate(f.bg(-767776545), f.bg(-767776726)); }
   }

   /// <summary>
   /// frmFileExportQuestion.Export_Photos and frmExportPhotos.Export_photos live in different
   /// classes and differ only in the case of one letter. C# treats them as unrelated members, and
   /// their arguments differ too.
   /// </summary>
   public class frmFileExportQuestion
   {
        public static string Export_Photos { get => Translate(f.bg(-767776696), f.bg(-767775842)); }

        public static string There_is_the_file { get => Translate(f.bg(-767775862), f.bg(-767775780)); }

        public static string Copy_And_Replace { get => Translate(f.bg(-767775975), f.bg(-767775894)); }

        public static string Keep_Both { get => Translate(f.bg(-767775931), f.bg(-767776081)); }

        public static string Skip { get => Translate(f.bg(-767776097), f.bg(-767776004)); }

        public static string Apply_To_Others { get => Translate(f.bg(-767776029), f.bg(-767776201)); }

        public static string Cancel_Export { get => Translate(f.bg(-767776223), f.bg(-767776137)); }
   }

   /// <summary>
   /// Besides the Flickr entries, frmFlickrAlbumError holds Synchronization_with_Google_Photos and
   /// error_occured_Google, so its members are not limited to what the class name suggests.
   /// </summary>
   public class frmFlickrAlbumError
   {
        public static string Remove_Album { get => Translate(f.bg(-767776157), f.bg(-767776182)); }

        public static string Keep_Album { get => Translate(f.bg(-767773255), f.bg(-767773310)); }

        public static string Synchronization_with_Flickr { get => Translate(f.bg(-767773197), f.bg(-767773235)); }

        public static string Synchronization_with_Google_Photos { get => Translate(f.bg(-767773397), f.bg(-767773332)); }

        public static string The_feed_could_not_be_found { get => Translate(f.bg(-767773515), f.bg(-767773553)); }

        public static string error_occured_Flickr { get => Translate(f.bg(-767773476), f.bg(-767773649)); }

        public static string error_occured_Google { get => Translate(f.bg(-767772764), f.bg(-767772681)); }
   }

   /// <summary>
   /// frmKnownFolders.Caption has no link to the entries in frmEditCaptions, whose arguments are
   /// different.
   /// </summary>
   public class frmKnownFolders
   {
        public static string Caption { get => Translate(f.bg(-767772809), f.bg(-767772823)); }

        /// <summary>
        /// The second argument is shared with Tree.FOLDERS.
        /// </summary>
        public static string Folders { get => Translate(f.bg(-767772852), f.bg(-767703824)); }
   }

   public class frmLibraryManage
   {
        public static string Manage_library { get => Translate(f.bg(-767773010), f.bg(-767773048)); }

        public static string Library_size { get => Translate(f.bg(-767772955), f.bg(-767772991)); }

        public static string Registered_account { get => Translate(f.bg(-767773124), f.bg(-767773182)); }

        public static string Library_location { get => Translate(f.bg(-767773061), f.bg(-767773117)); }

        /// <summary>
        /// Local_photos_store and Local_photo_store differ by one letter and pass different
        /// arguments. They are not interchangeable: a caller gets the entry whose exact name it
        /// writes.
        /// </summary>
        public static string Local_photos_store { get => Translate(f.bg(-767774278), f.bg(-767774336)); }

        public static string Copy_imported_files_into { get => Translate(f.bg(-767774233), f.bg(-767774409)); }

        public static string Scan_all_images_for_changes { get => Translate(f.bg(-767774441), f.bg(-767774366)); }

        public static string Remove_all_empty_Events_and_Albums { get => Translate(f.bg(-767774400), f.bg(-767774586)); }

        /// <summary>
        /// The three trailing underscores are part of the name Copy_library___ and must be written
        /// out in full.
        /// </summary>
        public static string Copy_library___ { get => Translate(f.bg(-767774481), f.bg(-767774666)); }

        public static string Clear_library { get => Translate(f.bg(-767774688), f.bg(-767774707)); }

        /// <summary>
        /// Forget_not_existing_thumbnails and the three thumbnail entries after it are independent.
        /// They share no state or arguments, and none of them touches any thumbnail.
        /// </summary>
        public static string Forget_not_existing_thumbnails { get => Translate(f.bg(-767774599), f.bg(-767773773)); }

        public static string You_are_about_to_remove_all_thumbnails { get => Translate(f.bg(-767773796), f.bg(-767773730)); }

        public static string Thumbnails_are_cleaned_up_with_success { get => Translate(f.bg(-767773941), f.bg(-767773875)); }

        public static string There_are_no_thumbnails_to_clean_up { get => Translate(f.bg(-767774053), f.bg(-767773986)); }

        public static string You_are_about_to_rescan_all_images_in_the_library { get => Translate(f.bg(-767774171), f.bg(-767774102)); }

        public static string You_are_about_to_remove_all_empty_Events { get => Translate(f.bg(-767771331), f.bg(-767771267)); }

        public static string Empty_Events_and_Albums_are_removed_with_success { get => Translate(f.bg(-767771497), f.bg(-767771425)); }

        public static string Local_photo_store { get => Translate(f.bg(-767771626), f.bg(-767771521)); }

        public static string Images_from_removable_drives { get => Translate(f.bg(-767771561), f.bg(-767770717)); }

        public static string You_can_change_this_behavior_in_Settings { get => Translate(f.bg(-767770660), f.bg(-767770852)); }

        public static string Change_folder { get => Translate(f.bg(-767770793), f.bg(-767770960)); }

        public static string Moving_database_to_location { get => Translate(f.bg(-767770965), f.bg(-767770906)); }

        public static string Calretec_incompatible_version { get => Translate(f.bg(-767770939), f.bg(-767771108)); }

        public static string The_current_version_of_database { get => Translate(f.bg(-767771015), f.bg(-767772240)); }

        public static string Download_the_latest_version_from_here { get => Translate(f.bg(-767772399), f.bg(-767772334)); }

        public static string There_are_running_imports { get => Translate(f.bg(-767772505), f.bg(-767772428)); }

        /// <summary>
        /// Saving_Library and The_Library_is_saved only return text. Reading them neither starts
        /// nor waits for a save.
        /// </summary>
        public static string Saving_Library { get => Translate(f.bg(-767772658), f.bg(-767772568)); }

        public static string The_Library_is_saved { get => Translate(f.bg(-767772608), f.bg(-767771756)); }
   }

    public partial class frmMain
    {
        /// <summary>
        /// The constructor is empty and sets up no state. Nothing in this file depends on an
        /// instance existing.
        /// </summary>
        public frmMain()
        {
        }

        /// <summary>
        /// File_0_is_not_found_on_disk returns Translate's result unchanged. The getter checks no
        /// file on disk.
        /// </summary>
        public static string File_0_is_not_found_on_disk { get => Translate(f.bg(-767771654), f.bg(-767771712)); }

        public static string There_are_no_tagged_photos_to_create_event { get => Translate(f.bg(-767771860), f.bg(-767771803)); }

        /// <summary>
        /// The second argument is shared with Tree.Last_Import, with a different first argument.
        /// </summary>
        public static string Last_Import { get => Translate(f.bg(-767771981), f.bg(-767768523)); }

        public static string Importing { get => Translate(f.bg(-767771991), f.bg(-767772031)); }

        /// <summary>
        /// The member name starts with an underscore because a C# identifier cannot begin with a
        /// digit.
        /// </summary>
        public static string _1_of_2_ { get => Translate(f.bg(-767771908), f.bg(-767771945)); }

        /// <summary>
        /// Photo_0_of_1 and _1_of_2_ are separate entries with unrelated arguments.
        /// </summary>
        public static string Photo_0_of_1 { get => Translate(f.bg(-767771964), f.bg(-767772101)); }

        public static string There_are_no_safes_matching_provided_password { get => Translate(f.bg(-767772142), f.bg(-767772074)); }

        /// <summary>
        /// Safe_0_was_opened and Safes_0_were_opened are two properties. Because neither getter
        /// takes a count, the caller decides which of the two to read.
        /// </summary>
        public static string Safe_0_was_opened { get => Translate(f.bg(-767785566), f.bg(-767785598)); }

        public static string Safes_0_were_opened { get => Translate(f.bg(-767785498), f.bg(-767785532)); }

        public static string Exclude_event_0_from_timeline { get => Translate(f.bg(-767785692), f.bg(-767785720)); }

        /// <summary>
        /// The_renderer_is_switched_to_software and Switch_to_software_renderer are distinct
        /// entries. Reading either one switches nothing.
        /// </summary>
        public static string The_renderer_is_switched_to_software { get => Translate(f.bg(-767785648), f.bg(-767785816)); }

        public static string Google_for_drivers { get => Translate(f.bg(-767785949), f.bg(-767785984)); }

        public static string Switch_to_software_renderer { get => Translate(f.bg(-767785863), f.bg(-767785905)); }

        public static string Details_about_your_video_card { get => Translate(f.bg(-767785043), f.bg(-767784975)); }

        public static string No_OpenGL_Download { get => Translate(f.bg(-767784998), f.bg(-767785157)); }

        public static string No_OpenGL_Version { get => Translate(f.bg(-767785359), f.bg(-767785391)); }

        /// <summary>
        /// Account_0_was_removed_from_application only returns text. Reading it removes no account.
        /// </summary>
        public static string Account_0_was_removed_from_application { get => Translate(f.bg(-767786513), f.bg(-767786696)); }

        /// <summary>
        /// Are_you_sure_you_want_to_delete and Are_you_sure_you_want_to_delete_these share a name
        /// prefix but not their arguments.
        /// </summary>
        public static string Are_you_sure_you_want_to_delete { get => Translate(f.bg(-767786632), f.bg(-767786678)); }

        public static string Are_you_sure_you_want_to_delete_these { get => Translate(f.bg(-767786809), f.bg(-767786989)); }

        public static string This_version_of_Calretec_is_not_compatible { get => Translate(f.bg(-767786091), f.bg(-767786008)); }

        /// <summary>
        /// Trash_contains, Trash_delete and Trash_is_emptied are frmMain members unrelated to
        /// Tree.Trash. Each passes its own numbers.
        /// </summary>
        public static string Trash_contains { get => Translate(f.bg(-767786147), f.bg(-767786306)); }

        public static string Trash_delete { get => Translate(f.bg(-767786367), f.bg(-767786268)); }

        public static string Trash_is_emptied { get => Translate(f.bg(-767786273), f.bg(-767786434)); }

        public static string Wallpaper_Fill_In { get => Translate(f.bg(-767786478), f.bg(-767786382)); }

        public static string Wallpaper_Fill_Out { get => Translate(f.bg(-767786390), f.bg(-767786421)); }

        public static string Calretec_server_is_not_accessible { get => Translate(f.bg(-767783520), f.bg(-767733864)); }

        public static string The_latest_version_of_Calretec { get => Translate(f.bg(-767783426), f.bg(-767734020)); }

        public static string Sign_In_to_register { get => Translate(f.bg(-767783487), f.bg(-767783633)); }

        public static string Contacting_server_to_read { get => Translate(f.bg(-767783557), f.bg(-767783613)); }

        public static string Your_account_has_been_registered_with_success { get => Translate(f.bg(-767783790), f.bg(-767783722)); }

        public static string There_is_no_registered_account_in_Calretec { get => Translate(f.bg(-767783827), f.bg(-767783008)); }

        public static string Sign_in_to_remove_your_account { get => Translate(f.bg(-767782934), f.bg(-767783105)); }

        /// <summary>
        /// The trailing 2 is part of the name There_is_no_registered_account_2. This entry's
        /// arguments differ from those of the other no-registered-account entry in this class.
        /// </summary>
        public static string There_is_no_registered_account_2 { get => Translate(f.bg(-767783078), f.bg(-767783251)); }

        /// <summary>
        /// The names _on, _server and _drive start with an underscore. Keep that prefix when
        /// referring to them, because other members of this class have similar names.
        /// </summary>
        public static string _on { get => Translate(f.bg(-767783209), f.bg(-767783227)); }

        public static string _server { get => Translate(f.bg(-767783362), f.bg(-767783384)); }

        public static string _drive { get => Translate(f.bg(-767783395), f.bg(-767783306)); }

        public static string You_are_about_to_remove_your_registration { get => Translate(f.bg(-767783302), f.bg(-767784526)); }

        /// <summary>
        /// You_are_about_to_clear_the_Library and Library_is_cleaned_with_success are separate from
        /// frmLibraryManage.Clear_library. Reading any of them clears nothing.
        /// </summary>
        public static string You_are_about_to_clear_the_Library { get => Translate(f.bg(-767784489), f.bg(-767784668)); }

        public static string Library_is_cleaned_with_success { get => Translate(f.bg(-767784771), f.bg(-767784817)); }
    }
}
