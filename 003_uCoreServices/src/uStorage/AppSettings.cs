/*
 * Loads, holds and saves application settings. These consist of an XML file of public fields next
 * to the executable and a JSON project-settings file beside it, which is read into the static
 * Settings.ProjectSettings. The single instance is built once by LoadSettings during type
 * initialization and exposed through AppSetting. Loading falls back to a default root under
 * LocalApplicationData when the XML is missing or unreadable, and it applies a pending
 * RootPathToSwitch before returning. The database, thumbnail and geocache paths are all derived
 * from RootPath on every read.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using uCoreServices;
using uCoreServices.Logger;

namespace uStorage;

public class AppSettings
{
    /// <summary>
    /// LoadSettings runs once, before the type's statics are first used. An exception escaping it,
    /// such as SetRootPath failing on the default path, becomes a TypeInitializationException on
    /// every later access.
    /// </summary>
    private static readonly AppSettings Instance = LoadSettings();
    public const string FileName_DbPath = "db.db";
    public const string FileName_DbPathBackUp = "db.dbBackUp";
    public const string FileName_DbLogPath = "db.log";
    public const string FileName_DbPath_Temp = "db.temp";
    public const string FileName_USearchIndex = "faces.index";

    public static string Filenames_Prefix = string.Empty;

    public const string FOLDER_DB = "UserData3";
    public const string FOLDER_LOGS = "Logs";
    public const string FOLDER_GEOCACHE = "Geocache";
    public const string FOLDER_THUMBS = "Thumbs";

    /// <summary>
    /// Returns a new two-element array on each call; the backup, log and temp file names are not in
    /// it.
    /// </summary>
    public string[] FilesOfDB()
    {
        return [FileName_DbPath, FileName_USearchIndex];
    }

    public AppSettings()
    {
    }
    /// <summary>
    /// These public fields are what XmlSerializer writes to and reads from settings.xml. When
    /// RootPathToSwitch is set, the next LoadSettings applies it and clears it.
    /// </summary>
    public string FirstVolumeSerial;
    public string MachineId;
    public string RootPath;
    public string RootPathToSwitch;
    /// <summary>
    /// Path of the coordinates look-up on the geo service (GeoApiClient.QueryCoordinates, read as
    /// BasicConstant.BingTranslateEndPoint). Empty unless settings.xml gives one.
    /// </summary>
    public string BingTranslateEndPoint = string.Empty;
    /// <summary>
    /// XmlSerializer skips read-only properties, so these paths are recomputed on each read and
    /// never stored. Example: a RootPath of C:\Lib gives C:\Lib\UserData3\db.db. A null RootPath
    /// makes Path.Combine throw.
    /// </summary>
    public string DbFile => Path.Combine(Folder_Db, FileName_DbPath);
    public string DbFileBackUp => Path.Combine(Folder_Db, FileName_DbPathBackUp);
    public string DbFileLog => Path.Combine(Folder_Db, FileName_DbLogPath);
    public string DbFileTemp => Path.Combine(Folder_Db, FileName_DbPath_Temp);
    public string DbUsearchIndexFile => Path.Combine(Folder_Db, FileName_USearchIndex);


    public string Folder_Thumbs => Path.Combine(RootPath, FOLDER_THUMBS);
    public string Folder_Db => Path.Combine(RootPath, FOLDER_DB);
    public string Folder_Geocache => Path.Combine(RootPath, FOLDER_GEOCACHE);



    private static string GetSettingsFileName()
    {
        return Path.GetDirectoryName(Environment.ProcessPath) + "\\settings.xml";
    }

    private static string GetProjectFileName()
    {
        return Path.GetDirectoryName(Environment.ProcessPath) + "\\project.settings";
    }

    /// <summary>
    /// Overwrites settings.xml, then writes the project JSON while that writer is still open; if
    /// XML serialization throws, the project file is not written.
    /// </summary>
    public void Save()
    {
        using (TextWriter writer = new StreamWriter(GetSettingsFileName()))
        {
            XmlSerializer serializer = new(typeof(AppSettings));
            serializer.Serialize(writer, this);

            WriteProjectSettings(Settings.ProjectSettings, GetProjectFileName());
        }
    }

    public static string GetDefaultPath()
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "uPhoto.Settings");
    }

    public void SetRootPath(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentNullException("value");
        }

        if (!Directory.Exists(value))
        {
            try
            {
                // A creation failure surfaces as an ArgumentException carrying the path, and
                // RootPath keeps its old value.
                Directory.CreateDirectory(value);
            }
            catch
            {
                throw new ArgumentException("Failed to create a directory " + value);
            }
        }

        RootPath = value;

    }

    public static AppSettings AppSetting
    {
        get { return Instance; }
    }

    /// <summary>
    /// Order matters here. The root is settled first, then project settings are loaded into
    /// Settings.ProjectSettings, and only then is a pending switch applied and saved, so Save
    /// writes both files with current data.
    /// </summary>
    private static AppSettings LoadSettings()
    {
        AppSettings settings = null;

        Logger.Append("Reading settings file " + GetSettingsFileName());
        try
        {            
            if (File.Exists(GetSettingsFileName()))
            {
                using (TextReader reader = new StreamReader(GetSettingsFileName()))
                {
                    XmlSerializer deserializer = new(typeof(AppSettings));
                    settings = (AppSettings)deserializer.Deserialize(reader);
                    Logger.Append("RootPath: " + settings.RootPath);
                };
            }
            else
            {
                Logger.Append("File is not found: " + GetSettingsFileName());
            }
        }
        catch(Exception ex)
        {
            // Any read or deserialization error is only logged; settings stays null and the
            // defaults below take over.
            Logger.Append("Failed. " + ex.ToString());
        }

        if (settings == null)
        {
            // The default root is created if absent. This happens on every start without
            // settings.xml, and the result is not saved here.
            settings = new();
            settings.SetRootPath(AppSettings.GetDefaultPath());
            Logger.Append("RootPath: " + settings.RootPath);
        }

        // A missing or unreadable project file yields fresh default project settings.
        try
        {
            Settings.ProjectSettings = File.Exists(GetProjectFileName()) ? ReadProjectSettings(GetProjectFileName()) : new ProjectSettings();
        }
        catch (Exception ex)
        {
            Logger.Append("Failed. " + ex.ToString());
            Settings.ProjectSettings = new ProjectSettings();
        }

        // A non-empty RootPathToSwitch replaces RootPath once; it is cleared and saved immediately
        // so the switch does not repeat on the next start.
        if (!string.IsNullOrEmpty(settings.RootPathToSwitch))
        {
            settings.SetRootPath(settings.RootPathToSwitch);
            settings.RootPathToSwitch = null;
            // Saving here also writes the project settings loaded above.
            settings.Save();
        }

        return settings;
    }
    
    /// <summary>
    /// Built fresh on each call. IncludeFields lets public fields serialize, enums are read and
    /// written as names, and property matching ignores case.
    /// </summary>
    private static JsonSerializerOptions GetJsonSerializerOptions() => new()
    {
        WriteIndented = true,
        IncludeFields = true,
        Converters = { new JsonStringEnumConverter(), new uCoreService.PointJsonConverter(), new uCoreService.SizeJsonConverter() },
        PropertyNameCaseInsensitive = true
    };

    /// <summary>
    /// Writes project settings into a file by JSON format
    /// </summary>
    private static void WriteProjectSettings(ProjectSettings settings, string fileName)
    {
        var str = JsonSerializer.Serialize(settings, GetJsonSerializerOptions());
        File.WriteAllText(fileName, str);

    }

    /// <summary>
    /// Analyzes a JSON file, fix broken values, and returns ProjectSettings
    /// </summary>
    private static ProjectSettings ReadProjectSettings(string fileName)
    {
        // Read the entire file
        var str = File.ReadAllText(fileName);

        // Parse to object
        var cfg = JsonSerializer.Deserialize<ProjectSettings>(str, GetJsonSerializerOptions());
        // Deserialize yields null for a JSON literal null, so a default object stands in.
        cfg ??= new ProjectSettings();

        // Analyze file structure
        using var json = JsonDocument.Parse(str);

        // fix ThumbViewer
        if (cfg.ThumbViewer == null)
        {
            // A missing or null ThumbViewer gets defaults, so the checks below can dereference it.
            cfg.ThumbViewer = new Settings_ThumbViewer();
        }

        // The text is parsed a second time because the deserialized object cannot tell a missing
        // LayoutMode from one left at its default; only an object root is inspected.
        if (json.RootElement.ValueKind == JsonValueKind.Object)
        {
            foreach (var element in json.RootElement.EnumerateObject())
            {
                if (element.Name.Equals(nameof(ProjectSettings.ThumbViewer), StringComparison.OrdinalIgnoreCase))
                {
                    if (element.Value.ValueKind == JsonValueKind.Object)
                    {                        
                        var found = false;

                        // The name match ignores case, consistent with
                        // PropertyNameCaseInsensitive, and once found is true it stays true.
                        foreach (var child in element.Value.EnumerateObject())
                        {
                            found |= child.Name.Equals(nameof(Settings_ThumbViewer.LayoutMode), StringComparison.OrdinalIgnoreCase);
                        }

                        // Example: an older file with "ThumbViewer": {"SquareGrid": true} and no
                        // LayoutMode loads as Squared, while SquareGrid false gives Default.
                        if(!found)
                        {
                            // LayoutMode is not found, take the value from SquareGrid
                            cfg.ThumbViewer.LayoutMode = cfg.ThumbViewer.SquareGrid ? ThumbnailLayoutMode.Squared : ThumbnailLayoutMode.Default;

                        }
                    }
                }
            }
        }

        // Fix thumbnail layout mode
        if (!Enum.IsDefined(typeof(ThumbnailLayoutMode), cfg.ThumbViewer.LayoutMode))
        {
            // Reached for numeric values outside the enum, which JsonStringEnumConverter still
            // accepts; for example, "LayoutMode": 99 becomes Default.
            cfg.ThumbViewer.LayoutMode = ThumbnailLayoutMode.Default;
        }
        // SquareGrid is always re-derived from LayoutMode, so the two agree in the returned object
        // and in the next saved file.
        cfg.ThumbViewer.SquareGrid = cfg.ThumbViewer.LayoutMode == ThumbnailLayoutMode.Squared;

        return cfg;
    }
}
