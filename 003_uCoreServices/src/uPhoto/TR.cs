/*
 * Supplies localized UI text from a shared static table that is loaded from one plain-text
 * language file under the application's startup folder and looked up by dotted keys, with an
 * English fallback. SetLang reduces a culture name to one of the supported codes through GetLang.
 * LoadText then reads "lang/<code>/lang<code>.txt", fills the concurrent table through ParseText
 * and signals textsLoaded. The nested classes expose one static property per UI string, and each
 * calls Translate with a key and its English default. Call SetLang before LoadText, because
 * LoadText reads CurrentLang and SetLang alone reloads nothing; until a load completes, every
 * property returns its fallback.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Threading;

namespace uPhoto
{
    /**
     * TR manages multilanguage support
     */
    public partial class TR
    {

        /// <summary>
        /// Supported language codes, 26 in all. GetLang only ever returns an entry of this array
        /// (or "en"), and its casing is the one used in folder and file names, so "pt-BR" and
        /// "zh-Hans" must match the folder names on disk exactly where the file system is
        /// case-sensitive.
        /// </summary>
        public static string[] Languages = new string[] { "en", "de", "es", "fr", "it", "nl", "pt", "pt-BR", "ru", "ja", "zh-Hans", "ko", "th", "bg", "cs", "da", "el", "fi", "hu", "id", "pl", "ro", "sk", "sv", "tr", "vi" };
        /// <summary>
        /// Native display name for each code in Languages. It is filled once in the static
        /// constructor with the same 26 codes, so a code added to Languages needs a matching entry
        /// here for lookups by code to succeed.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> LanguageNames = new System.Collections.Generic.Dictionary<string, string>();
        public static System.Collections.Generic.Dictionary<string, System.Drawing.Image> LanguageIcons = new System.Collections.Generic.Dictionary<string, System.Drawing.Image>();
        /// <summary>
        /// Key-to-text table shared by every Translate call. LoadText clears and refills it, and
        /// the nested properties only read it. Keys use the default ordinal, case-sensitive
        /// comparison, so "Count.photo" and "Count.Photo" are separate entries.
        /// </summary>
        internal static ConcurrentDictionary<string, string> texts = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Starts unsignalled; LoadText sets it once the file has been parsed into texts, so
        /// another thread can Wait on it before reading translated strings. It stays set across
        /// later reloads.
        /// </summary>
        internal static ManualResetEventSlim textsLoaded = new ManualResetEventSlim(false);
        /// <summary>
        /// Default code, used by LoadText when SetLang has not been called.
        /// </summary>
        private static string currentLang = "en";

        /// <summary>
        /// Runs once before the first use of TR. Dictionary.Add throws on a repeated key, so each
        /// code may appear only once in this list.
        /// </summary>
        static TR()
        {
            LanguageNames.Add("en", "English");
            LanguageNames.Add("de", "Deutsch");
            LanguageNames.Add("es", "Español");
            LanguageNames.Add("fr", "Français");
            LanguageNames.Add("it", "Italiano");
            LanguageNames.Add("nl", "Nederlands");
            LanguageNames.Add("pt", "Português");
            LanguageNames.Add("pt-BR", "Português (Brasil)");
            LanguageNames.Add("ru", "Русский");
            LanguageNames.Add("ja", "日本語");
            LanguageNames.Add("zh-Hans", "简体中文");
            LanguageNames.Add("ko", "한국어");
            LanguageNames.Add("th", "ไทย");
            LanguageNames.Add("bg", "Български");
            LanguageNames.Add("cs", "Čeština");
            LanguageNames.Add("da", "Dansk");
            LanguageNames.Add("el", "Ελληνικά");
            LanguageNames.Add("fi", "Suomi");
            LanguageNames.Add("hu", "Magyar");
            LanguageNames.Add("id", "Indonesia");
            LanguageNames.Add("pl", "Polski");
            LanguageNames.Add("ro", "Română");
            LanguageNames.Add("sk", "Slovenčina");
            LanguageNames.Add("sv", "Svenska");
            LanguageNames.Add("tr", "Türkçe");
            LanguageNames.Add("vi", "Tiếng Việt");
        }

        /// <summary>
        /// This string identifies in runtime the application language and is used to locate the language files
        /// </summary>
        public static string CurrentLang
        {
            // Read-only from outside; the only shown way to change the value is SetLang, which
            // always stores a normalized code.
            get { return currentLang; }
        }

        /// <summary>
        /// Stores the normalized code, e.g. "de-AT" becomes "de" and null becomes "en". The texts
        /// table still holds the previous language until LoadText runs again.
        /// </summary>
        public static void SetLang(string langcode)
        {
            currentLang = GetLang(langcode);
        }

        /**
         * Version with fallback value
         * 
         * @param {String}
         *            key - text key
         * @param {String}
         *            fallback - fallback value (if text key is missing)
         */
        internal static string Translate(string key, string fallback)
        {
            // Returns the loaded text when the key exists, otherwise the caller's English default.
            // For example, "Buttons.Ok" gives "OK" before any file is loaded and the file's value
            // afterwards.
            if (!texts.ContainsKey(key))
            {
                return fallback;
            }
            return texts[key];
        }

        /**
         * Version with key as fallback if no text key in file
         * 
         * @param {String}
         *            key - text key
         */
        internal static string Translate(string key)
        {
            // Uses the key itself as the fallback, so a missing entry shows up in the UI as the
            // raw key, e.g. "Editor.Done".
            if (!texts.ContainsKey(key))
            {
                return key;
            }
            return texts[key];
        }

        /// <summary>
        /// Public entry to the two-argument Translate, for callers outside the assembly that supply
        /// their own key and default text.
        /// </summary>
        public static string Get(string key, string text)
        {
            return Translate(key, text);
        }

        /// <summary>
        /// Public entry to the one-argument Translate; an unknown key comes back unchanged.
        /// </summary>
        public static string GetShort(string key)
        {
            return Translate(key);
        }

        /// <summary>
        /// Maps any culture name to a supported code in three steps: an exact case-insensitive
        /// match, then the part before the first '-', then "en". Traces: "PT-br" matches "pt-BR"
        /// exactly; "fr-CA" falls back to "fr"; "xx-YY" ends at "en".
        /// </summary>
        public static string GetLang(string cultureName)
        {
            // Null or empty input, such as an unset culture, means English.
            if (string.IsNullOrEmpty(cultureName)) return "en";
            // The result takes the casing from Languages, so "DE" returns "de".
            var exact = System.Linq.Enumerable.FirstOrDefault(Languages, l => string.Equals(l, cultureName, System.StringComparison.OrdinalIgnoreCase));
            if (exact != null) return exact;
            // For a name without '-', Split yields the whole string, so "sv" is tried again
            // unchanged.
            var baseLang = cultureName.Split('-')[0];
            // Any Chinese culture ("zh", "zh-TW", "zh-CN") maps to "zh-Hans", because "zh" alone
            // is not in Languages and would otherwise drop to English.
            if (string.Equals(baseLang, "zh", System.StringComparison.OrdinalIgnoreCase)) return "zh-Hans";
            // A base code that is still unknown ends at "en", so the result is never null.
            return System.Linq.Enumerable.FirstOrDefault(Languages, l => string.Equals(l, baseLang, System.StringComparison.OrdinalIgnoreCase)) ?? "en";
        }

        /// <summary>
        /// Reads a named resource file from the language folder for the given culture, normalized
        /// the same way as SetLang. It does not depend on CurrentLang.
        /// </summary>
        public static string GetTemplate(string culture, string name)
        {
            string language = GetLang(culture);
            // Example: culture "es-MX" and name "mail.html" read "<startup>/lang/es/mail.html". A
            // missing file throws from File.ReadAllText and is not caught here.
            return System.IO.File.ReadAllText(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "lang", language, name));
        }

        /// <summary>
        /// Replaces the whole table with the current language's file. While a reload is running,
        /// readers may see fewer keys and get fallback texts.
        /// </summary>
        public static void LoadText()
        {
            // Clearing first means ParseText's first-wins TryAdd starts from an empty table, so
            // values from the previous language cannot survive a reload.
            texts.Clear();
            // With CurrentLang "pt-BR" the path is "<startup>/lang/pt-BR/langpt-BR.txt", read as
            // UTF-8. If reading throws, the table stays empty and textsLoaded is not set by this
            // call.
            ParseText(System.IO.File.ReadAllText(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "lang", CurrentLang, "lang" + CurrentLang +".txt"), System.Text.Encoding.UTF8), texts);
      
            // Signalled only after parsing finished, so anyone waiting on textsLoaded sees a
            // filled table.
            TR.textsLoaded.Set();
        }

        /// <summary>
        /// Parses "key = value" lines into target. Text after leading whitespace that starts with
        /// '#' is a comment, lines without '=' are skipped, keys and single-line values are
        /// trimmed, and a value starting with a backtick may span several lines up to the next
        /// single backtick. The first occurrence of a duplicate key wins.
        /// </summary>
        internal static void ParseText(string text, System.Collections.Generic.IDictionary<string, string> target)
        {
            // Turns every line ending into '\n', so the scanning below only has to look for one
            // character. This also means multi-line backtick values come out with '\n' endings
            // only.
            text = text.Replace("\r\n", "\n").Replace('\r', '\n');
            int pos = 0, length = text.Length;
            while (pos < length)
            {
                while (pos < length && char.IsWhiteSpace(text[pos])) pos++;
                // Skipping whitespace above also skips blank lines, so pos now sits on the first
                // visible character of a line, or the loop ends at the end of the text.
                if (pos >= length) break;
                // A '#' is a comment only as the first visible character; a '#' after '=' stays
                // part of the value.
                if (text[pos] == '#')
                {
                    while (pos < length && text[pos] != '\n') pos++;
                    continue;
                }
                // The last line may lack a '\n', so the end of the text stands in as its end.
                int lineEnd = text.IndexOf('\n', pos);
                if (lineEnd < 0) lineEnd = length;
                // The '=' search is limited to the current line, so a line without '=' cannot
                // borrow one from the next line.
                int eq = text.IndexOf('=', pos, lineEnd - pos);
                // Lines without '=' are ignored rather than rejected, and parsing continues at the
                // next line.
                if (eq < 0) { pos = lineEnd; continue; }
                // Only the first '=' splits the line, so "a = b = c" gives key "a" and value "b =
                // c".
                string key = text.Substring(pos, eq - pos).Trim();
                pos = eq + 1;
                while (pos < lineEnd && (text[pos] == ' ' || text[pos] == '\t')) pos++;
                string value;
                // A backtick counts only as the first character after the skipped blanks; "k =
                // x`y" is a plain one-line value.
                if (pos < length && text[pos] == '`')
                {
                    // Multi-line backtick value — read until the closing backtick
                    pos++;
                    var sb = new System.Text.StringBuilder();
                    while (pos < length)
                    {
                        if (text[pos] == '`')
                        {
                            // A doubled backtick stands for a literal one: "k = `a``b`" yields
                            // "a`b". A single backtick closes the value. Without a closing
                            // backtick, everything to the end of the text becomes the value.
                            if (pos + 1 < length && text[pos + 1] == '`') { sb.Append('`'); pos += 2; continue; }
                            pos++;
                            break;
                        }
                        sb.Append(text[pos]);
                        pos++;
                    }
                    // The backtick value is kept exactly as written, without trimming, so leading
                    // spaces and inner line breaks survive.
                    value = sb.ToString();
                    // Skip to end of the key=` line
                    while (pos < length && text[pos] != '\n') pos++;
                }
                else
                {
                    // Plain values are trimmed on both sides: "Buttons.Ok =  OK  " stores "OK". A
                    // bare "k =" stores an empty string, which then hides the property's English
                    // fallback.
                    value = text.Substring(pos, lineEnd - pos).Trim();
                    pos = lineEnd;
                }
                // Lines like "= text" give an empty key and are dropped. TryAdd keeps the first
                // value, so a repeated key later in the file does not overwrite it.
                if (key.Length > 0) target.TryAdd(key, value);
            }
        }
  
        /// <summary>
        /// XmlSerializer names this type "AccountTR" instead of "Account".
        /// </summary>
        [XmlType(TypeName = "AccountTR")]
        public class Account {
            /// <summary>
            /// Public parameterless constructor, as XmlSerializer requires for the types it
            /// handles; the strings themselves are static and need no instance.
            /// </summary>
            public Account() { }

            public static string no_registered_account {
                get {
                    // Keys in this class carry the "Account." prefix, and the English text is the
                    // fallback when the file lacks the key.
                    return TR.Translate("Account.no_registered_account", "Looks like there is no registered accounts on this device.");
                }
            }

            public static string Create_account {
                get {
                    return TR.Translate("Account.Create_account", "Create account");
                }
            }
      }
  
  /// <summary>
  /// Button and tab captions. Every key has the "Buttons." prefix followed by the member name,
  /// except where the name cannot hold the key's characters.
  /// </summary>
  public class Buttons {
    public Buttons() { }

    public static string Ok {
      get {
        return TR.Translate("Buttons.Ok", "OK");
      }
    }

    public static string Cancel {
      get {
        return TR.Translate("Buttons.Cancel", "Cancel");
      }
    }

    public static string Hide {
            get {
                return TR.Translate("Buttons.Hide", "Hide");
            }
        }

    public static string Select {
      get {
        return TR.Translate("Buttons.Select", "Select");
      }
    }

    public static string General {
      get {
        return TR.Translate("Buttons.General", "General");
      }
    }

    public static string Appearance {
      get {
        return TR.Translate("Buttons.Appearance", "Appearance");
      }
    }

    public static string Advanced {
      get {
        return TR.Translate("Buttons.Advanced", "Advanced");
      }
    }

    public static string Import {
      get {
        return TR.Translate("Buttons.Import", "Import");
      }
    }

    public static string Close {
      get {
        return TR.Translate("Buttons.Close", "Close");
      }
    }

    public static string Stop {
      get {
        return TR.Translate("Buttons.Stop", "Stop");
      }
    }

    /// <summary>
    /// Trailing underscores stand for "..." in the key ("Buttons.Add..."), because an identifier
    /// cannot contain dots; Change___ and Folders___ follow the same rule.
    /// </summary>
    public static string Add___ {
      get {
        return TR.Translate("Buttons.Add...", "Add...");
      }
    }

    public static string Browse {
      get {
        // The default has a space before the ellipsis, unlike Add___ and Change___; the
        // translation file sets the final spelling.
        return TR.Translate("Buttons.Browse", "Browse ...");
      }
    }

        public static string Export {
            get {
                return TR.Translate("Buttons.Export", "Export");
            }
        }

        public static string Search {
      get {
        return TR.Translate("Buttons.Search", "Search");
      }
    }

    public static string Edit {
      get {
        return TR.Translate("Buttons.Edit", "Edit");
      }
    }

    public static string Continue {
      get {
        return TR.Translate("Buttons.Continue", "Continue");
      }
    }

    public static string Change___ {
      get {
        return TR.Translate("Buttons.Change...", "Change...");
      }
    }

    public static string RAW {
      get {
        return TR.Translate("Buttons.RAW", "RAW");
      }
    }

    public static string Accounts {
      get {
        return TR.Translate("Buttons.Accounts", "Accounts ...");
      }
    }

    public static string HEIC {
      get {
        return TR.Translate("Buttons.HEIC", "HEIC");
      }
    }

    public static string Authenticate {
      get {
        return TR.Translate("Buttons.Authenticate", "Authenticate");
      }
    }

    public static string Complete {
      get {
        return TR.Translate("Buttons.Complete", "Complete");
      }
    }

    public static string Remove {
      get {
        return TR.Translate("Buttons.Remove", "Remove");
      }
    }

    public static string Change_Accounts {
      get {
        return TR.Translate("Buttons.Change_Accounts", "Change accounts");
      }
    }

    public static string Publish {
      get {
        return TR.Translate("Buttons.Publish", "Publish ...");
      }
    }

    public static string Update {
            get {
                return TR.Translate("Buttons.Update", "Update");
            }
        }

    public static string Language {
      get {
        return TR.Translate("Buttons.Language", "Language");
      }
        }

        public static string Apps {
            get {
                return TR.Translate("Buttons.Apps", "Apps");
            }
        }

        public static string Add {
      get {
        return TR.Translate("Buttons.Add", "Add");
      }
        }

        public static string Info_panel {
      get {
        return TR.Translate("Buttons.Info_panel", "Info panel");
      }
    }

    public static string Thumbnail {
      get {
        return TR.Translate("Buttons.Thumbnail", "Thumbnail");
      }
    }

    public static string Add_to_Library {
      get {
        // Key and member name say "Add_to_Library" while the English fallback is just "Library".
        return TR.Translate("Buttons.Add_to_Library", "Library");
      }
    }

    public static string Save {
      get {
        return TR.Translate("Buttons.Save", "Save");
      }
    }

    public static string Folders___ {
      get {
        // The key says "Folders..." while the English fallback reads "Library ...".
        return TR.Translate("Buttons.Folders...", "Library ...");
      }
    }

    public static string Viewer {
      get {
        return TR.Translate("Buttons.Viewer", "Viewer");
      }
    }

  }

  /// <summary>
  /// Captions for the month and year pickers, keyed "Calendar.&lt;member&gt;".
  /// </summary>
  public class Calendar {
    public Calendar() { }

    public static string All_months {
      get {
        return TR.Translate("Calendar.All_months", "All months");
      }
    }

    public static string All_years {
      get {
        return TR.Translate("Calendar.All_years", "All years");
      }
    }

    public static string Month {
      get {
        return TR.Translate("Calendar.Month", "Month");
      }
    }

    public static string Year {
      get {
        return TR.Translate("Calendar.Year", "Year");
      }
    }

  }

  /// <summary>
  /// Status and error messages for server requests, keyed "Communication.&lt;member&gt;".
  /// </summary>
  public class Communication {
    public Communication() { }

    public static string Error_is_occured_on_server_during_account_request {
      get {
        return TR.Translate("Communication.Error_is_occured_on_server_during_account_request", "Error has occured on our server during a request to our site.");
      }
    }

    public static string Account_with_this_email_is_not_registered {
      get {
        return TR.Translate("Communication.Account_with_this_email_is_not_registered", "Account with this email is not registered.");
      }
    }

    public static string This_account_is_not_active_and_could_not_be_linked {
      get {
        return TR.Translate("Communication.This_account_is_not_active_and_could_not_be_linked", "This account is not active and could not be linked.");
      }
    }

    public static string Thank_you1_Your_report_has_been_sent_with_success {
      get {
        return TR.Translate("Communication.Thank_you1_Your_report_has_been_sent_with_success", "Thank you! Your report has been sent with success.");
      }
    }

    public static string Failed_to_send_your_report_Please_try_to_send_again {
      get {
        return TR.Translate("Communication.Failed_to_send_your_report_Please_try_to_send_again", "Failed to send your report. Please try to send again.");
      }
    }

    public static string Contacting_server {
      get {
        return TR.Translate("Communication.Contacting_server", "Contacting server...");
      }
    }

    public static string Server_is_not_accessible_at_the_moment {
      get {
        return TR.Translate("Communication.Server_is_not_accessible_at_the_moment", "Server is not accessible at the moment.");
      }
    }

  }

  /// <summary>
  /// Words placed next to numbers. Lowercase and capitalized forms (photo/Photo, item/items) have
  /// separate keys because lookups are case-sensitive, so a translation file needs both.
  /// </summary>
  public class Count {
    public Count() { }

    public static string albums {
      get {
        return TR.Translate("Count.albums", "albums");
      }
    }

    public static string photo {
      get {
        return TR.Translate("Count.photo", "photo");
      }
    }

    public static string photos {
      get {
        return TR.Translate("Count.photos", "photos");
      }
    }

    public static string items {
      get {
        return TR.Translate("Count.items", "items");
      }
    }

    public static string item {
      get {
        return TR.Translate("Count.item", "item");
      }
    }

    public static string photoSelected {
      get {
        return TR.Translate("Count.photoSelected", "photo selected");
      }
    }

    public static string photosSelected {
      get {
        return TR.Translate("Count.photosSelected", "photos selected");
      }
    }

    public static string Album {
      get {
        return TR.Translate("Count.Album", "Album");
      }
    }

    public static string Albums {
      get {
        return TR.Translate("Count.Albums", "Albums");
      }
    }

    public static string Folder {
      get {
        return TR.Translate("Count.Folder", "Folder");
      }
    }

    public static string Folders {
      get {
        return TR.Translate("Count.Folders", "Folders");
      }
    }

    public static string Photo {
      get {
        return TR.Translate("Count.Photo", "Photo");
      }
    }

    public static string Photos {
      get {
        return TR.Translate("Count.Photos", "Photos");
      }
    }

    public static string Video {
      get {
        return TR.Translate("Count.Video", "Video");
      }
    }

    public static string Videos {
      get {
        return TR.Translate("Count.Videos", "Videos");
      }
    }

    /// <summary>
    /// The connector in phrases such as "3 of 10"; only the word itself is translated.
    /// </summary>
    public static string one_of_many {
      get {
        return TR.Translate("Count.one_of_many", "of");
      }
    }

  }

  /// <summary>
  /// Texts for the duplicate-finding view, keyed "Duplicates.&lt;member&gt;". Singular and plural,
  /// and one- and many-folder variants, are separate keys.
  /// </summary>
  public class Duplicates {
    public Duplicates() { }

    public static string Delete_duplicates {
      get {
        return TR.Translate("Duplicates.Delete_duplicates", "Delete duplicates");
      }
    }

    public static string Delete_all {
      get {
        return TR.Translate("Duplicates.Delete_all", "Delete all");
      }
    }

    public static string identical_photos_in_folders {
      get {
        return TR.Translate("Duplicates.identical_photos_in_folders", "identical photos in folders.");
      }
    }

    public static string identical_photos_in_folder {
      get {
        return TR.Translate("Duplicates.identical_photos_in_folder", "identical photos in folder.");
      }
    }

    public static string identical_photo_in_folders {
      get {
        return TR.Translate("Duplicates.identical_photo_in_folders", "identical photo in folders.");
      }
    }

    public static string identical_photo_in_folder {
      get {
        return TR.Translate("Duplicates.identical_photo_in_folder", "identical photo in folder.");
      }
    }

    public static string Move_photos_into_Trash {
      get {
        return TR.Translate("Duplicates.Move_photos_into_Trash", "To delete all duplicates move them into the Trash and empty the Trash.");
      }
    }

    public static string There_are_0_duplicates_are_present_in_library_but_are_not_found_on_disk {
      get {
        // The text holds a "{0}" placeholder; a translated value must keep "{0}" for a
        // String.Format-style call to put the count in.
        return TR.Translate("Duplicates.There_are_0_duplicates_are_present_in_library_but_are_not_found_on_disk", "There are {0} duplicates are present in library but are not found on disk.");
      }
    }

    public static string There_is_one_duplicate_is_present_in_library_but_is_not_found_on_disk {
      get {
        return TR.Translate("Duplicates.There_is_one_duplicate_is_present_in_library_but_is_not_found_on_disk", "There is one duplicate that is present in the library but is not found on disk.");
      }
    }

    public static string Forget_them {
      get {
        return TR.Translate("Duplicates.Forget_them", "Remove them from and forget them");
      }
    }

    public static string Forget_it {
      get {
        return TR.Translate("Duplicates.Forget_it", "Remove it from library and forget it");
      }
    }

    public static string wasted_space {
      get {
        return TR.Translate("Duplicates.wasted_space", "wasted storage space.");
      }
    }

    public static string View_photos {
      get {
        return TR.Translate("Duplicates.View_photos", "View photos");
      }
    }

    public static string This_folder_does_not_exist_no_more {
      get {
        return TR.Translate("Duplicates.This_folder_does_not_exist_no_more", "This folder does not exist no more.");
      }
    }

    public static string Banner {
      get {
        return TR.Translate("Duplicates.Banner", "Duplicates");
      }
    }

    public static string You_are_about_to_delete {
            get {
                return TR.Translate("Duplicates.You_are_about_to_delete", "You are about to remove this folder from the library. This action is irreversible, covering the folder duplicates and operation details.");
            }
        }

    public static string This_folder_is_considered_as_originals {
      get {
        return TR.Translate("Duplicates.This_folder_is_considered_as_originals", "Folder 1 is considered as originals folder.");
      }
    }

    public static string This_folder_is_considered_as_duplicates {
      get {
        return TR.Translate("Duplicates.This_folder_is_considered_as_duplicates", "Folder 2 is considered as duplicates folder.");
      }
    }

    public static string Swap_folders {
      get {
        return TR.Translate("Duplicates.Swap_folders", "Swap folders");
      }
    }

    public static string Duplicates_and_originals {
      get {
        return TR.Translate("Duplicates.Duplicates_and_originals", "Duplicates and originals");
      }
    }

    public static string Older_files_will_be {
      get {
        return TR.Translate("Duplicates.Older_files_will_be", "Older files will be considered as originals.");
      }
    }

    public static string The_duplicates_within {
      get {
        return TR.Translate("Duplicates.The_duplicates_within", "In case of same photo the previous location will be prefered as originals, but photo will be removed from the library as the duplicate.");
      }
    }

    public static string Folders_are_swapped {
      get {
        return TR.Translate("Duplicates.Folders_are_swapped", "Folders are swapped ");
      }
    }

  }

  /// <summary>
  /// Photo-editor labels. Keys use three prefixes: adjustment tools read "Adjust.", Reset and Apply
  /// read "Buttons.", the rest "Editor.", so the translation file must supply each under the prefix
  /// used here.
  /// </summary>
  public class Editor
    {
        public Editor() { }

        public static string File_format_is_not_supported
        {
            get
            {
                return TR.Translate("Editor.File_format_is_not_supported", "File format is not supported.");
            }
        }

        public static string Can_not_open_this_file
        {
            get
            {
                return TR.Translate("Editor.Can_not_open_this_file", "It can not open this file.");
            }
        }

        // Tools labels
        public static string Amount
        {
            // One "Adjust.Amount" entry in the language file covers this property and any other
            // reader of that key.
            get { return TR.Translate("Adjust.Amount", "Amount"); }
        }

        public static string Strength
        {
            get { return TR.Translate("Editor.Strength", "Strength"); }
        }

        public static string Exposure
        {
            get { return TR.Translate("Adjust.Exposure", "Exposure"); }
        }

        public static string Highlights
        {
            get { return TR.Translate("Adjust.Highlights", "Highlights"); }
        }

        public static string Brightness
        {
            get { return TR.Translate("Adjust.Brightness", "Brightness"); }
        }

        public static string Contrast
        {
            get { return TR.Translate("Adjust.Contrast", "Contrast"); }
        }

        public static string Shadows
        {
            get { return TR.Translate("Adjust.Shadows", "Shadows"); }
        }

        public static string Radius
        {
            get { return TR.Translate("Adjust.Radius", "Radius"); }
        }

        public static string Intensity
        {
            get { return TR.Translate("Adjust.Intensity", "Intensity"); }
        }

        public static string Edges
        {
            get { return TR.Translate("Adjust.Edges", "Edges"); }
        }

        public static string Falloff
        {
            get { return TR.Translate("Adjust.Falloff", "Falloff"); }
        }

        public static string Softness
        {
            get { return TR.Translate("Adjust.Softness", "Softness"); }
        }

        public static string Temperature
        {
            get { return TR.Translate("Adjust.Temperature", "Temperature"); }
        }

        public static string Tint
        {
            get { return TR.Translate("Adjust.Tint", "Tint"); }
        }

        public static string Clarity
        {
            get { return TR.Translate("Adjust.Clarity", "Clarity"); }
        }

        public static string Dehaze
        {
            get { return TR.Translate("Adjust.Dehaze", "Dehaze"); }
        }

        public static string Film_grain
        {
            get { return TR.Translate("Adjust.Film_grain", "Film grain"); }
        }

        public static string Light
        {
            get { return TR.Translate("Adjust.Light", "Light"); }
        }

        public static string Noise_Reduction
        {
            get { return TR.Translate("Adjust.Noise_Reduction", "Noise Reduction"); }
        }

        public static string Sharpen
        {
            get { return TR.Translate("Adjust.Sharpen", "Sharpen"); }
        }

        public static string Vignette
        {
            get { return TR.Translate("Adjust.Vignette", "Vignette"); }
        }

        public static string White_Balance
        {
            get { return TR.Translate("Adjust.White_Balance", "White Balance"); }
        }

        // Crop aspects
        public static string Aspect
        {
            get { return TR.Translate("Editor.Aspect", "Aspect"); }
        }

        public static string Original
        {
            get { return TR.Translate("Editor.Original", "Original"); }
        }

        public static string Freeform
        {
            get { return TR.Translate("Editor.Freeform", "Freeform"); }
        }

        public static string Square
        {
            get { return TR.Translate("Editor.Square", "Square"); }
        }

        public static string Angle
        {
            get { return TR.Translate("Editor.Angle", "Angle"); }
        }

        public static string Click_to_select
        {
            get { return TR.Translate("Editor.Click_to_select", "Click to select"); }
        }

        /// <summary>
        /// All-caps and title-case forms (ADJUST/Adjust, CROP/Crop, FILTERS/Filters, TEXT/Text) are
        /// separate keys.
        /// </summary>
        public static string ADJUST
        {
            get { return TR.Translate("Editor.ADJUST", "ADJUST"); }
        }

        public static string Adjust
        {
            get { return TR.Translate("Editor.Adjust", "Adjust"); }
        }

        public static string CROP
        {
            get { return TR.Translate("Editor.CROP", "CROP"); }
        }

        public static string Crop
        {
            get { return TR.Translate("Editor.Crop", "Crop"); }
        }

        public static string FILTERS
        {
            get { return TR.Translate("Editor.FILTERS", "FILTERS"); }
        }

        public static string Filters
        {
            get { return TR.Translate("Editor.Filters", "Filters"); }
        }

        public static string TEXT
        {
            get { return TR.Translate("Editor.TEXT", "TEXT"); }
        }

        public static string Text
        {
            get { return TR.Translate("Editor.Text", "Text"); }
        }

        /// <summary>
        /// Shares the "Buttons.Reset" key, so it always shows the same text as other Reset
        /// captions.
        /// </summary>
        public static string Reset
        {
            get { return TR.Translate("Buttons.Reset", "Reset"); }
        }

        public static string Apply
        {
            get { return TR.Translate("Buttons.Apply", "Apply"); }
        }

        public static string Reset_changes
        {
            get { return TR.Translate("Editor.Reset_changes", "Reset changes"); }
        }
        
        public static string Done
        {
            get { return TR.Translate("Editor.Done", "Done"); }
        }

        public static string Straighten_photo
        {
            get { return TR.Translate("Editor.Straighten_photo", "Straighten photo"); }
        }

        public static string This_action_drops_all_changes
        {
            get { return TR.Translate("Editor.This_action_drops_all_changes", "This action drops all changes you make on this photo."); }
        }

        public static string Revert_to_Original
        {
            get { return TR.Translate("Editor.Revert_to_Original", "Revert to Original?"); }
        }

        public static string Font
        {
            get { return TR.Translate("Editor.Font", "Font"); }
        }

        public static string Size
        {
            get { return TR.Translate("Editor.Size", "Size"); }
        }

        public static string Style
        {
            get { return TR.Translate("Editor.Style", "Style"); }
        }

        public static string Background
        {
            get { return TR.Translate("Editor.Background", "Background"); }
        }

        public static string Text_Style
        {
            get { return TR.Translate("Editor.Text_Style", "Text Style"); }
        }

        public static string Color
        {
            get { return TR.Translate("Adjust.Color", "Color"); }
        }

        public static string Paragraph_Style
        {
            get { return TR.Translate("Editor.Paragraph_Style", "Paragraph Style"); }
        }

        public static string Opacity
        {
            get { return TR.Translate("Editor.Opacity", "Opacity"); }
        }

        public static string Border_Style
        {
            get { return TR.Translate("Editor.Border_Style", "Border Style"); }
        }

        public static string Bold
        {
            get { return TR.Translate("Editor.Bold", "Bold"); }
        }

        public static string Underline
        {
            get { return TR.Translate("Editor.Underline", "Underline"); }
        }

        public static string Italic
        {
            get { return TR.Translate("Editor.Italic", "Italic"); }
        }

        public static string SaveAs
        {
            get { return TR.Translate("Editor.SaveAs", "Save As"); }
        }

        public static string Format
        {
            get { return TR.Translate("Editor.Format", "Format"); }
        }

        public static string Options
        {
            get { return TR.Translate("Editor.Options", "Options"); }
        }

        public static string Quality
        {
            get { return TR.Translate("Editor.Quality", "Quality"); }
        }

        public static string Compression
        {
            get { return TR.Translate("Editor.Compression", "Compression"); }
        }

        public static string Flip_Image
        {
            get { return TR.Translate("Editor.Flip_Image", "Flip Image"); }
        }
        /// <summary>
        /// Flip_Image looks like the group caption, with Flip_Vertical and Flip_Horizontal as its
        /// choices.
        /// </summary>
        public static string Flip_Vertical
        {
            get { return TR.Translate("Editor.Flip_Vertical", "Flip Vertical"); }
        }

        public static string Flip_Horizontal
        {
            get { return TR.Translate("Editor.Flip_Horizontal", "Flip Horizontal"); }
        }
        
    }

    public partial class Exif {
    /// <summary>
    /// Part of a partial class; these members translate labels shown for photo metadata values and
    /// are keyed "Exif.&lt;name&gt;".
    /// </summary>
    public Exif() { }

    public static string reserved {
      get {
        // The angle brackets are part of the English fallback text.
        return TR.Translate("Exif.reserved", "<reserved>");
      }
    }

    public static string Version {
            get {
                return TR.Translate("Exif.Version", "Version");
            }
        }

        public static string North_latitude {
      get {
        return TR.Translate("Exif.North_latitude", "North latitude");
      }
    }

    public static string South_latitude {
      get {
        return TR.Translate("Exif.South_latitude", "South latitude");
      }
    }

    public static string East_longitude {
      get {
        return TR.Translate("Exif.East_longitude", "East longitude");
      }
    }

    public static string West_longitude {
      get {
        return TR.Translate("Exif.West_longitude", "West longitude");
      }
    }

    public static string Measurement_in_progress {
      get {
        return TR.Translate("Exif.Measurement_in_progress", "Measurement in progress");
      }
    }

    public static string Measurement_Interoperability {
      get {
        return TR.Translate("Exif.Measurement_Interoperability", "Measurement/Interoperability");
      }
    }

    public static string a2_dimensional_measurement {
      get {
        // The key starts with a digit, which an identifier cannot, so the member name adds "a" in
        // front; the key itself has no "a".
        return TR.Translate("Exif.2-dimensional_measurement", "2-dimensional measurement");
      }
    }

    public static string a3_dimensional_measurement {
      get {
        return TR.Translate("Exif.3-dimensional_measurement", "3-dimensional measurement");
      }
    }

    public static string Kilometers_per_hour {
      get {
        return TR.Translate("Exif.Kilometers_per_hour", "Kilometers per hour");
      }
    }

    public static string Miles_per_hour {
      get {
        return TR.Translate("Exif.Miles_per_hour", "Miles per hour");
      }
    }

    public static string Knots {
      get {
        return TR.Translate("Exif.Knots", "Knots");
      }
    }

    public static string True_direction {
      get {
        return TR.Translate("Exif.True_direction", "True direction");
      }
    }

    public static string Magnetic_direction {
      get {
        return TR.Translate("Exif.Magnetic_direction", "Magnetic direction");
      }
    }

    public static string mm {
      get {
        return TR.Translate("Exif.mm", "mm");
      }
    }

    public static string sec {
      get {
        return TR.Translate("Exif.sec", "sec");
      }
    }

    public static string meters {
      get {
        return TR.Translate("Exif.meters", "meters");
      }
    }

    public static string none {
      get {
        return TR.Translate("Exif.none", "none");
      }
    }

    public static string fps {
      get {
        // The C# escape gives a single backslash, so the English text is "frames\second".
        return TR.Translate("Exif.fps", "frames\\second");
      }
    }

    public static string A_directly_photographed_image {
      get {
        return TR.Translate("Exif.A_directly_photographed_image", "A directly photographed image");
      }
    }

    public static string Not_defined {
      get {
        return TR.Translate("Exif.Not_defined", "Not defined");
      }
    }

    public static string One_chip_color_area_sensor {
      get {
        // The key keeps the hyphen ("One-chip") that the member name turns into an underscore;
        // Two- and Three-chip follow the same rule.
        return TR.Translate("Exif.One-chip_color_area_sensor", "One-chip color area sensor");
      }
    }

    public static string Two_chip_color_area_sensor {
      get {
        return TR.Translate("Exif.Two-chip_color_area_sensor", "Two-chip color area sensor");
      }
    }

    public static string Three_chip_color_area_sensor {
      get {
        return TR.Translate("Exif.Three-chip_color_area_sensor", "Three-chip color area sensor");
      }
    }

    public static string Color_sequential_area_sensor {
      get {
        return TR.Translate("Exif.Color_sequential_area_sensor", "Color sequential area sensor");
      }
    }

    public static string Trilinear_sensor {
      get {
        return TR.Translate("Exif.Trilinear_sensor", "Trilinear sensor");
      }
    }

    public static string Color_sequential_linear_sensor {
      get {
        return TR.Translate("Exif.Color_sequential_linear_sensor", "Color sequential linear sensor");
      }
    }

    public static string Manual {
      get {
        return TR.Translate("Exif.Manual", "Manual");
      }
    }

    public static string Normal_program {
      get {
        return TR.Translate("Exif.Normal_program", "Normal program");
      }
    }

    public static string Aperture_priority {
      get {
        return TR.Translate("Exif.Aperture_priority", "Aperture priority");
      }
    }

    public static string Shutter_priority {
      get {
        return TR.Translate("Exif.Shutter_priority", "Shutter priority");
      }
    }

    public static string Creative_program {
      get {
        return TR.Translate("Exif.Creative_program", "Creative program (biased toward depth of field)");
      }
    }

    public static string Action_program {
      get {
        return TR.Translate("Exif.Action_program", "Action program (biased toward fast shutter speed)");
      }
    }

    public static string Portrait_mode {
      get {
        return TR.Translate("Exif.Portrait_mode", "Portrait mode");
      }
    }

    public static string Landscape_mode {
      get {
        return TR.Translate("Exif.Landscape_mode", "Landscape mode");
      }
    }

    public static string unknow {
      get {
        return TR.Translate("Exif.unknow", "unknow");
      }
    }

    public static string Average {
      get {
        return TR.Translate("Exif.Average", "Average");
      }
    }

    public static string Center_Weighted_Average {
      get {
        return TR.Translate("Exif.Center_Weighted_Average", "Center Weighted Average");
      }
    }

    public static string Spot {
      get {
        return TR.Translate("Exif.Spot", "Spot");
      }
    }

    public static string MultiSpot {
      get {
        return TR.Translate("Exif.MultiSpot", "MultiSpot");
      }
    }

    public static string Pattern {
      get {
        return TR.Translate("Exif.Pattern", "Pattern");
      }
    }

    public static string Partial {
      get {
        return TR.Translate("Exif.Partial", "Partial");
      }
    }

    public static string Other {
      get {
        return TR.Translate("Exif.Other", "Other");
      }
    }

    /// <summary>
    /// Like every member here, it returns "Daylight" until a loaded file supplies "Exif.Daylight".
    /// </summary>
    public static string Daylight {
      get {
        return TR.Translate("Exif.Daylight", "Daylight");
      }
    }

  }

}
}
