/*
 * Looks up place names for stored photo locations through a shared GeoApiClient and keeps the raw
 * responses as JSON files in the geocache folder. The constructor sets the static client and
 * folder and builds a FluentScheduler schedule once. Start requests a token and starts that
 * schedule; Stop and Pause make its runs exit early, and Resume clears the pause and calls Start
 * again. Each run walks locations grouped by day, newest day first, and passes each location still
 * awaiting a reverse lookup to GetLocationFromApi, which fills its IPTC country, city, province
 * and locality fields. ReadCachedPlace and WriteCachedPlace keep a separate per-id cache of place
 * lookups.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using GraphicProcessor;
using uStorage;
using uStorage.Data;
using uCoreServices.Logger;
using Newtonsoft.Json;
using FluentScheduler;
using uCommunication.Models;
using System.Globalization;
using System.Net.Http;
using System.IO.Compression;
using Microsoft.Win32;
using static uStorage.AppSettings;
using uCoreServices.FAL;
using Sentry;

namespace Calretec.BusinessLogic.GeoApi
{
    public class GeoEngine
    {
        /// <summary>
        /// Serializes file reads and writes in the place cache used by ReadCachedPlace and
        /// WriteCachedPlace.
        /// </summary>
        static object lockObj = new object();
        /// <summary>
        /// Shared by every instance: each new GeoEngine replaces it, and the scheduled job and
        /// Start use whichever client was set last, so an instance must be constructed before
        /// Start.
        /// </summary>
        static GeoApiClient geoApiClient;
        /// <summary>
        /// Volatile because these flags are written by Start, Stop, Pause and Resume and read from
        /// the scheduler's thread inside the job.
        /// </summary>
        static volatile bool disabled = false;
        static volatile bool paused = false;
        static FluentScheduler.Schedule scheduler;
        /// <summary>
        /// 0 when idle and 1 while a scheduled run is in progress; it is swapped with Interlocked
        /// so an overlapping run skips instead of working in parallel.
        /// </summary>
        static int _isBusy = 0;
        static string cacheFolder;

        public GeoEngine(string machine, string serial)
        {
            geoApiClient = new GeoApiClient(machine, serial);
            cacheFolder = AppSetting.Folder_Geocache;
            // The schedule is built only once across all instances and is not started until Start
            // is called.
            if (scheduler is null)
                scheduler = SetupTimer();
        }
        /// <summary>
        /// Returns the cached JSON for a place id, or null when no file exists or any error occurs;
        /// the error is logged.
        /// </summary>
        internal static string ReadCachedPlace(string path)
        {
            string folder;
            string filename;
            try
            {
                EnsureCacheFolder();
                folder = cacheFolder;
                if (true)
                {
                    // Colons are not allowed in Windows file names, so an id "a:b:c" is stored as
                    // "a-b-c.json".
                    filename = path.Replace(':', '-') + ".json";
                    filename = System.IO.Path.Combine(folder, filename);
                    lock (lockObj)
                    {
                        if (System.IO.File.Exists(filename))
                        {
                            return System.IO.File.ReadAllText(filename);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Logger.Append("Error: ReadFromCache " + Ex.ToString());
            }
            return null;
        }
        /// <summary>
        /// Stores json under the name built from item.id the same way ReadCachedPlace builds it
        /// from its argument, so a read with the same id finds it; an existing file is overwritten
        /// and failures are only logged.
        /// </summary>
        internal static void WriteCachedPlace(GeoHerePlaceDto item, string json)
        {
            string folder;
            string filename;
            try
            {
                EnsureCacheFolder();
                folder = cacheFolder;
                if (true)
                {
                    filename = item.id.Replace(':', '-') + ".json";
                    filename = System.IO.Path.Combine(folder, filename);
                    lock (lockObj)
                    {
                        System.IO.File.WriteAllText(filename, json);
                    }
                }
            }
            catch (Exception Ex)
            {
                Logger.Append("Error: WriteToCache " + Ex.ToString());
            }
        }

        public static bool Paused { get { return paused; } }
        /// <summary>
        /// Only sets the flag; a run already in progress finishes, because its loops check only
        /// disabled.
        /// </summary>
        public static void Pause()
        {
            paused = true;
        }
        public static void Resume()
        {
            // Goes through Start, so it also clears disabled, restarts a stopped engine and
            // requests a new token.
            paused = false;
            Start();
        }

        private static readonly object lockStartStop = new object();
        /// <summary>
        /// A run in progress notices disabled before its next day or photo and returns; the lock
        /// keeps this from interleaving with Start creating or starting the schedule.
        /// </summary>
        public static void Stop()
        {
            lock (lockStartStop)
            {
                disabled = true;
                scheduler?.Stop();
            }
            Logger.Append("GeoEngine.StopService");
        }
        /// <summary>
        /// Called before every cache access, so the folder is recreated if it is removed while the
        /// program runs.
        /// </summary>
        private static void EnsureCacheFolder()
        {
            var dir = new DirectoryInfo(cacheFolder);
            if (!dir.Exists)
            {
                dir.Create();
            }
        }
        public static void Start()
        {
            EnsureCacheFolder();
            // The token request happens outside lockStartStop; scheduled runs also return early
            // while geoApiClient.Ready is false.
            geoApiClient.HereToken();
            lock (lockStartStop)
            {
                disabled = false;
                if (scheduler is null)
                {
                    scheduler = SetupTimer();
                }
                scheduler.Start();
            }
            Logger.Append("GeoEngine.StartService");
        }

        /// <summary>
        /// Настраивает задачи
        /// </summary>
        private static Schedule SetupTimer()
        {
            // The job runs only when neither flag is set and no other run holds _isBusy; it then
            // loads locations grouped by day, newest day first, and each day's files across all
            // its locations in order of last write time.
            return new Schedule(
                () =>
                {
                    if (disabled || paused) return;
                    // Exchange stores 1 and returns the old value: 0 means this run took the flag,
                    // 1 means another run holds it. The return above happens before the flag is
                    // taken, so it needs no reset, while every return inside try passes through
                    // the finally that resets it.
                    if (Interlocked.Exchange(ref _isBusy, 1) != 0) return;
                    try
                    {
                        if (geoApiClient is null) return;
                        if (!geoApiClient.Ready) return;

                        Dictionary<DateTime, List<uStorage.Data.Location>> days;
                        using (var session = new DBSessionRead(DB.DBInstance))
                        {
                            days = DB.DBInstance.Executor.Geo_GetLocationsByDays();
                        }
                        foreach (DateTime day in days.Keys.OrderByDescending(x => x))
                        {
                            if (disabled) return;
                            List<PictureFile> photos;
                            using (var session = new DBSessionRead(DB.DBInstance))
                            {
                                photos = days[day].SelectMany(t => DB.DBInstance.Executor.Geo_GetFiles(t)).OrderBy(x => x.LastWriteTime).ToList();
                            }
                            foreach (PictureFile photo in photos)
                            {
                                if (disabled) return;
                                // The location is loaded per photo by LocationId; the as cast
                                // gives null when the object is not a Location, and such photos
                                // are skipped.
                                uStorage.Data.Location knotPlace = DB.DBInstance.Executor.ObjectNullable(photo.LocationId) as uStorage.Data.Location;
                                if (knotPlace is not null)
                                {
                                    // Only locations whose reverse result is Erased, whose IPTC
                                    // source is No and whose IPTC data is absent or empty are sent
                                    // to the API.
                                    if (knotPlace.ReverseResult == GeoApiResult.Erased && 
                                        knotPlace.IPTCSource == GeoDataSource.No)
                                    {
                                        if (knotPlace.IPTC is null || knotPlace.IPTC.IsEmpty())
                                        {
                                            // The file argument is null, so GetLocationFromApi
                                            // takes the existing-location branch, uses the stored
                                            // GPS and never binds a file.
                                            GetLocationFromApi(null, knotPlace);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally { Volatile.Write(ref _isBusy, 0); }
                },
                (x) => x.Every(0).Minutes()
                );
        }
        /// <summary>
        /// Forwards to the static client set by the latest constructor call.
        /// </summary>
        public List<GeoHerePlaceDto> HereSuggestRequest(string text)
        {
            return geoApiClient.HereSuggestRequest(text);
        }

        public GeoHerePlaceDto GetHerePlaceFromApi(string id)
        {
            return geoApiClient.LookupPlace(id);
        }
        /// <summary>
        /// Formats coordinates with the invariant culture so decimals always use a dot, appends the
        /// message to the log and raises Messages.OnError with Ex as the inner exception, which may
        /// be null.
        /// </summary>
        static void Log(GPSDecimal point, string text, Exception Ex)
        {
            string message = string.Create(CultureInfo.InvariantCulture,
                $"GetLocationFromApi (Lat {point.Latitude}, Lng {point.Longitude}): {text}");
            Logger.Append(message);
            Messages.OnError?.Invoke(new Exception(message, Ex));
        }
        /// <summary>
        /// Has two modes. With knotPlace null it works from the file's GPS: an existing location at
        /// the truncated point is bound to the file with no API call, otherwise a new location is
        /// built, filled and bound. With knotPlace set it fills that location in place and binds
        /// nothing. Results come from the coordinate cache first and from QueryCoordinates on a
        /// miss.
        /// </summary>
        static void GetLocationFromApi(PictureFile file, uStorage.Data.Location knotPlace)
        {
            uStorage.Data.Location knot;
            GPSDecimal point;
            bool haveError = false;
            LocalityInfo deserialized = null;
            HttpJsonResult response = null;
            MetaData_IPTC iptc;
            if (knotPlace is null)
            {
                point = file.MetaDataArray.GPS.ToDecimalTruncated();
                using (var session = new DBSessionRead(DB.DBInstance))
                {
                    knot = DB.DBInstance.Executor.Geo_FindLocation(point);
                }
                if (knot is not null)
                {
                    using (var session = new DBSessionWrite(DB.DBInstance))
                    {
                        DB.DBInstance.Executor.Geo_BindLocationFile(knot, file);
                    }
                    return;
                }
            }
            else
            {
                point = knotPlace.GPS;
            }
            string idJson = ReadFromCache(point);
            if (idJson is null)
            {
                response = geoApiClient.QueryCoordinates(point);
                // Only HTTP 200 bodies are cached, so failed lookups are retried on a later call.
                if (response.HttpCode == 200)
                {
                    WriteToCache(point, response.Json);
                    idJson = response.Json;
                }
            }
            if (knotPlace is null)
            {
                using (var session = new DBSessionWrite(DB.DBInstance))
                {
                    knot = DB.DBInstance.Executor.Fabric.ConstructLocation();
                }
            }
            else
            {
                knot = knotPlace;
            }
            // Set before the lookup result is known, so these values also apply on the failure
            // paths below.
            knot.GPSSource = GeoDataSource.FromLocalApi;
            knot.ForwardResult = GeoApiResult.Erased;
            if (idJson is null)
            {
                // response is non-null here, because a null idJson means the cache missed and the
                // query was made.
                Log(point, $"The selected forward API returned HTTP code {response.HttpCode} and result {response.Error}", null);
                knot.ReverseResult = GeoApiResult.NoResults;
                // In the new-location mode this return leaves the constructed location unbound to
                // the file.
                return;
            }
            else
            {
                try
                {
                    // The stored text is the inner response body, so it is read directly as
                    // LocalityInfo.
                    deserialized = JsonConvert.DeserializeObject<LocalityInfo>(
                        idJson
                        );
                }
                catch (Exception Ex)
                {
                    haveError = true;
                    Log(point, $"Error parsing {nameof(GeoApiClient)} response:", Ex);
                }
            }
            if (haveError)
            {
                knot.ReverseResult = GeoApiResult.NoResults;
                return;
            }
            else
            {
                knot.ReverseResult = GeoApiResult.Handled;
                iptc = new MetaData_IPTC();
                iptc.LangCode = deserialized.localityLanguageRequested;
                iptc.Country = deserialized.countryName;
                iptc.CountryCode = deserialized.countryCode;
                iptc.City = deserialized.city;
                iptc.ProvinceState = deserialized.principalSubdivision;
                iptc.SubLocation = deserialized.locality;

                // In file mode this is the truncated point, the same one used for the lookup and
                // the cache file name.
                knot.GPS = point;
                knot.IPTC = iptc;
                knot.IPTCSource = GeoDataSource.FromApi;
            }
            if (knotPlace is null)
            {
                using (var session = new DBSessionWrite(DB.DBInstance))
                {
                    DB.DBInstance.Executor.Geo_BindLocationFile(knot, file);
                }
            }
        }
        /// <summary>
        /// The name joins latitude, longitude and GeoApiClient.LangCode, each coordinate rounded to
        /// at most five decimals with a dot: 55.755826, 37.6173 and "en" give
        /// "55.75583-37.6173-en.json", and -33.86, 151.2 give "-33.86-151.2-en.json". A change of
        /// LangCode therefore misses entries written under another language. Returns null on a miss
        /// or an error.
        /// </summary>
        private static string ReadFromCache(GPSDecimal filename)
        {
            string path;
            string file;
            try
            {
                EnsureCacheFolder();
                path = cacheFolder;
                if (true)
                {
                    file = $"{filename.Latitude.ToString("0.#####", CultureInfo.InvariantCulture)}" +
                    $"-{filename.Longitude.ToString("0.#####", CultureInfo.InvariantCulture)}" +
                    $"-{GeoApiClient.LangCode}.json";
                    file = System.IO.Path.Combine(path, file);
                    if (System.IO.File.Exists(file))
                    {
                        return System.IO.File.ReadAllText(file);
                    }
                }
            }
            catch (Exception Ex)
            {
                Logger.Append("Error: ReadFromCache " + Ex.ToString());
            }
            return null;
        }
        /// <summary>
        /// Must build the name exactly as ReadFromCache does, or cached responses are never found
        /// again; an existing file is overwritten and errors are only logged.
        /// </summary>
        static void WriteToCache(GPSDecimal filename, string json)
        {
            string path;
            string file;
            try
            {
                EnsureCacheFolder();
                path = cacheFolder;
                if (true)
                {
                    file = $"{filename.Latitude.ToString("0.#####", CultureInfo.InvariantCulture)}" +
                    $"-{filename.Longitude.ToString("0.#####", CultureInfo.InvariantCulture)}" +
                    $"-{GeoApiClient.LangCode}.json";
                    file = System.IO.Path.Combine(path, file);
                    System.IO.File.WriteAllText(file, json);
                }
            }
            catch (Exception Ex)
            {
                Logger.Append("Error: WriteToCache " + Ex.ToString());
            }
        }
    }
}
