/*
 * Sends usage telemetry to Sentry, with each tracked event sent as a finished transaction.
 * Initialize records the start time and machine ID and subscribes to user updates. The public
 * tracking methods build a name and tag set and funnel into the private Capture overload, which
 * adds machine, screen, user and hardware tags. User updates also put the user onto the Sentry
 * scope. Dispose flushes pending events before exit.
 */
using Calretec.Platform;
using Sentry;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Windows.Forms;

namespace Calretec.BusinessLogic;
public class AnalyticsService : IDisposable
{
    private bool _initialized;
    private DateTime _applicationOpenedAt;
    private string? _authenticationID;
    private string? _email;
    private long _memory;
    /// <summary>
    /// Nothing in this class assigns this; Instance returns null until outside code sets it.
    /// </summary>
    private static AnalyticsService? _instance;
    private string _machineId = string.Empty;
    private string _cpu = string.Empty;
    private string _memoryString = string.Empty;
    public string CPU {
		get
		{
			var _a = this;
			return _a._cpu;
		}
		set
		{
			_cpu = value;
		}
	}
    public long Memory {
		get {
			var _a = this;
			return _a._memory;
		}
		set {
			_memory = value;
		}
	}
    public string MemoryString {
		get {
			var _a = this;
			return _a._memoryString;
		}
		set {
			_memoryString = value;
		}
	}
    public static AnalyticsService? Instance { get => _instance; set => _instance = value; }
    public void Initialize() {
        // Repeat calls return early, so the start time is not reset and no second subscription is
        // added.
        if (_initialized) return;
        _applicationOpenedAt = DateTime.Now;
        var _machineGuid = Calretec.Platform.Win.WMI.GetMachineGuid();
        var _a = this;
        var _c = _machineGuid;
        // The "N" format gives 32 hex digits with no hyphens or braces.
        _a._machineId = _c.ToString("N");
        _initialized = true;
        // Each UpdateUI2 message published after this point reaches OnUserUpdated.
        Messages.Instance.Observe<UpdateUI2>().Subscribe(OnUserUpdated);
    }
    /// <summary>
    /// Text is stored as the authentication ID and Title as the email, so later transactions are
    /// tagged with them.
    /// </summary>
    internal void OnUserUpdated(UpdateUI2 _message) {
        _authenticationID = _message.Text;
        _email = _message.Title;
        // Setting the user on the scope makes events sent afterwards carry the user and the
        // machine ID.
        SentrySdk.ConfigureScope(_scope => {
            Capture(_scope);
        });
        // Sends a heartbeat transaction at once with the new identity tags.
        TrackEvent();
    }
    public void Dispose() {
        // Blocks for up to two seconds so queued events can be sent before the process ends.
        SentrySdk.FlushAsync(TimeSpan.FromSeconds(2)).Wait();
    }
    /// <summary>
    /// Each call starts and finishes its own transaction, so every tracked event is sent as one
    /// transaction.
    /// </summary>
    private void Capture(string Name, Dictionary<string, object>? Data, Dictionary<string, int>? Properties) {
        var _transaction = SentrySdk.StartTransaction(Name, "trace");
        _transaction.SetTag("machineId", this._machineId);
        _transaction.SetTag("screenResolution",
            $"{Screen.PrimaryScreen.Bounds.Width}x{Screen.PrimaryScreen.Bounds.Height}");
        _transaction.SetTag("multiMonitor",
            Screen.AllScreens.Length.ToString());
        // Null or empty identity and hardware values are left out instead of being sent as empty
        // tags.
        if (!string.IsNullOrEmpty(this._authenticationID))
            _transaction.SetTag("authenticationID", this._authenticationID);
        if (!string.IsNullOrEmpty(this._email))
            _transaction.SetTag("email", this._email);
        if (!string.IsNullOrEmpty(CPU))
            _transaction.SetTag("cpu", CPU);
        if (!string.IsNullOrEmpty(MemoryString))
            _transaction.SetTag("memory", MemoryString);
        // Data values become string tags, and a null value becomes an empty string. Because these
        // are set after the standard tags, a key such as "machineId" replaces the value set above.
        if (Data != null) {
            foreach (var _kvp in Data) {
                _transaction.SetTag(_kvp.Key, _kvp.Value?.ToString() ?? string.Empty);
            }
        }
        if (Properties != null) {
            foreach (var _kvp in Properties) {
                // Properties go to extras with a "properties-" prefix, so a format count of "jpg"
                // becomes "properties-jpg".
                _transaction.SetExtra("properties-" + _kvp.Key, _kvp.Value);
            }
        }
        _transaction.Finish();
    }
    internal void TrackEvent() {
        Capture("heartbeat", null, null);
    }
    public void AppClosed() {
        // Convert.ToInt32 rounds half to even, so 90.5 minutes gives 90 and 91.5 gives 92. If
        // Initialize never ran, the start time is DateTime.MinValue and the count covers every
        // minute since year 1.
        var _minutesInApp = Convert.ToInt32((DateTime.Now - _applicationOpenedAt).TotalMinutes);
        Capture("end-of-day",
            new Dictionary<string, object>() { ["minutes-in-app"] = _minutesInApp }, null);
    }
    public void Begin() {
        Capture("begin", null, null);
    }
    public void End() {
        Capture("end", null, null);
    }
    public void ViewOpened(string name) {
        Capture("view", new Dictionary<string, object>() { ["view"] = name }, null);
    }
    public void Action(string name) {
        Capture("action", new Dictionary<string, object>() { ["item"] = name }, null);
    }
    public void JobStart(string name, string view)
    {
        Capture("job", new Dictionary<string, object>() { ["job"] = name, ["view"] = view }, null);
    }
    public void ShareEmail(string name)
    {
        Capture("share", new Dictionary<string, object>() { ["share-email"] = name }, null);
    }
    public void AddNewItem(string type)
    {
        Capture("add", new Dictionary<string, object>() { ["type"] = type }, null);
    }
    public void DualView()
    {
        Capture("dual", null, null);
    }
    public void DuplicatesDeleted(int count)
    {
        Capture("duplicates", new Dictionary<string, object>() { ["duplicatesDeleteCount"] = count }, null);
    }
    /// <summary>
    /// The per-format counts in formats become prefixed extras, while the other figures become
    /// tags.
    /// </summary>
    public void Library(uint photos, uint videos, uint persons, uint faces, decimal sizeMB, decimal filesTotalSizeGB, Dictionary<string, int> formats)
    {
        var _values = new Dictionary<string, object>() {
            ["photos"] = photos,
            ["videos"] = videos,
            ["persons"] = persons,
            ["faces"] = faces,
            ["sizeMB"] = sizeMB,
            ["filesTotalSizeGB"] = filesTotalSizeGB
        };
        Capture("library", _values, formats);
    }
    /// <summary>
    /// Each field of the tuple becomes its own tag.
    /// </summary>
    public void OnnxRecognitionCompleted((int images, int identified, int unknown, int marked) result)
    {
        Capture("onnx-recognition", new Dictionary<string, object>() {
                ["images"] = result.images,
                ["identified"] = result.identified,
                ["unknown"] = result.unknown,
                ["marked"] = result.marked
            }, null);
    }
    public void Import(Dictionary<string, int> formats, uint photos, uint videos, int seconds, decimal filesTotalSizeGB, uint itemsPerSec)
    {
        var _values = new Dictionary<string, object>() {
            ["photos"] = photos,
            ["videos"] = videos,
            ["seconds"] = seconds,
            ["itemsPerSec"] = itemsPerSec,
            ["filesTotalSizeGB"] = filesTotalSizeGB
        };
        Capture("import", _values, formats);
    }
    /// <summary>
    /// Called from the ConfigureScope callback in OnUserUpdated.
    /// </summary>
    private void Capture(Scope scope) {
        scope.User = new SentryUser() { Id = _authenticationID, Email = _email };
        scope.SetTag("machineId", this._machineId);
    }
}
