/*
 * Groups a second set of legacy settings: tracked folders, library backup history, shared events
 * and GPX tracks. Each section keeps its entries in a list that starts empty, so a new section can
 * be appended to at once. GpxTrackItem mixes public fields with auto-properties, and FileName and
 * ShowOnMap are set explicitly to their defaults, null and false.
 */
using uCoreServices;
using Cloud.Unum.USearch;
using System;
using System.Collections.Generic;

namespace uStorage.Legacy.uStorage1
{
    public class ProjectSettings2
    {
        public Settings_Tracking TrackingFolders;

        public Settings_LibraryBackup LibraryBackup;

        public Settings_ShareEvents ShareEvents;

        public Settings_GpxTracks GpxTracks;
    }

    public class Settings_Tracking_Folder
    {
        public string Path;
        public TrackingFolder_Option TrackOption;
        public DateTime DateAdded;
    }

    public class Settings_Tracking
    {
        public bool UserConfirmed;

        public bool DoTracking;

        public List<Settings_Tracking_Folder> TrackedFolders = [];
    }
    public class Settings_LibraryBackup_Event
    {
        public string Path;
        public DateTime Time;
    }

    public class Settings_LibraryBackup
    {
        public List<Settings_LibraryBackup_Event> BackupEvents = [];
    }

    public class Settings_ShareEvents
    {
        public List<Settings_ShareEvents_Event> Events = [];
    }

    public class Settings_ShareEvents_Event
    {
        public SharedEvent_Type Type;
        public DateTime Time;
        public string Data;
        public string Tag;
        /// <summary>
        /// A List of int ids, which keeps insertion order and allows duplicates.
        /// </summary>
        public List<int> Objects = [];
    }

    public class Settings_GpxTracks
    {
        public List<GpxTrackItem> Tracks = new();
    }

    public class GpxTrackItem
    {
        public string FilePath;
        public DateTime DateAdded;

        public string Type { get; set; }
        public string Creator { get; set; }
        public DateTime Date { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Distance and Elevation are decimal, so they hold base-10 values exactly.
        /// </summary>
        public decimal Distance { get; set; }
        public decimal Elevation { get; set; }
        public string FileName { get; set; } = null;

        public bool ShowOnMap { get; set; } = false;
    }
}
