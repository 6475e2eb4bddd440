/*
 * Exposes strings as static read-only properties, grouped in classes nested inside TR and reached
 * by paths such as TR.frmMain.Back or TR.frmTrash.Delete_files. Every getter has the same shape:
 * it calls f.bg on two integer literals and passes both results, in that order, to TR.Translate,
 * returning that result unchanged. No property stores anything, so each read repeats all three
 * calls. The literal pair is the only thing that ties a property to its text, and the property's
 * name and nesting are the only things that tie it to callers.
 */
namespace uPhoto;

public partial class TR
{
    public partial class frmMain
    {
        /// <summary>
        /// C# evaluates arguments left to right, so f.bg on the first literal always runs before
        /// f.bg on the second; swapping the two literals would swap which result reaches each
        /// parameter of TR.Translate.
        /// </summary>
        public static string Local_photo_store_is_changed_to
        {
            get
            {
                return TR.Translate(f.bg(-767784727), f.bg(-767784901));
            }
        }

        public static string The_selected_location_0_can_not_be_used
        {
            get
            {
                return TR.Translate(f.bg(-767784945), f.bg(-767714320));
            }
        }

        /// <summary>
        /// Calretec_has_switched_to_database_at reports that the app is now using the database at
        /// another location.
        /// </summary>
        public static string Calretec_has_switched_to_database_at
        {
            get
            {
                return TR.Translate(f.bg(-767784871), f.bg(-767784046));
            }
        }

        public static string Database_is_moved_to_0
        {
            get
            {
                return TR.Translate(f.bg(-767784130), f.bg(-767784165));
            }
        }

        /// <summary>
        /// Calretec_has_no_access_to_selected_location is the move-database message. Its
        /// copy-database twin ending in "_2" uses other keys.
        /// </summary>
        public static string Calretec_has_no_access_to_selected_location
        {
            get
            {
                return TR.Translate(f.bg(-767784084), f.bg(-767784288));
            }
        }

        /// <summary>
        /// Its counterpart There_is_no_enough_free_space_at_location_2 passes an entirely different
        /// literal pair, so editing one leaves the other unchanged.
        /// </summary>
        public static string There_is_no_enough_free_space_at_location
        {
            get
            {
                return TR.Translate(f.bg(-767784225), f.bg(-767784425));
            }
        }

        public static string Unexpected_error_is_occured_on_moving_database
        {
            get
            {
                return TR.Translate(f.bg(-767781441), f.bg(-767781392));
            }
        }

        /// <summary>
        /// There_is_another_Calretec_library warns that the chosen location already holds a
        /// library.
        /// </summary>
        public static string There_is_another_Calretec_library
        {
            get
            {
                return TR.Translate(f.bg(-767781513), f.bg(-767781563));
            }
        }

        public static string Database_is_copied_to_0_with_success
        {
            get
            {
                return TR.Translate(f.bg(-767781752), f.bg(-767781689));
            }
        }

        /// <summary>
        /// Differs from the unsuffixed property only by the _2 in its name, so callers must write
        /// the suffix to get this pair of literals.
        /// </summary>
        public static string Calretec_has_no_access_to_selected_location_2
        {
            get
            {
                return TR.Translate(f.bg(-767781847), f.bg(-767781781));
            }
        }

        /// <summary>
        /// Pairs with There_is_no_enough_free_space_at_location by name only; the two share no
        /// literal.
        /// </summary>
        public static string There_is_no_enough_free_space_at_location_2
        {
            get
            {
                return TR.Translate(f.bg(-767780985), f.bg(-767780899));
            }
        }

        /// <summary>
        /// Counterpart of Unexpected_error_is_occured_on_moving_database, with its own literal
        /// pair.
        /// </summary>
        public static string Unexpected_error_is_occured_on_copying_database
        {
            get
            {
                return TR.Translate(f.bg(-767781022), f.bg(-767781212));
            }
        }

        public static string There_is_no_configured_default_edit_program
        {
            get
            {
                return TR.Translate(f.bg(-767781319), f.bg(-767781249));
            }
        }

        public static string Failed_to_read_Exif_properties_from_the_file
        {
            get
            {
                return TR.Translate(f.bg(-767782407), f.bg(-767782596));
            }
        }

        /// <summary>
        /// Its second literal, -767782583, is also the second literal of
        /// Please_select_one_or_several_images_share, so the two differ only in their first
        /// literal.
        /// </summary>
        public static string Please_select_one_or_several_images_to_share_them
        {
            get
            {
                return TR.Translate(f.bg(-767782647), f.bg(-767782583));
            }
        }

        /// <summary>
        /// Despite the similar name, it shares neither literal with the two properties whose names
        /// mention sharing.
        /// </summary>
        public static string Please_select_one_or_several_images
        {
            get
            {
                return TR.Translate(f.bg(-767782770), f.bg(-767782692));
            }
        }

        public static string Oops_Failed_to_compose_an_email
        {
            get
            {
                return TR.Translate(f.bg(-767782881), f.bg(-767782815));
            }
        }

        public static string Oops_Attachments_size_it_too_big_for_Outlook
        {
            get
            {
                return TR.Translate(f.bg(-767781991), f.bg(-767781924));
            }
        }

        public static string Oops_Failed_to_compose_an_email_with_Outlook
        {
            get
            {
                return TR.Translate(f.bg(-767782068), f.bg(-767782269));
            }
        }

        /// <summary>
        /// Do_you_want_to_set_up_Calretec_to_send_emails offers to configure email sending.
        /// </summary>
        public static string Do_you_want_to_set_up_Calretec_to_send_emails
        {
            get
            {
                return TR.Translate(f.bg(-767782376), f.bg(-767782310));
            }
        }

        /// <summary>
        /// Calretec_has_lost_access_to_your_Gmail_account asks the user to grant Gmail access
        /// again.
        /// </summary>
        public static string Calretec_has_lost_access_to_your_Gmail_account
        {
            get
            {
                return TR.Translate(f.bg(-767779430), f.bg(-767779363));
            }
        }

        public static string You_are_about_to_send_0
        {
            get
            {
                return TR.Translate(f.bg(-767779693), f.bg(-767779587));
            }
        }

        public static string Failed_to_send_the_message_with_the_error
        {
            get
            {
                return TR.Translate(f.bg(-767779779), f.bg(-767779723));
            }
        }

        public static string The_message_has_been_sent_successfully
        {
            get
            {
                return TR.Translate(f.bg(-767779773), f.bg(-767778916));
            }
        }

        public static string Calretec_to_publish_to_Twitter
        {
            get
            {
                return TR.Translate(f.bg(-767778834), f.bg(-767779023));
            }
        }

        public static string You_are_about_to_delete_0_1
        {
            get
            {
                return TR.Translate(f.bg(-767778958), f.bg(-767778984));
            }
        }

        /// <summary>
        /// There_is_no_associated_Google_Photos, There_is_no_associated_Flickr_account and
        /// There_is_no_associated_SmugMug_account each pass their own literal pair.
        /// </summary>
        public static string There_is_no_associated_Google_Photos
        {
            get
            {
                return TR.Translate(f.bg(-767779159), f.bg(-767779100));
            }
        }

        public static string This_album_has_not_been_uploaded_to_Google_Photos
        {
            get
            {
                return TR.Translate(f.bg(-767779203), f.bg(-767780419));
            }
        }

        public static string This_album_has_been_uploaded_to_0_account
        {
            get
            {
                return TR.Translate(f.bg(-767780375), f.bg(-767780575));
            }
        }

        public static string Synchronizing
        {
            get
            {
                return TR.Translate(f.bg(-767780722), f.bg(-767780638));
            }
        }

        public static string There_is_no_associated_Flickr_account
        {
            get
            {
                return TR.Translate(f.bg(-767780642), f.bg(-767780822));
            }
        }

        public static string This_album_has_not_been_uploaded_to_Flickr
        {
            get
            {
                return TR.Translate(f.bg(-767779919), f.bg(-767779850));
            }
        }

        public static string This_album_has_been_uploaded_to_account_Flickr
        {
            get
            {
                return TR.Translate(f.bg(-767780040), f.bg(-767779971));
            }
        }

        public static string There_is_no_associated_SmugMug_account
        {
            get
            {
                return TR.Translate(f.bg(-767780141), f.bg(-767780308));
            }
        }

        public static string Publish_to_New_Set
        {
            get
            {
                return TR.Translate(f.bg(-767793743), f.bg(-767793762));
            }
        }

        public static string Publish_to_Photostream
        {
            get
            {
                return TR.Translate(f.bg(-767793678), f.bg(-767793697));
            }
        }

        /// <summary>
        /// Do_you_want_to_set_up_Calretec_Flickr, Do_you_want_to_set_up_Calretec_SmugMug and
        /// Do_you_want_to_set_up_Calretec_Google pass distinct literal pairs, so only the suffix in
        /// the name selects among them.
        /// </summary>
        public static string Do_you_want_to_set_up_Calretec_Flickr
        {
            get
            {
                return TR.Translate(f.bg(-767793857), f.bg(-767793911));
            }
        }

        public static string Do_you_want_to_set_up_Calretec_SmugMug
        {
            get
            {
                return TR.Translate(f.bg(-767793843), f.bg(-767794044));
            }
        }

        /// <summary>
        /// Its second literal, -767794155, reappears as the second literal of
        /// There_are_no_existing_files_set, so the two properties differ only in the first.
        /// </summary>
        public static string There_are_no_existing_files_on_a_disk
        {
            get
            {
                return TR.Translate(f.bg(-767793959), f.bg(-767794155));
            }
        }

        public static string Do_you_want_to_set_up_Calretec_Google
        {
            get
            {
                return TR.Translate(f.bg(-767794106), f.bg(-767793264));
            }
        }

        public static string There_are_no_existing_files_of_proper_formats
        {
            get
            {
                return TR.Translate(f.bg(-767793185), f.bg(-767793389));
            }
        }

        public static string If_you_see_that_shooting_date_on_pictures_appears
        {
            get
            {
                return TR.Translate(f.bg(-767793497), f.bg(-767793433));
            }
        }

        public static string Analyzing_and_fixing_images
        {
            get
            {
                return TR.Translate(f.bg(-767794893), f.bg(-767794919));
            }
        }

        public static string Fixing_the_library
        {
            get
            {
                return TR.Translate(f.bg(-767794841), f.bg(-767794876));
            }
        }

        public static string Process_is_completed_with_success
        {
            get
            {
                return TR.Translate(f.bg(-767795011), f.bg(-767795059));
            }
        }

        /// <summary>
        /// Reuses -767782583, the second literal of
        /// Please_select_one_or_several_images_to_share_them, together with its own first literal.
        /// </summary>
        public static string Please_select_one_or_several_images_share
        {
            get
            {
                return TR.Translate(f.bg(-767794990), f.bg(-767782583));
            }
        }

        public static string You_are_about_to_remove_selected_persons
        {
            get
            {
                return TR.Translate(f.bg(-767795158), f.bg(-767795099));
            }
        }

        /// <summary>
        /// The leading underscore is needed because a C# identifier cannot begin with a digit;
        /// callers read it as TR.frmMain._0_1_done.
        /// </summary>
        public static string _0_1_done
        {
            get
            {
                return TR.Translate(f.bg(-767794184), f.bg(-767794224));
            }
        }

        public static string You_are_about_to_move_all_duplicates
        {
            get
            {
                return TR.Translate(f.bg(-767794230), f.bg(-767794407));
            }
        }

        public static string There_is_no_enough_memory_to_open_this_file
        {
            get
            {
                return TR.Translate(f.bg(-767794518), f.bg(-767794464));
            }
        }

        public static string Failed_to_load_the_file
        {
            get
            {
                return TR.Translate(f.bg(-767794564), f.bg(-767794618));
            }
        }

        public static string Failed_to_upload_0_of_1_photos
        {
            get
            {
                return TR.Translate(f.bg(-767791706), f.bg(-767791733));
            }
        }

        public static string You_are_going_to_change_keywords
        {
            get
            {
                return TR.Translate(f.bg(-767791745), f.bg(-767791794));
            }
        }

        public static string Upgrade_Calretec
        {
            get
            {
                return TR.Translate(f.bg(-767791910), f.bg(-767792069));
            }
        }

        public static string Unlock_and_activate
        {
            get
            {
                return TR.Translate(f.bg(-767792098), f.bg(-767792004));
            }
        }

        public static string License_
        {
            get
            {
                return TR.Translate(f.bg(-767792047), f.bg(-767792056));
            }
        }

        public static string Do_you_want_to_set_up_Calretec_to_publish
        {
            get
            {
                return TR.Translate(f.bg(-767791194), f.bg(-767791108));
            }
        }

        /// <summary>
        /// Reuses -767794155, the second literal of There_are_no_existing_files_on_a_disk.
        /// </summary>
        public static string There_are_no_existing_files_set
        {
            get
            {
                return TR.Translate(f.bg(-767791159), f.bg(-767794155));
            }
        }

        public static string All_Events
        {
            get
            {
                return TR.Translate(f.bg(-767791333), f.bg(-767791248));
            }
        }

        public static string All_Faces
        {
            get
            {
                return TR.Translate(f.bg(-767791263), f.bg(-767791271));
            }
        }

        public static string Open_Photostream
        {
            get
            {
                return TR.Translate(f.bg(-767791434), f.bg(-767752620));
            }
        }

        public static string Open_Photos
        {
            get
            {
                return TR.Translate(f.bg(-767791447), f.bg(-767753823));
            }
        }

        public static string Back
        {
            get
            {
                return TR.Translate(f.bg(-767791473), f.bg(-767791366));
            }
        }

        public static string DefaultProgramHint
        {
            get
            {
                return TR.Translate(f.bg(-767791391), f.bg(-767791410));
            }
        }

        public static string View_technical_details
        {
            get
            {
                return TR.Translate(f.bg(-767791498), f.bg(-767791533));
            }
        }

        public static string Confirm_File_Delete
        {
            get
            {
                return TR.Translate(f.bg(-767792716), f.bg(-767792750));
            }
        }

        public static string Exif_properties
        {
            get
            {
                return TR.Translate(f.bg(-767792760), f.bg(-767792662));
            }
        }

        public static string To_get_started_with_Calretec
        {
            get
            {
                return TR.Translate(f.bg(-767792700), f.bg(-767792856));
            }
        }

        public static string Connect_a_camera_or_memory
        {
            get
            {
                return TR.Translate(f.bg(-767792790), f.bg(-767792964));
            }
        }

        public static string There_is_no_file_at_the_location
        {
            get
            {
                return TR.Translate(f.bg(-767792955), f.bg(-767793132));
            }
        }

        public static string There_is_another_file_with_the_same_name
        {
            get
            {
                return TR.Translate(f.bg(-767793047), f.bg(-767792224));
            }
        }

        public static string You_are_about_to_move
        {
            get
            {
                return TR.Translate(f.bg(-767792182), f.bg(-767792362));
            }
        }

        /// <summary>
        /// No_OpenGL_1 through No_OpenGL_3 are three independent properties, each with its own
        /// literal pair. There is no indexed access, so a caller that wants a numbered piece must
        /// name it directly.
        /// </summary>
        public static string No_OpenGL_1
        {
            get
            {
                return TR.Translate(f.bg(-767792450), f.bg(-767792492));
            }
        }

        public static string No_OpenGL_2
        {
            get
            {
                return TR.Translate(f.bg(-767792542), f.bg(-767792552));
            }
        }

        public static string No_OpenGL_3
        {
            get
            {
                return TR.Translate(f.bg(-767789608), f.bg(-767789762));
            }
        }

        /// <summary>
        /// Trash_1 through Trash_4 follow the same scheme: four separate properties with four
        /// distinct literal pairs, selected only by name.
        /// </summary>
        public static string Trash_1
        {
            get
            {
                return TR.Translate(f.bg(-767789726), f.bg(-767769692));
            }
        }

        public static string Trash_2
        {
            get
            {
                return TR.Translate(f.bg(-767789732), f.bg(-767789898));
            }
        }

        public static string Trash_3
        {
            get
            {
                return TR.Translate(f.bg(-767789863), f.bg(-767790029));
            }
        }

        public static string Trash_4
        {
            get
            {
                return TR.Translate(f.bg(-767790063), f.bg(-767790069));
            }
        }

        public static string You_have_unsaved_changes_in_the_current_stack
        {
            get
            {
                return TR.Translate(f.bg(-767789970), f.bg(-767789150));
            }
        }

        public static string You_have_unsaved_changes_in_the_current_person
        {
            get
            {
                return TR.Translate(f.bg(-767789104), f.bg(-767789291));
            }
        }

        public static string Cover_photo_has_been_set
        {
            get
            {
                return TR.Translate(f.bg(-767789248), f.bg(-767789397));
            }
        }
    }

    /// <summary>
    /// Holds the next group of strings, read as TR.frmMigration followed by the property name. Like
    /// the other nested classes after frmMain, it is not partial, so this declaration is its
    /// complete member list.
    /// </summary>
    public class frmMigration
    {
        public static string Migration_from
        {
            get
            {
                return TR.Translate(f.bg(-767789430), f.bg(-767789331));
            }
        }

        public static string Welcome
        {
            get
            {
                return TR.Translate(f.bg(-767789516), f.bg(-767789524));
            }
        }

        public static string You_have
        {
            get
            {
                return TR.Translate(f.bg(-767789554), f.bg(-767789465));
            }
        }

        public static string Learn_more
        {
            get
            {
                return TR.Translate(f.bg(-767790911), f.bg(-767791068));
            }
        }

        public static string Yes_migrate
        {
            get
            {
                return TR.Translate(f.bg(-767791088), f.bg(-767790988));
            }
        }

        public static string No_start
        {
            get
            {
                return TR.Translate(f.bg(-767791017), f.bg(-767791028));
            }
        }

        public static string Import_a_Library
        {
            get
            {
                return TR.Translate(f.bg(-767790186), f.bg(-767790089));
            }
        }
    }

    /// <summary>
    /// Groups six strings read through TR.frmMoveDatabaseWarning; the three WarningSave properties
    /// share a name prefix but no literals.
    /// </summary>
    public class frmMoveDatabaseWarning
    {
        public static string Warning
        {
            get
            {
                return TR.Translate(f.bg(-767790140), f.bg(-767790303));
            }
        }

        public static string Overwite_library
        {
            get
            {
                return TR.Translate(f.bg(-767790372), f.bg(-767790546));
            }
        }

        public static string Switch_to_library
        {
            get
            {
                return TR.Translate(f.bg(-767790567), f.bg(-767790488));
            }
        }

        public static string WarningSave
        {
            get
            {
                return TR.Translate(f.bg(-767790528), f.bg(-767787607));
            }
        }

        public static string WarningSaveSkip
        {
            get
            {
                return TR.Translate(f.bg(-767787653), f.bg(-767787700));
            }
        }

        public static string WarningSaveLose
        {
            get
            {
                return TR.Translate(f.bg(-767787786), f.bg(-767787813));
            }
        }
    }

    /// <summary>
    /// Three strings read through TR.frmMoveTo, each with its own literal pair.
    /// </summary>
    public class frmMoveTo
    {
        public static string Move_Photos
        {
            get
            {
                return TR.Translate(f.bg(-767788019), f.bg(-767787935));
            }
        }

        public static string Select_an_Event_where
        {
            get
            {
                return TR.Translate(f.bg(-767787937), f.bg(-767787079));
            }
        }

        public static string Select_an_Album_where
        {
            get
            {
                return TR.Translate(f.bg(-767787127), f.bg(-767787053));
            }
        }
    }

    /// <summary>
    /// Strings read through TR.frmPleaseRegister. Text and its suffixed variants TextFlickr,
    /// TextGoogle and TextEdit are four unrelated literal pairs, and the suffix alone decides which
    /// one a caller gets.
    /// </summary>
    public class frmPleaseRegister
    {
        public static string Undo_changes
        {
            get
            {
                return TR.Translate(f.bg(-767787229), f.bg(-767787252));
            }
        }

        public static string Please_register
        {
            get
            {
                return TR.Translate(f.bg(-767787141), f.bg(-767787197));
            }
        }

        public static string Register_Calretec
        {
            get
            {
                return TR.Translate(f.bg(-767787348), f.bg(-767730458));
            }
        }

        public static string Hotel
        {
            get
            {
                return TR.Translate(f.bg(-767787280), f.bg(-767787310));
            }
        }

        public static string Text
        {
            get
            {
                return TR.Translate(f.bg(-767787465), f.bg(-767787480));
            }
        }

        public static string TextFlickr
        {
            get
            {
                return TR.Translate(f.bg(-767788652), f.bg(-767788557));
            }
        }

        public static string TextGoogle
        {
            get
            {
                return TR.Translate(f.bg(-767788715), f.bg(-767788880));
            }
        }

        public static string TextEdit
        {
            get
            {
                return TR.Translate(f.bg(-767789028), f.bg(-767788931));
            }
        }
    }

    /// <summary>
    /// Ten strings read through TR.frmProtectPhotos, each with one literal pair.
    /// </summary>
    public class frmProtectPhotos
    {
        public static string Protect_items
        {
            get
            {
                return TR.Translate(f.bg(-767788084), f.bg(-767788247));
            }
        }

        public static string Move_selected_items_into
        {
            get
            {
                return TR.Translate(f.bg(-767788283), f.bg(-767788203));
            }
        }

        public static string new_safe
        {
            get
            {
                return TR.Translate(f.bg(-767788363), f.bg(-767788395));
            }
        }

        public static string existing_safe
        {
            get
            {
                return TR.Translate(f.bg(-767788412), f.bg(-767788319));
            }
        }

        public static string Safe
        {
            get
            {
                return TR.Translate(f.bg(-767788323), f.bg(-767788495));
            }
        }

        public static string Password
        {
            get
            {
                return TR.Translate(f.bg(-767788507), f.bg(-767788539));
            }
        }

        public static string Repeat_password
        {
            get
            {
                return TR.Translate(f.bg(-767788427), f.bg(-767788452));
            }
        }

        public static string Invisible_safe
        {
            get
            {
                return TR.Translate(f.bg(-767801929), f.bg(-767801967));
            }
        }

        public static string Safes_are_located
        {
            get
            {
                return TR.Translate(f.bg(-767801974), f.bg(-767801901));
            }
        }

        public static string Enter_new_password_for_safe
        {
            get
            {
                return TR.Translate(f.bg(-767802003), f.bg(-767802184));
            }
        }
    }

    /// <summary>
    /// A class with a single property, read as TR.frmSafeOpen.Leave_safe.
    /// </summary>
    public class frmSafeOpen
    {
        public static string Leave_safe
        {
            get
            {
                return TR.Translate(f.bg(-767802234), f.bg(-767802117));
            }
        }
    }

    /// <summary>
    /// Its single static property is called Name and is read as TR.frmSafeProperty.Name.
    /// </summary>
    public class frmSafeProperty
    {
        public static string Name
        {
            get
            {
                return TR.Translate(f.bg(-767802360), f.bg(-767802257));
            }
        }
    }

    /// <summary>
    /// Five strings read through TR.frmTrash; they use literals different from the Trash_1 to
    /// Trash_4 properties of frmMain.
    /// </summary>
    public class frmTrash
    {
        public static string The_selection_does_not_contain_files
        {
            get
            {
                return TR.Translate(f.bg(-767802285), f.bg(-767801428));
            }
        }

        public static string Trash_Can_contains_0
        {
            get
            {
                return TR.Translate(f.bg(-767801362), f.bg(-767801397));
            }
        }

        public static string Trash_Can_remove
        {
            get
            {
                return TR.Translate(f.bg(-767801672), f.bg(-767801703));
            }
        }

        public static string Delete_files
        {
            get
            {
                return TR.Translate(f.bg(-767801852), f.bg(-767801735));
            }
        }

        public static string Clean_Trash_Can
        {
            get
            {
                return TR.Translate(f.bg(-767801772), f.bg(-767719168));
            }
        }
    }

    /// <summary>
    /// Ten strings read through TR.frmTroubleshooting; Fix_Library here and
    /// frmMain.Fixing_the_library pass different literal pairs.
    /// </summary>
    public class frmTroubleshooting
    {
        public static string Troubleshooting
        {
            get
            {
                return TR.Translate(f.bg(-767802956), f.bg(-767802979));
            }
        }

        public static string OpenGL_hardware_info
        {
            get
            {
                return TR.Translate(f.bg(-767802889), f.bg(-767802919));
            }
        }

        public static string Write_to_diagnostic_log
        {
            get
            {
                return TR.Translate(f.bg(-767803077), f.bg(-767803128));
            }
        }

        public static string Locate_the_log_file
        {
            get
            {
                return TR.Translate(f.bg(-767803030), f.bg(-767803201));
            }
        }

        public static string Fix_Library
        {
            get
            {
                return TR.Translate(f.bg(-767803243), f.bg(-767803138));
            }
        }

        public static string Fix_dates
        {
            get
            {
                return TR.Translate(f.bg(-767803156), f.bg(-767803189));
            }
        }

        public static string Remove_faces
        {
            get
            {
                return TR.Translate(f.bg(-767803333), f.bg(-767803387));
            }
        }

        public static string Library_is_fixed
        {
            get
            {
                return TR.Translate(f.bg(-767803280), f.bg(-767803322));
            }
        }

        /// <summary>
        /// Separate from frmMain.You_are_about_to_remove_selected_persons and
        /// frmMain.You_are_about_to_move; each of the three passes its own literals.
        /// </summary>
        public static string You_are_about_to_remove
        {
            get
            {
                return TR.Translate(f.bg(-767802447), f.bg(-767802482));
            }
        }

        public static string Faces_are_removed
        {
            get
            {
                return TR.Translate(f.bg(-767802598), f.bg(-767802527));
            }
        }
    }

    /// <summary>
    /// Four strings read through TR.ucUpdatePanel.
    /// </summary>
    public class ucUpdatePanel
    {
        public static string The_new_version_of_Calretec_is_available
        {
            get
            {
                return TR.Translate(f.bg(-767802549), f.bg(-767802742));
            }
        }

        public static string Failed_to_download_update_package
        {
            get
            {
                return TR.Translate(f.bg(-767802833), f.bg(-767802759));
            }
        }

        public static string Failed_to_install_new_version
        {
            get
            {
                return TR.Translate(f.bg(-767799898), f.bg(-767799820));
            }
        }

        public static string Downloading_new_version
        {
            get
            {
                return TR.Translate(f.bg(-767800011), f.bg(-767800039));
            }
        }
    }

    /// <summary>
    /// One string, read as TR.ucViewProperty.Use_selected_items_in_new_album.
    /// </summary>
    public class ucViewProperty
    {
        public static string Use_selected_items_in_new_album
        {
            get
            {
                return TR.Translate(f.bg(-767799962), f.bg(-767800141));
            }
        }
    }

    /// <summary>
    /// Three strings read through TR.ucView_LiveAlbum.
    /// </summary>
    public class ucView_LiveAlbum
    {
        public static string Live_Album_name
        {
            get
            {
                return TR.Translate(f.bg(-767800163), f.bg(-767800092));
            }
        }

        public static string Track_the_next_folders
        {
            get
            {
                return TR.Translate(f.bg(-767800097), f.bg(-767800287));
            }
        }

        public static string Live_Album_is_populated
        {
            get
            {
                return TR.Translate(f.bg(-767800195), f.bg(-767800244));
            }
        }
    }

    /// <summary>
    /// Eight strings read through TR.ucView_SmartAlbum; the last four come in all/any pairs that
    /// callers choose between.
    /// </summary>
    public class ucView_SmartAlbum
    {
        public static string Smart_Album_name
        {
            get
            {
                return TR.Translate(f.bg(-767799346), f.bg(-767799529));
            }
        }

        public static string Match_the_following_condition
        {
            get
            {
                return TR.Translate(f.bg(-767799537), f.bg(-767799463));
            }
        }

        public static string of_the_following_conditions
        {
            get
            {
                return TR.Translate(f.bg(-767799646), f.bg(-767799554));
            }
        }

        public static string Match
        {
            get
            {
                return TR.Translate(f.bg(-767799587), f.bg(-767799745));
            }
        }

        /// <summary>
        /// Match_all_of_the_following_conditions and Match_any_of_the_following_conditions share no
        /// literal with the short all and any properties below.
        /// </summary>
        public static string Match_all_of_the_following_conditions
        {
            get
            {
                return TR.Translate(f.bg(-767799773), f.bg(-767799707));
            }
        }

        public static string Match_any_of_the_following_conditions
        {
            get
            {
                return TR.Translate(f.bg(-767800908), f.bg(-767800842));
            }
        }

        /// <summary>
        /// all and any pass the same first literal, -767800871, and differ only in the second, so
        /// TR.Translate receives an identical first argument for both.
        /// </summary>
        public static string all
        {
            get
            {
                return TR.Translate(f.bg(-767800871), f.bg(-767718922));
            }
        }

        public static string any
        {
            get
            {
                return TR.Translate(f.bg(-767800871), f.bg(-767718934));
            }
        }
    }
}
