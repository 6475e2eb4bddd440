/*
 * Sets up the shared application model at startup from display, OS and machine values, then starts
 * background work: opening the database, validating the library after a successful database task,
 * refreshing entitlement state and restoring window state. Opening the database retries in a loop.
 * Each failure logs the exception, records its message, publishes a failure message and then
 * blocks on a semaphore until RetryLoad releases it. SaveMachineIdentity reads or creates
 * per-install and per-machine GUIDs under a current-user registry key and copies them, with other
 * identifiers, into project settings.
 */
using Microsoft.Win32;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.GeoApi;
using Calretec.BusinessLogic.Windows.State;
using Calretec.Models;
using Calretec.Platform.Win;
using System;
using System.Threading.Tasks;
using uCoreServices.Cryptography;
using uCoreServices.Logger;
using static uCoreServices.Settings;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using static uStorage.AppSettings;

namespace Calretec.UI.ApplicationInitializer
{
    public partial class ApplicationInitializer
    {
        #region Fields
        /// <summary>
        /// Starts at count zero, so each Wait in OpenLibrary blocks until RetryLoad calls Release,
        /// and each Release lets exactly one waiting retry proceed.
        /// </summary>
        static readonly System.Threading.SemaphoreSlim wakeSignal = new(0);
        #endregion

        #region Properties
        /// <summary>
        /// Holds the message of the latest open failure and is reset to null once opening succeeds
        /// or a retry is requested.
        /// </summary>
        private static string loadError;
        public static string LoadError { get => loadError; }
        private static void SetLoadError(string e) => loadError = e;

        #endregion

        #region Methods

        #region Public methods

        public static void Initialize(ApplicationModel model, Task<DBInitResult> dbTask)
        {
            // The model must be assigned first, because every later line and the background tasks
            // read it through CurrentModel.
            ApplicationModel.CurrentModel = model;
            ApplicationModel.CurrentModel.ResetPlaceNode();
            ApplicationModel.CurrentModel.ScaleX = FontManager.DPI;
            ApplicationModel.CurrentModel.ScaleY = FontManager.DPIScaleFactor;
            ApplicationModel.CurrentModel.WindowLayoutState.Username = ScreenHolders.GetCurrentSid();
            ApplicationModel.CurrentModel.OSVersion = System.Environment.OSVersion.Version;
            ApplicationModel.CurrentModel.IsPendingRefresh = Type.GetTypeFromProgID("Microsoft.DXVA2.JPEGAccelerator") != null;
            ApplicationModel.CurrentModel.CurrentFilter = Cryptography.GetMD5(AppSetting.FirstVolumeSerial);
            ApplicationModel.CurrentModel.LastQuery = WMI.GetMachineGuid().ToString(Constant.GuidFormat.None);

            Task.Run(() => OpenLibrary());
            Task.Run(async () =>
            {
                Calretec.BusinessLogic.DistanceService.MachineId = model.LastQuery;
                ApiClient.MachineId = model.LastQuery;
                // Wait blocks a thread-pool thread until the caller's database task finishes, and
                // LibValidation runs only if that result reports Success. A faulted task makes
                // Wait throw inside this task, so validation is skipped.
                dbTask.Wait();
                if (dbTask.Result.Success)
                    await LibValidation();
            });
            // Built on the calling thread from LastQuery and CurrentFilter, so both must already
            // be set above.
            ApplicationModel.CurrentModel.GeoLocator = new GeoEngine(ApplicationModel.CurrentModel.LastQuery, ApplicationModel.CurrentModel.CurrentFilter);

            Task.Run(async () =>
            {
                await ApplicationModel.CurrentModel.RefreshEntitlementStateAsync().ConfigureAwait(false);
            });
            // Restoring and subscribing are separate tasks, so their relative order is not
            // guaranteed.
            Task.Run(() => WindowStateService.Instance.EnsureRestored());
            Task.Run(() => WindowStateService.Instance.StartSubscriptions());
        }

        public static DBInitResult OpenLibrary()
        {
            // The loop exits only when DB.Open returns without throwing, so this method never
            // returns a failed result. It either succeeds or waits indefinitely between attempts.
            while (true)
            {
                try
                {
                    DB.Open();
                    break;
                }
                catch (Exception e)
                {
                    var strException = e.ToString();
                    Logger.Append(strException);

                    ApplicationInitializer.SetLoadError(e.Message);
                    Messages.Instance.Publish(new DatabaseLoadFailed(e.Message));

                    // Parks this thread until RetryLoad releases the semaphore, then loops to try
                    // opening again.
                    ApplicationInitializer.wakeSignal.Wait();
                }
            }
            ApplicationInitializer.SetLoadError(null);

            // A failure of the duplicate-link report is only logged, so DatabaseIsLoaded is still
            // published.
            try { DB.DBInstance.Executor.Report_DuplicateAlbumFolderLinks(); }
            catch (Exception ex) { Logger.Append(ex.ToString()); }
            Messages.Instance.Publish(new DatabaseIsLoaded());
            return new DBInitResult { Success = true };
        }

        public static void RetryLoad()
        {
            // The error is cleared before the release, so readers see no stale message once the
            // retry begins.
            ApplicationInitializer.SetLoadError(null);
            wakeSignal.Release();
        }

        #endregion

        #region SaveMachineIdentity;

        internal static void SaveMachineIdentity()
        {
            var path = string.Format(@"SOFTWARE\{0}\{1}", BasicConstant.CompanyName, BasicConstant.ProductName);
            var uKey = Registry.CurrentUser.OpenSubKey(path, true);
            if (uKey == null)
                uKey = Registry.CurrentUser.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);

            // уникальный id для текущей установки приложения.
            var identifier = (string)uKey.GetValue("i");
            Guid guidIdentity = Guid.Empty;
            // A missing value (null) or an unparsable string makes the Guid constructor throw.
            // That is swallowed, leaving Guid.Empty, and a new GUID is generated and stored.
            try { guidIdentity = new Guid(identifier); } catch { }
            if (guidIdentity == Guid.Empty)
            {
                guidIdentity = Guid.NewGuid();
                uKey.SetValue("i", guidIdentity.ToString());
            }

            // уникальный Id железа
            var machineIdValue = (string)uKey.GetValue("m");
            Guid guidMachineId = Guid.Empty;
            try { guidMachineId = new Guid(machineIdValue); } catch { }
            if (guidMachineId == Guid.Empty)
            {
                // WMI is queried only when the registry lacks a valid value, so later calls keep
                // the stored machine GUID.
                guidMachineId = WMI.GetMachineGuid();
                uKey.SetValue("m", guidMachineId.ToString(Constant.GuidFormat.None));
            }

            ProjectSettings.Identity.Parameter1 = guidIdentity;
            ProjectSettings.Identity.Parameter2 = guidMachineId;
            // Requires Initialize to have set CurrentFilter to a string the Guid constructor can
            // parse; otherwise this throws.
            ProjectSettings.Identity.Parameter3 = new Guid(ApplicationModel.CurrentModel.CurrentFilter);
            ProjectSettings.Identity.Parameter4 = ApiClient.GetCurrentIdentity()?.Sid ?? Guid.Empty;
            // RCount grows on every call, while Created is set only while it still holds
            // DateTime.MinValue.
            ProjectSettings.Identity.RCount++;
            if (ProjectSettings.Identity.Created == DateTime.MinValue)
                ProjectSettings.Identity.Created = DateTime.Now;
        }

        #endregion

        #region StartBackgroundTask;

        internal static void StartBackgroundTask()
        {
            // Fire-and-forget: unlike Initialize, this does not wait for any database result
            // first.
            Task.Run(() => LibValidation());
        }

        #endregion

        #endregion
    }

    public class DBInitResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
    }
}
