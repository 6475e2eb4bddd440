/*
 * Provides read-only static string properties grouped into eight nested classes of TR: Protected,
 * Registration, Settings, SharePhotos, Shop, SmartAlbums, Tablet and Tags. Every getter follows
 * the same path. It calls f.bg on two negative integer literals, passes the two results to
 * TR.Translate in that order and returns what TR.Translate gives. This code keeps no field, cache
 * or shared state, so each read repeats all three calls and no property depends on another. The
 * using directive is needed only for the XmlType attribute on Settings, and callers need no order
 * of reads.
 */
using System.Xml.Serialization;

namespace uPhoto
{
  public partial class TR
  {
    /// <summary>
    /// Texts for protected items and safes. Each getter calls TR.ju with two f.bg results and holds
    /// no cached value, so every read repeats the lookup.
    /// </summary>
    public class Protected
    {
      /// <summary>
      /// Open_safe, like every property here, has a getter and no setter, so outside code can only
      /// read it. An assignment such as TR.Protected.Open_safe = "x" does not compile, and the
      /// result can differ between reads only through what f.bg and TR.Translate return.
      /// </summary>
      public static string Open_safe
      {
        get
        {
          // Both arguments are read again on each access. Keep this pair together: swapping the
          // two values or moving one of them to another property changes which text this property
          // shows.
          return TR.Translate(f.bg(-767733062), f.bg(-767733104));
        }
      }

      /// <summary>
      /// C# evaluates arguments left to right, so f.bg(-767733120) runs first and f.bg(-767733017)
      /// runs second. TR.Translate is called only after both have returned, and this order repeats
      /// on every read of Close_safe.
      /// </summary>
      public static string Close_safe
      {
        get
        {
          return TR.Translate(f.bg(-767733120), f.bg(-767733017));
        }
      }

      /// <summary>
      /// This property and the next one form a pair that differs only in the number in the name.
      /// Callers that pick between them depend on each one keeping its own pair of values.
      /// </summary>
      public static string Move_0_unprotected_item_into
      {
        // Nothing here catches exceptions. If either f.bg call or TR.Translate throws, the
        // exception leaves this getter and reaches the code that read the property.
        get
        {
          return TR.Translate(f.bg(-767733036), f.bg(-767733191));
        }
      }

      public static string Move_0_unprotected_items_into
      {
        // The result of TR.Translate is returned unchanged, so a null or empty string from it
        // reaches the caller as it is; no fallback text is chosen here.
        get
        {
          return TR.Translate(f.bg(-767733245), f.bg(-767733163));
        }
      }

      public static string New_safe
      {
        // Each literal has a magnitude below 2,147,483,648, so applying unary minus to it gives an
        // int. A literal whose magnitude went past that bound would become long and might no
        // longer bind to the same f.bg overload.
        get
        {
          return TR.Translate(f.bg(-767730244), f.bg(-767730283));
        }
      }

      public static string Add_safe
      {
        // Add_safe reads -767730300 with -767730179, and New_safe reads -767730244 with
        // -767730283. Using one property in place of the other therefore changes both values
        // handed to f.bg.
        get
        {
          return TR.Translate(f.bg(-767730300), f.bg(-767730179));
        }
      }

      public static string Edit_safe
      {
        // The properties of Protected share no field and no getter reads another. Adding, removing
        // or reordering them changes nothing for the rest.
        get
        {
          return TR.Translate(f.bg(-767730196), f.bg(-767730238));
        }
      }
    }

    /// <summary>
    /// Texts for registration and upgrade prompts. They are built the same way as the other groups:
    /// one TR.ju call over two f.bg values, evaluated on every read.
    /// </summary>
    public class Registration
    {
      /// <summary>
      /// These properties are static, so callers write TR.Registration.Giveaway_message; no
      /// Registration object is created or needed to read them.
      /// </summary>
      public static string Giveaway_message
      {
        get
        {
          return TR.Translate(f.bg(-767730382), f.bg(-767730402));
        }
      }

      public static string Upgrade_now
      {
        // Each read of Upgrade_now makes two f.bg calls and one TR.Translate call. Code that uses
        // the text several times in a row can keep it in a local, so those three calls run once.
        get
        {
          return TR.Translate(f.bg(-767730553), f.bg(-767730458));
        }
      }

      public static string Unlock_and_activate
      {
        // A string taken from this property and stored elsewhere stays as it was, because strings
        // are immutable and nothing here signals a change. A later read may give a different
        // result, so stored copies must be read again to follow it.
        get
        {
          return TR.Translate(f.bg(-767730477), f.bg(-767730630));
        }
      }

      public static string RAWLimitReached
      {
        // C# member names are case sensitive, so RAWLimitReached must be written with exactly this
        // casing in every reference, even though its neighbours use a different style.
        get
        {
          return TR.Translate(f.bg(-767730672), f.bg(-767730680));
        }
      }

      public static string Your_Calretec
      {
        get
        {
          return TR.Translate(f.bg(-767729780), f.bg(-767729685));
        }
      }

      public static string Please
      {
        // A property value is not a compile-time constant, so Please cannot be used in a const
        // field, an attribute argument or a switch case label. Callers must compare it at run
        // time, for example with string.Equals.
        get
        {
          return TR.Translate(f.bg(-767729893), f.bg(-767729807));
        }
      }

      public static string Action
      {
        // Outside this class the property is reached as TR.Registration.Action. That keeps it
        // apart from the System.Action delegate type, which a bare Action names in code that
        // imports System.
        get
        {
          return TR.Translate(f.bg(-767730013), f.bg(-767730023));
        }
      }
    }

    /// <summary>
    /// The XmlType attribute gives this nested class the XML type name SettingsTR instead of
    /// Settings. XmlSerializer otherwise uses the bare class name, which can collide with another
    /// type named Settings in the same serialization. Removing the attribute can make the
    /// serializer reject the set of types.
    /// </summary>
    [XmlType(TypeName = "SettingsTR")]
    public class Settings
    {
      /// <summary>
      /// C# forbids a member with the same name as its enclosing type, so a property called
      /// Settings inside class Settings would not compile. The leading underscore lets this entry
      /// exist, and callers must write TR.Settings._Settings.
      /// </summary>
      public static string _Settings
      {
        get
        {
          return TR.Translate(f.bg(-767729935), f.bg(-767729943));
        }
      }

      /// <summary>
      /// XmlSerializer writes only public instance fields and read-write properties. None of these
      /// static get-only properties therefore appears in XML written for a Settings object; the
      /// XmlType attribute changes only the name used for the type itself.
      /// </summary>
      public static string Small
      {
        get
        {
          return TR.Translate(f.bg(-767729960), f.bg(-767730123));
        }
      }

      /// <summary>
      /// Settings declares no constructor, so C# gives it a public parameterless one, which
      /// XmlSerializer needs to create the type. Adding a constructor with parameters and no
      /// parameterless one would take that away.
      /// </summary>
      public static string Medium
      {
        get
        {
          return TR.Translate(f.bg(-767730119), f.bg(-767730151));
        }
      }

      /// <summary>
      /// Reading Small, Medium and Large together, for example to fill a list, makes three
      /// TR.Translate calls and six f.bg calls, since none of the three keeps a result.
      /// </summary>
      public static string Large
      {
        get
        {
          return TR.Translate(f.bg(-767730166), f.bg(-767730073));
        }
      }

      /// <summary>
      /// This entry and Last_Month are separate keys for a count and a single case. Merging them
      /// would lose one of the two texts.
      /// </summary>
      public static string Last_0_Months
      {
        get
        {
          return TR.Translate(f.bg(-767730069), f.bg(-767730100));
        }
      }

      public static string Last_Month
      {
        // Last_Month reads -767731290 with -767731300, while Last_0_Months reads -767730069 with
        // -767730100. Each of the two results comes from its own TR.Translate call.
        get
        {
          return TR.Translate(f.bg(-767731290), f.bg(-767731300));
        }
      }

      public static string month_album
      {
        // month_album and months_album differ by one letter and read separate pairs (-767731315
        // with -767731232, and -767731234 with -767731406). A reference that misses or adds the s
        // still compiles but reads the other pair.
        get
        {
          return TR.Translate(f.bg(-767731315), f.bg(-767731232));
        }
      }

      public static string months_album
      {
        get
        {
          return TR.Translate(f.bg(-767731234), f.bg(-767731406));
        }
      }

      public static string Black
      {
        get
        {
          return TR.Translate(f.bg(-767731423), f.bg(-767731430));
        }
      }

      public static string White
      {
        get
        {
          return TR.Translate(f.bg(-767731442), f.bg(-767731333));
        }
      }

      public static string Events_background
      {
        // Events_background and Photo_background are separate entries with unrelated literal
        // pairs, and nothing in the code ties their two results together.
        get
        {
          return TR.Translate(f.bg(-767731345), f.bg(-767731380));
        }
      }

      public static string Photo_background
      {
        get
        {
          return TR.Translate(f.bg(-767731547), f.bg(-767731579));
        }
      }

      public static string Photo_Border
      {
        get
        {
          return TR.Translate(f.bg(-767731459), f.bg(-767731503));
        }
      }

      public static string Title_text
      {
        get
        {
          return TR.Translate(f.bg(-767731507), f.bg(-767731677));
        }
      }

      public static string Outline
      {
        get
        {
          return TR.Translate(f.bg(-767731695), f.bg(-767731704));
        }
      }

      public static string Drop_shadow
      {
        get
        {
          return TR.Translate(f.bg(-767731590), f.bg(-767731631));
        }
      }

      public static string Textured_background
      {
        get
        {
          return TR.Translate(f.bg(-767731633), f.bg(-767730774));
        }
      }

      public static string Matte
      {
        get
        {
          return TR.Translate(f.bg(-767730816), f.bg(-767730691));
        }
      }

      public static string Keywords__
      {
        // The two trailing underscores are part of the name Keywords__, so every reference must
        // include them. Keywords_box is a different property with a different pair.
        get
        {
          return TR.Translate(f.bg(-767730736), f.bg(-767730890));
        }
      }

      public static string Sources
      {
        get
        {
          return TR.Translate(f.bg(-767730906), f.bg(-767730927));
        }
      }

      public static string Show_last
      {
        get
        {
          return TR.Translate(f.bg(-767730944), f.bg(-767730823));
        }
      }

      /// <summary>
      /// The second argument here is the same value that SmartAlbums.months passes as its second
      /// argument. Changing it in one place and not the other makes the two properties diverge.
      /// </summary>
      public static string months
      {
        get
        {
          return TR.Translate(f.bg(-767730839), f.bg(-767730877));
        }
      }

      public static string Show_protected
      {
        // Show_protected and the Show_ properties after it only return strings; they hold no on or
        // off value, so reading them never changes any setting.
        get
        {
          return TR.Translate(f.bg(-767731020), f.bg(-767731050));
        }
      }

      public static string Show_duplicates_if_exists
      {
        get
        {
          return TR.Translate(f.bg(-767731069), f.bg(-767730968));
        }
      }

      public static string Show_item_counts
      {
        get
        {
          return TR.Translate(f.bg(-767731000), f.bg(-767731160));
        }
      }

      public static string Show_WEB_section
      {
        get
        {
          return TR.Translate(f.bg(-767731197), f.bg(-767731101));
        }
      }

      public static string Autosplit_into_events
      {
        // The literals of Autosplit_into_events begin a new run around -767744590, well away from
        // the values just above. Each getter uses only its own two literals, so this jump affects
        // no other property.
        get
        {
          return TR.Translate(f.bg(-767744590), f.bg(-767744609));
        }
      }

      public static string Check_for_Calretec_updates_automatically
      {
        get
        {
          return TR.Translate(f.bg(-767744527), f.bg(-767744713));
        }
      }

      public static string Skip_small_images_during_import
      {
        get
        {
          return TR.Translate(f.bg(-767744761), f.bg(-767744682));
        }
      }

      public static string Height_or_width_is_less_than_100px
      {
        // The 100 appears only in the property name. This getter performs no size check and
        // compares nothing with an image's height or width; it only returns what TR.Translate
        // gives.
        get
        {
          return TR.Translate(f.bg(-767744848), f.bg(-767744882));
        }
      }

      public static string Copy_already_copied_files
      {
        get
        {
          return TR.Translate(f.bg(-767744809), f.bg(-767744964));
        }
      }

      public static string Copy_photos_from_network_shares
      {
        get
        {
          return TR.Translate(f.bg(-767745014), f.bg(-767744931));
        }
      }

      public static string Check_for_new_photos_in_known_folders
      {
        get
        {
          return TR.Translate(f.bg(-767744089), f.bg(-767744016));
        }
      }

      public static string Import__
      {
        // Import__, Thumbnails_ and Tracking__ end in two, one and two underscores respectively,
        // and each reference must match its count exactly.
        get
        {
          return TR.Translate(f.bg(-767744060), f.bg(-767744193));
        }
      }

      public static string Thumbnails_
      {
        get
        {
          return TR.Translate(f.bg(-767744223), f.bg(-767744252));
        }
      }

      public static string Tracking__
      {
        get
        {
          return TR.Translate(f.bg(-767744142), f.bg(-767744152));
        }
      }

      public static string Hide_thumbnails_of_removed_files
      {
        get
        {
          return TR.Translate(f.bg(-767744168), f.bg(-767744344));
        }
      }

      public static string Hide_Suggestions
      {
        // Hide_Suggestions and Show_Suggestions read two pairs and neither knows which state is
        // current. Code that switches a label between them has to pick the property itself.
        get
        {
          return TR.Translate(f.bg(-767744269), f.bg(-767744301));
        }
      }

      public static string Show_Suggestions
      {
        get
        {
          return TR.Translate(f.bg(-767744310), f.bg(-767744470));
        }
      }

      public static string Faces
      {
        get
        {
          return TR.Translate(f.bg(-767744507), f.bg(-767744386));
        }
      }

      public static string Dont_start_facial
      {
        // Neither Dont_start_facial nor Start_facial starts or stops any work. Each getter only
        // makes its f.bg and TR.Translate calls and returns the string.
        get
        {
          return TR.Translate(f.bg(-767744413), f.bg(-767744448));
        }
      }

      public static string Start_facial
      {
        get
        {
          return TR.Translate(f.bg(-767745638), f.bg(-767745538));
        }
      }

      public static string Left_pane_menu_text
      {
        get
        {
          return TR.Translate(f.bg(-767745586), f.bg(-767745747));
        }
      }

      public static string Window_backdrop
      {
        get
        {
          return TR.Translate(f.bg(-767745777), f.bg(-767745682));
        }
      }

      public static string Backdrop_Acrylic
      {
        // Animation_effect sits between Backdrop_Mica and Backdrop_Solid. Because no getter reads
        // another, this layout has no effect on any result, and the backdrop entries can be moved
        // together without changing their text.
        get
        {
          return TR.Translate(f.bg(-767745723), f.bg(-767745883));
        }
      }

      public static string Backdrop_Mica
      {
        get
        {
          return TR.Translate(f.bg(-767745918), f.bg(-767745817));
        }
      }

      public static string Animation_effect
      {
        get
        {
          return TR.Translate(f.bg(-767745831), f.bg(-767745991));
        }
      }

      public static string Backdrop_Solid
      {
        get
        {
          return TR.Translate(f.bg(-767746032), f.bg(-767745934));
        }
      }

      public static string HDR_and_Portrait_badges
      {
        get
        {
          return TR.Translate(f.bg(-767745954), f.bg(-767745095));
        }
      }

      public static string Show_badges_over_thumbnails
      {
        get
        {
          return TR.Translate(f.bg(-767745128), f.bg(-767745041));
        }
      }

      public static string No_connected_Facebook_account
      {
        // Each property in this stretch of connected-account texts calls f.bg with its own
        // literals. A status label that shows whether an account is connected must itself choose
        // between the not-connected and connected properties.
        get
        {
          return TR.Translate(f.bg(-767745075), f.bg(-767745250));
        }
      }

      public static string Facebook_account_is_connected
      {
        get
        {
          return TR.Translate(f.bg(-767745158), f.bg(-767745201));
        }
      }

      public static string You_are_connected_as_0
      {
        get
        {
          return TR.Translate(f.bg(-767745365), f.bg(-767745291));
        }
      }

      public static string Please_wait_we_are_checking
      {
        get
        {
          return TR.Translate(f.bg(-767745324), f.bg(-767745477));
        }
      }

      public static string No_connected_Flickr_account
      {
        get
        {
          return TR.Translate(f.bg(-767745530), f.bg(-767745427));
        }
      }

      public static string Flickr_account_is_connected
      {
        get
        {
          return TR.Translate(f.bg(-767745461), f.bg(-767742562));
        }
      }

      /// <summary>
      /// This is a separate entry from You_are_connected_as_0 even though the names are close. Each
      /// has its own pair of arguments, so one cannot stand in for the other.
      /// </summary>
      public static string You_are_connected_as_0_1
      {
        get
        {
          return TR.Translate(f.bg(-767742468), f.bg(-767742524));
        }
      }

      public static string You_must_paste_the_verifier_code
      {
        get
        {
          return TR.Translate(f.bg(-767742688), f.bg(-767742608));
        }
      }

      public static string Flickr_account
      {
        get
        {
          return TR.Translate(f.bg(-767742787), f.bg(-767742817));
        }
      }

      public static string Successfully_connected_as_0_1
      {
        // The getter takes no input and inserts no values into the string it returns. Any numbered
        // parts in the property name have no counterpart in this code.
        get
        {
          return TR.Translate(f.bg(-767742840), f.bg(-767742755));
        }
      }

      public static string Failed_to_get_access_token_Error_message
      {
        get
        {
          return TR.Translate(f.bg(-767742942), f.bg(-767742854));
        }
      }

      public static string Do_you_want_to_remove_connected_Flickr
      {
        get
        {
          return TR.Translate(f.bg(-767742904), f.bg(-767742078));
        }
      }

      public static string No_connected_Gmail_account
      {
        get
        {
          return TR.Translate(f.bg(-767742208), f.bg(-767742122));
        }
      }

      public static string Gmail_account_is_connected
      {
        get
        {
          return TR.Translate(f.bg(-767742281), f.bg(-767742307));
        }
      }

      public static string Please_return_to_the_Calretec
      {
        get
        {
          return TR.Translate(f.bg(-767742214), f.bg(-767742259));
        }
      }

      public static string Failed_to_obtain_access_token_from_Google
      {
        get
        {
          return TR.Translate(f.bg(-767742441), f.bg(-767742356));
        }
      }

      public static string Gmail_account
      {
        get
        {
          return TR.Translate(f.bg(-767743595), f.bg(-767743498));
        }
      }

      /// <summary>
      /// The failure texts here are plain reads like the others; reading one does not log, throw or
      /// report anything beyond what f.bg and TR.Translate do.
      /// </summary>
      public static string Failed_to_read_account_info_from_Google
      {
        get
        {
          return TR.Translate(f.bg(-767743518), f.bg(-767743683));
        }
      }

      public static string Do_you_want_to_remove_connected_Gmail
      {
        get
        {
          return TR.Translate(f.bg(-767743644), f.bg(-767743823));
        }
      }

      public static string Flickr_text
      {
        get
        {
          return TR.Translate(f.bg(-767743949), f.bg(-767743978));
        }
      }

      public static string Google_text
      {
        get
        {
          return TR.Translate(f.bg(-767742993), f.bg(-767743038));
        }
      }

      public static string GooglePhotos_text
      {
        get
        {
          return TR.Translate(f.bg(-767743249), f.bg(-767743284));
        }
      }

      public static string No_connected_Twitter_account
      {
        get
        {
          return TR.Translate(f.bg(-767740440), f.bg(-767740612));
        }
      }

      public static string Twitter_account_is_connected
      {
        get
        {
          return TR.Translate(f.bg(-767740645), f.bg(-767740561));
        }
      }

      public static string Twitter_account
      {
        get
        {
          return TR.Translate(f.bg(-767740598), f.bg(-767740755));
        }
      }

      public static string Failed_to_connect_to_Twitter
      {
        get
        {
          return TR.Translate(f.bg(-767740793), f.bg(-767740693));
        }
      }

      public static string Do_you_want_to_remove_connected_Twitter
      {
        get
        {
          return TR.Translate(f.bg(-767740891), f.bg(-767740804));
        }
      }

      public static string Twitter_text
      {
        get
        {
          return TR.Translate(f.bg(-767739909), f.bg(-767739937));
        }
      }

      public static string No_connected_SmugMug_account
      {
        get
        {
          return TR.Translate(f.bg(-767740269), f.bg(-767740185));
        }
      }

      public static string SmugMug_account_is_connected
      {
        get
        {
          return TR.Translate(f.bg(-767740222), f.bg(-767740394));
        }
      }

      public static string SmugMug_account
      {
        get
        {
          return TR.Translate(f.bg(-767740299), f.bg(-767740332));
        }
      }

      public static string Do_you_want_to_remove_connected_SmugMug
      {
        get
        {
          return TR.Translate(f.bg(-767740338), f.bg(-767741543));
        }
      }

      public static string SmugMug_text
      {
        get
        {
          return TR.Translate(f.bg(-767741691), f.bg(-767741575));
        }
      }

      public static string Accounts
      {
        get
        {
          return TR.Translate(f.bg(-767741914), f.bg(-767741922));
        }
      }

      public static string Select_an_account_on_the_left_to_manage
      {
        get
        {
          return TR.Translate(f.bg(-767741951), f.bg(-767741864));
        }
      }

      public static string Codecs_are_backed_by_Windows
      {
        get
        {
          return TR.Translate(f.bg(-767741014), f.bg(-767740930));
        }
      }

      public static string Microsoft_Camera_Codec_Pack_is_installed
      {
        get
        {
          return TR.Translate(f.bg(-767741128), f.bg(-767741072));
        }
      }

      public static string RAW_codecs_are_available_for_this_OS
      {
        get
        {
          return TR.Translate(f.bg(-767741265), f.bg(-767741189));
        }
      }

      public static string RAW_codecs_are_not_available
      {
        // RAW_codecs_are_available_for_this_OS and RAW_codecs_are_not_available are two separate
        // reads. No codec check takes place in either getter, so the choice between them rests
        // with whoever reads them.
        get
        {
          return TR.Translate(f.bg(-767741322), f.bg(-767741350));
        }
      }

      public static string Installed
      {
        get
        {
          return TR.Translate(f.bg(-767738381), f.bg(-767738392));
        }
      }

      public static string Extension_not_installed
      {
        get
        {
          return TR.Translate(f.bg(-767738408), f.bg(-767738589));
        }
      }

      public static string Dont_ask_on_program_start
      {
        get
        {
          // Dont_ask_on_program_start returns a string only and stores no answer; the state of any
          // matching option is not kept in this class.
          return TR.Translate(f.bg(-767738535), f.bg(-767738706));
        }
      }

      public static string RAW_codecs_availability
      {
        get
        {
          return TR.Translate(f.bg(-767738737), f.bg(-767738666));
        }
      }

      public static string When_displaying_a_RAW
      {
        get
        {
          return TR.Translate(f.bg(-767738679), f.bg(-767738862));
        }
      }

      public static string Use_embedded_preview_if
      {
        get
        {
          return TR.Translate(f.bg(-767738767), f.bg(-767738792));
        }
      }

      public static string Do_full_decode
      {
        // Use_embedded_preview_if and Do_full_decode read different pairs. A choice shown with
        // both makes two TR.Translate calls, and neither getter decodes any image.
        get
        {
          return TR.Translate(f.bg(-767737950), f.bg(-767737980));
        }
      }

      public static string Mouse_wheel_in_single_photo_view
      {
        get
        {
          return TR.Translate(f.bg(-767737871), f.bg(-767737919));
        }
      }

      public static string Mouse_wheel_navigates_photos
      {
        get
        {
          return TR.Translate(f.bg(-767738071), f.bg(-767737987));
        }
      }

      public static string Mouse_wheel_zooms_photo
      {
        // Mouse_wheel_navigates_photos and Mouse_wheel_zooms_photo are alternatives only by name.
        // Each returns its own string, and neither changes how the wheel behaves.
        get
        {
          return TR.Translate(f.bg(-767738177), f.bg(-767738234));
        }
      }

      public static string You_dont_have_Microsoft_RAW
      {
        get
        {
          return TR.Translate(f.bg(-767738163), f.bg(-767738352));
        }
      }

      public static string Windows_OS_before_Windows_10
      {
        get
        {
          return TR.Translate(f.bg(-767739435), f.bg(-767739591));
        }
      }

      public static string Windows_10_can_support_HEIC
      {
        get
        {
          return TR.Translate(f.bg(-767739722), f.bg(-767739747));
        }
      }

      public static string Select_Calretec_Language
      {
        get
        {
          return TR.Translate(f.bg(-767739793), f.bg(-767738955));
        }
      }

      public static string Languages
      {
        get
        {
          // Languages is read fresh each time, so a list built from it earlier keeps the old
          // string until the property is read again.
          return TR.Translate(f.bg(-767738987), f.bg(-767738998));
        }
      }

      public static string Restart_Calretec_to_changes
      {
        get
        {
          return TR.Translate(f.bg(-767738885), f.bg(-767738932));
        }
      }

      public static string No_connected_GooglePhotos_account
      {
        get
        {
          return TR.Translate(f.bg(-767739105), f.bg(-767739028));
        }
      }

      public static string GooglePhotos_account_is_connected
      {
        get
        {
          return TR.Translate(f.bg(-767739211), f.bg(-767739262));
        }
      }

      public static string Do_you_want_to_remove_connected_GooglePhotos
      {
        get
        {
          return TR.Translate(f.bg(-767739157), f.bg(-767739345));
        }
      }

      public static string EXIF_metadata
      {
        get
        {
          return TR.Translate(f.bg(-767752802), f.bg(-767752717));
        }
      }

      public static string Keywords_box
      {
        get
        {
          return TR.Translate(f.bg(-767752721), f.bg(-767752765));
        }
      }

      public static string Faces_box
      {
        get
        {
          // Faces_box and Faces are separate properties with separate literal pairs, so one cannot
          // stand in for the other in a caller.
          return TR.Translate(f.bg(-767752898), f.bg(-767752937));
        }
      }

      public static string Basic_metadata
      {
        get
        {
          return TR.Translate(f.bg(-767752953), f.bg(-767752839));
        }
      }

      public static string LCD_display
      {
        get
        {
          return TR.Translate(f.bg(-767752878), f.bg(-767752887));
        }
      }

      public static string Adjust_the_appearance_of_Info_Panel
      {
        get
        {
          return TR.Translate(f.bg(-767753049), f.bg(-767752974));
        }
      }

      public static string Select_one_or_more
      {
        get
        {
          return TR.Translate(f.bg(-767753000), f.bg(-767753178));
        }
      }

      public static string Appears_in_box
      {
        get
        {
          return TR.Translate(f.bg(-767753206), f.bg(-767753108));
        }
      }

      public static string Appears_in
      {
        // Appears_in_box reads -767753206 with -767753108, and Appears_in reads -767753145 with
        // -767752259. Swapping the names in a caller swaps both pairs.
        get
        {
          return TR.Translate(f.bg(-767753145), f.bg(-767752259));
        }
      }

      public static string Capture_Date
      {
        get
        {
          return TR.Translate(f.bg(-767752278), f.bg(-767752306));
        }
      }

      /// <summary>
      /// Unlike its neighbours, the second argument here is far outside this class's run of values.
      /// It may be shared with another entry, so leave it as it is when editing the surrounding
      /// block.
      /// </summary>
      public static string Caption
      {
        get
        {
          return TR.Translate(f.bg(-767752195), f.bg(-767696304));
        }
      }

      public static string Adjust_the_thumbnail
      {
        get
        {
          return TR.Translate(f.bg(-767752236), f.bg(-767752400));
        }
      }

      public static string Write_a_person_name
      {
        get
        {
          return TR.Translate(f.bg(-767752441), f.bg(-767752350));
        }
      }

      public static string Face_Recognition_Proposals
      {
        get
        {
          return TR.Translate(f.bg(-767752538), f.bg(-767752564));
        }
      }

      public static string More_Accuracy
      {
        get
        {
          return TR.Translate(f.bg(-767752467), f.bg(-767752498));
        }
      }

      public static string More_Proposals
      {
        get
        {
          // More_Proposals and More_Accuracy are separate reads. Showing both, for example at the
          // two ends of a slider, costs two TR.Translate calls each time they are drawn.
          return TR.Translate(f.bg(-767752646), f.bg(-767752676));
        }
      }
    }

    /// <summary>
    /// Texts for sharing and uploading to online photo services. The getters are independent, so
    /// the order of the properties does not matter.
    /// </summary>
    public class SharePhotos
    {
      public static string Open_Photostream
      {
        // Open_Photostream and Open_Photos only return strings; no window, page or service is
        // opened by reading them.
        get
        {
          return TR.Translate(f.bg(-767752695), f.bg(-767752620));
        }
      }

      public static string Open_Photos
      {
        get
        {
          return TR.Translate(f.bg(-767752625), f.bg(-767753823));
        }
      }

      public static string Select_share_target
      {
        get
        {
          return TR.Translate(f.bg(-767753825), f.bg(-767753735));
        }
      }

      public static string More___
      {
        // More___ ends in three underscores, which are part of its name and must be kept in every
        // reference.
        get
        {
          return TR.Translate(f.bg(-767753761), f.bg(-767753931));
        }
      }

      public static string Set_as_wallpaper
      {
        get
        {
          return TR.Translate(f.bg(-767753945), f.bg(-767753982));
        }
      }

      public static string Print
      {
        get
        {
          return TR.Translate(f.bg(-767753859), f.bg(-767753899));
        }
      }

      public static string Send_by_email
      {
        get
        {
          return TR.Translate(f.bg(-767753895), f.bg(-767754055));
        }
      }

      public static string Share_selected_photos_from_Calretec_to_another_app
      {
        get
        {
          return TR.Translate(f.bg(-767754091), f.bg(-767754020));
        }
      }

      public static string Google_lost_access
      {
        get
        {
          return TR.Translate(f.bg(-767754222), f.bg(-767754113));
        }
      }

      public static string Original
      {
        get
        {
          return TR.Translate(f.bg(-767753266), f.bg(-767753435));
        }
      }

      public static string Web
      {
        get
        {
          return TR.Translate(f.bg(-767753455), f.bg(-767753461));
        }
      }

      public static string Optimized
      {
        // Web and Optimized differ from Web_faster and Optimized_faster further down. Each of the
        // four reads its own pair, so one size label cannot be reused for another.
        get
        {
          return TR.Translate(f.bg(-767753368), f.bg(-767753396));
        }
      }

      public static string Uploading
      {
        // Uploading, Uploaded, Pending_upload and Pending keep no upload state. A status display
        // must pick the property that matches the state it shows, and each read calls TR.Translate
        // again.
        get
        {
          return TR.Translate(f.bg(-767753579), f.bg(-767753591));
        }
      }

      public static string Uploaded
      {
        get
        {
          return TR.Translate(f.bg(-767753479), f.bg(-767753508));
        }
      }

      public static string Pending_upload
      {
        get
        {
          return TR.Translate(f.bg(-767753521), f.bg(-767753684));
        }
      }

      public static string Pending
      {
        get
        {
          return TR.Translate(f.bg(-767753703), f.bg(-767753601));
        }
      }

      public static string Cancel_Upload
      {
        get
        {
          // Cancel_Upload and Retry_Upload only return strings; reading them neither cancels nor
          // restarts any transfer.
          return TR.Translate(f.bg(-767753631), f.bg(-767753663));
        }
      }

      public static string Retry_Upload
      {
        get
        {
          return TR.Translate(f.bg(-767750723), f.bg(-767750756));
        }
      }

      public static string Do_you_want_to_publish_photos_to_Flickr
      {
        get
        {
          return TR.Translate(f.bg(-767750773), f.bg(-767750719));
        }
      }

      public static string This_publishes_photos_into_Flickr
      {
        get
        {
          return TR.Translate(f.bg(-767750896), f.bg(-767750804));
        }
      }

      public static string Do_you_want_to_publish_0_to_Flickr
      {
        get
        {
          return TR.Translate(f.bg(-767750919), f.bg(-767751118));
        }
      }

      public static string This_creates_a_set_of_photos_in_0_Flickr
      {
        get
        {
          return TR.Translate(f.bg(-767751164), f.bg(-767751077));
        }
      }

      public static string Do_you_want_to_publish_0_Google
      {
        get
        {
          return TR.Translate(f.bg(-767750177), f.bg(-767750355));
        }
      }

      public static string This_creates_an_album_with_photos_in_Google
      {
        get
        {
          return TR.Translate(f.bg(-767750298), f.bg(-767750472));
        }
      }

      public static string Upload_to_Flickr
      {
        get
        {
          return TR.Translate(f.bg(-767750618), f.bg(-767750651));
        }
      }

      public static string Set_name
      {
        get
        {
          return TR.Translate(f.bg(-767750532), f.bg(-767750573));
        }
      }

      public static string Photos_viewable_by
      {
        get
        {
          return TR.Translate(f.bg(-767750589), f.bg(-767751764));
        }
      }

      public static string Photo_size
      {
        // Photo_size is a heading string only. The size choices Original, Web and Optimized are
        // separate properties, read one call each.
        get
        {
          return TR.Translate(f.bg(-767751806), f.bg(-767751705));
        }
      }

      public static string Flickr_does_not_support_upload_of_RAW
      {
        get
        {
          return TR.Translate(f.bg(-767751723), f.bg(-767751891));
        }
      }

      public static string Do_you_want_to_publish_0_to_SmugMug
      {
        get
        {
          return TR.Translate(f.bg(-767752002), f.bg(-767752056));
        }
      }

      public static string This_creates_an_album_with_photos_in_SmugMug
      {
        get
        {
          return TR.Translate(f.bg(-767751973), f.bg(-767752166));
        }
      }

      public static string Upload_to_SmugMug
      {
        get
        {
          return TR.Translate(f.bg(-767751265), f.bg(-767751173));
        }
      }

      public static string Upload_to_Google_Photos
      {
        get
        {
          return TR.Translate(f.bg(-767751213), f.bg(-767751367));
        }
      }

      public static string Album_title
      {
        get
        {
          return TR.Translate(f.bg(-767751397), f.bg(-767751299));
        }
      }

      public static string These_uploads_will_count_towards_storage
      {
        get
        {
          return TR.Translate(f.bg(-767751320), f.bg(-767751505));
        }
      }

      public static string Google_Photos_supports_Jpeg_and_RAW
      {
        get
        {
          return TR.Translate(f.bg(-767751447), f.bg(-767751645));
        }
      }

      /// <summary>
      /// The second argument is far outside the values used around it. Keep it unchanged unless the
      /// entry it points to is known.
      /// </summary>
      public static string Change_Accounts
      {
        get
        {
          return TR.Translate(f.bg(-767748678), f.bg(-767688729));
        }
      }

      public static string Web_faster
      {
        get
        {
          return TR.Translate(f.bg(-767748712), f.bg(-767748611));
        }
      }

      public static string Optimized_faster
      {
        get
        {
          return TR.Translate(f.bg(-767748661), f.bg(-767748842));
        }
      }

      public static string Actual_Size
      {
        get
        {
          // Actual_Size is the last SharePhotos entry. Like the rest, it is evaluated in full on
          // each read and shares no value with its neighbours.
          return TR.Translate(f.bg(-767748756), f.bg(-767748786));
        }
      }
    }

    /// <summary>
    /// Texts for the shop window.
    /// </summary>
    public class Shop
    {
      public static string Opening_Calretec_Shop
      {
        get
        {
          // Opening_Calretec_Shop and Failed_to_open_Calretec_Shop are read independently. Neither
          // getter opens anything or reports a failure; each returns what TR.Translate gives.
          return TR.Translate(f.bg(-767748967), f.bg(-767748892));
        }
      }

      public static string Failed_to_open_Calretec_Shop
      {
        get
        {
          return TR.Translate(f.bg(-767748924), f.bg(-767749078));
        }
      }

      /// <summary>
      /// As with Change_Accounts, the second argument sits outside this class's run of values.
      /// </summary>
      public static string Complete
      {
        get
        {
          return TR.Translate(f.bg(-767749009), f.bg(-767688780));
        }
      }

      public static string Calretec_Shop_is_not_available_now
      {
        // This getter performs no availability check; it returns its string whenever it is read.
        get
        {
          return TR.Translate(f.bg(-767749029), f.bg(-767748181));
        }
      }
    }

    /// <summary>
    /// Texts for smart album rule operators, units and flags. Rule editors list these as choices,
    /// so each property must keep returning its own text.
    /// </summary>
    public class SmartAlbums
    {
      public static string GPS_tagged
      {
        get
        {
          return TR.Translate(f.bg(-767748138), f.bg(-767748149));
        }
      }

      public static string Miles
      {
        get
        {
          // Miles and Kilometers are unit names only. Nothing here converts distances or stores
          // which unit is chosen, and each read calls TR.Translate with its own pair.
          return TR.Translate(f.bg(-767748296), f.bg(-767748336));
        }
      }

      public static string Kilometers
      {
        get
        {
          return TR.Translate(f.bg(-767748348), f.bg(-767748231));
        }
      }

      public static string is_in_radius
      {
        get
        {
          return TR.Translate(f.bg(-767748266), f.bg(-767748279));
        }
      }

      public static string contains
      {
        get
        {
          // The operator properties return strings and compare nothing. Because their values are
          // not constants, rule code cannot use them as switch case labels and has to compare at
          // run time.
          return TR.Translate(f.bg(-767748444), f.bg(-767748453));
        }
      }

      public static string does_not_contain
      {
        get
        {
          return TR.Translate(f.bg(-767748470), f.bg(-767748375));
        }
      }

      public static string ends_with
      {
        get
        {
          return TR.Translate(f.bg(-767748416), f.bg(-767748572));
        }
      }

      /// <summary>
      /// The leading underscore keeps this name apart from the C# keyword is. The text comes only
      /// from the arguments, not from the name.
      /// </summary>
      public static string _is
      {
        get
        {
          return TR.Translate(f.bg(-767748588), f.bg(-767748594));
        }
      }

      public static string is_after
      {
        get
        {
          // is_after reads -767748489 with -767748502, and is_before reads -767748515 with
          // -767749711. Their names are close, but their pairs differ, so mixing them up swaps the
          // shown operator.
          return TR.Translate(f.bg(-767748489), f.bg(-767748502));
        }
      }

      public static string is_before
      {
        get
        {
          return TR.Translate(f.bg(-767748515), f.bg(-767749711));
        }
      }

      public static string is_in_the_last
      {
        get
        {
          return TR.Translate(f.bg(-767749727), f.bg(-767749746));
        }
      }

      public static string is_in_the_range
      {
        get
        {
          return TR.Translate(f.bg(-767749637), f.bg(-767749671));
        }
      }

      public static string is_not
      {
        get
        {
          // is_not and _is are separate entries with separate pairs. Neither is built from the
          // other, so changing one leaves the other as it was.
          return TR.Translate(f.bg(-767749837), f.bg(-767749848));
        }
      }

      public static string starts_with
      {
        get
        {
          return TR.Translate(f.bg(-767749859), f.bg(-767749761));
        }
      }

      public static string greater_than
      {
        get
        {
          return TR.Translate(f.bg(-767749779), f.bg(-767749812));
        }
      }

      public static string less_than
      {
        get
        {
          // less_than and greater_than each make their own two f.bg calls; no comparison of values
          // happens in either getter.
          return TR.Translate(f.bg(-767749957), f.bg(-767749985));
        }
      }

      public static string Folder
      {
        get
        {
          return TR.Translate(f.bg(-767750001), f.bg(-767749916));
        }
      }

      public static string Any
      {
        get
        {
          // Any and None are separate reads. None's second literal comes from outside this block,
          // while Any's pair sits with its neighbours.
          return TR.Translate(f.bg(-767749930), f.bg(-767749952));
        }
      }

      /// <summary>
      /// None, Video, Panorama and Portrait each pass a second argument taken from outside this
      /// block. Changing one of them may affect another entry that uses the same value.
      /// </summary>
      public static string None
      {
        get
        {
          return TR.Translate(f.bg(-767750090), f.bg(-767719019));
        }
      }

      public static string Flagged
      {
        get
        {
          return TR.Translate(f.bg(-767750111), f.bg(-767750137));
        }
      }

      public static string Favorite
      {
        get
        {
          return TR.Translate(f.bg(-767750135), f.bg(-767750036));
        }
      }

      public static string Duplicated
      {
        get
        {
          return TR.Translate(f.bg(-767750049), f.bg(-767749200));
        }
      }

      public static string Movie
      {
        get
        {
          return TR.Translate(f.bg(-767749215), f.bg(-767749223));
        }
      }

      public static string Edited
      {
        get
        {
          return TR.Translate(f.bg(-767749235), f.bg(-767749150));
        }
      }

      public static string day
      {
        get
        {
          // day and days are separate singular and plural entries, each with its own pair. Code
          // that picks one by count has to do so itself, since neither getter takes a number.
          return TR.Translate(f.bg(-767749161), f.bg(-767749183));
        }
      }

      public static string week
      {
        get
        {
          return TR.Translate(f.bg(-767749321), f.bg(-767749330));
        }
      }

      public static string month
      {
        get
        {
          return TR.Translate(f.bg(-767749355), f.bg(-767749363));
        }
      }

      public static string year
      {
        get
        {
          return TR.Translate(f.bg(-767749263), f.bg(-767749272));
        }
      }

      public static string days
      {
        get
        {
          return TR.Translate(f.bg(-767749281), f.bg(-767749450));
        }
      }

      public static string weeks
      {
        get
        {
          return TR.Translate(f.bg(-767749443), f.bg(-767749483));
        }
      }

      /// <summary>
      /// The second argument is the same one used by Settings.months, so both properties share that
      /// value.
      /// </summary>
      public static string months
      {
        get
        {
          return TR.Translate(f.bg(-767749479), f.bg(-767730877));
        }
      }

      public static string years
      {
        get
        {
          return TR.Translate(f.bg(-767749378), f.bg(-767749418));
        }
      }

      public static string Video
      {
        get
        {
          return TR.Translate(f.bg(-767749414), f.bg(-767704036));
        }
      }

      public static string HDR
      {
        get
        {
          // HDR reads a pair close to its neighbours' values, unlike Video, Panorama and Portrait
          // around it. Its result therefore has no tie to any entry outside this run.
          return TR.Translate(f.bg(-767749582), f.bg(-767749588));
        }
      }

      public static string Panorama
      {
        get
        {
          return TR.Translate(f.bg(-767749614), f.bg(-767707867));
        }
      }

      public static string Portrait
      {
        get
        {
          return TR.Translate(f.bg(-767749623), f.bg(-767707904));
        }
      }

      public static string No_rating
      {
        get
        {
          return TR.Translate(f.bg(-767749524), f.bg(-767749568));
        }
      }

      public static string is_empty
      {
        get
        {
          // is_empty returns a string and performs no emptiness test. Its pair continues the run
          // of values that Tablet picks up next.
          return TR.Translate(f.bg(-767746640), f.bg(-767746665));
        }
      }
    }

    /// <summary>
    /// Texts for tablet mode. All_photos and Selected pass second arguments taken from outside this
    /// block.
    /// </summary>
    public class Tablet
    {
      public static string All_photos
      {
        get
        {
          return TR.Translate(f.bg(-767746682), f.bg(-767721415));
        }
      }

      public static string Select_photos
      {
        get
        {
          // Select_photos and Select_items read different pairs, so the two labels are fetched and
          // can change independently.
          return TR.Translate(f.bg(-767746562), f.bg(-767746603));
        }
      }

      public static string Select_items
      {
        get
        {
          return TR.Translate(f.bg(-767746623), f.bg(-767746777));
        }
      }

      public static string Selected
      {
        get
        {
          return TR.Translate(f.bg(-767746798), f.bg(-767724603));
        }
      }
    }

    public partial class Tags
    {
      /// <summary>
      /// Each property name matches a metadata field name, and callers may look them up by that
      /// name. Renaming a property can break that link even though the text stays the same.
      /// </summary>
      public static string ImageWidth
      {
        get
        {
          return TR.Translate(f.bg(-767746804), f.bg(-767746714));
        }
      }

      public static string ImageHeight
      {
        get
        {
          // ImageHeight reads its own pair, -767746732 with -767746737. Nothing links it to
          // ImageWidth beyond the similar names.
          return TR.Translate(f.bg(-767746732), f.bg(-767746737));
        }
      }

      public static string GPSVersionID
      {
        get
        {
          return TR.Translate(f.bg(-767746886), f.bg(-767746926));
        }
      }

      public static string GPSAltitudeRef
      {
        get
        {
          return TR.Translate(f.bg(-767746932), f.bg(-767746846));
        }
      }

      public static string StripOffsets
      {
        get
        {
          // StripOffsets, RowsPerStrip and StripByteCounts return label strings only. No image
          // data or metadata is read by these getters.
          return TR.Translate(f.bg(-767746853), f.bg(-767747021));
        }
      }

      public static string RowsPerStrip
      {
        get
        {
          return TR.Translate(f.bg(-767747031), f.bg(-767747071));
        }
      }

      public static string StripByteCounts
      {
        get
        {
          return TR.Translate(f.bg(-767746976), f.bg(-767747001));
        }
      }

      public static string PixelXDimension
      {
        get
        {
          // PixelXDimension and PixelYDimension are separate entries from ImageWidth and
          // ImageHeight. Each of the four reads a distinct pair, so their strings can differ.
          return TR.Translate(f.bg(-767746140), f.bg(-767746149));
        }
      }

      public static string PixelYDimension
      {
        get
        {
          return TR.Translate(f.bg(-767746161), f.bg(-767746078));
        }
      }

      public static string BitsPerSample
      {
        get
        {
          return TR.Translate(f.bg(-767746089), f.bg(-767746100));
        }
      }

      public static string Compression
      {
        get
        {
          return TR.Translate(f.bg(-767746261), f.bg(-767746302));
        }
      }

      public static string PhotometricInterpretation
      {
        get
        {
          return TR.Translate(f.bg(-767746181), f.bg(-767746236));
        }
      }

      public static string Orientation
      {
        get
        {
          // Orientation returns a string, not an orientation value. Any rotation logic has to rely
          // on the metadata itself, not on this property.
          return TR.Translate(f.bg(-767746372), f.bg(-767746409));
        }
      }

      public static string SamplesPerPixel
      {
        get
        {
          return TR.Translate(f.bg(-767746417), f.bg(-767746334));
        }
      }

      public static string PlanarConfiguration
      {
        get
        {
          return TR.Translate(f.bg(-767746343), f.bg(-767746504));
        }
      }

      public static string YCbCrSubSampling
      {
        get
        {
          // YCbCrSubSampling is the last property here. Like every Tags entry, it makes two f.bg
          // calls and one TR.Translate call on each read and keeps no result.
          return TR.Translate(f.bg(-767746531), f.bg(-767746447));
        }
      }
    }
  }
}
