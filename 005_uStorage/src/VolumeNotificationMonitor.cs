/*
 * Watches Windows device-interface notifications through cfgmgr32. On each arrival or removal, it
 * starts a one-second timer that calls the supplied directory check. The constructor registers the
 * native callback, subscribes to process exit and requests a first check. RequestCheck, the native
 * callback and the timer callback share _remainingChecks and _disposed under _gate, while
 * _checking keeps timer callbacks from overlapping. Dispose stops the timer, then unregisters the
 * notification outside the lock.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using uCoreServices.Logger;

namespace uStorage;

/// <summary>
/// Listens for Windows volume interface notifications and checks whether the configured
/// database directory became readable.
/// </summary>
internal sealed class VolumeNotificationMonitor : IDisposable
{
    private const uint CM_NOTIFY_ACTION_DEVICEINTERFACEARRIVAL = 0;
    private const uint CM_NOTIFY_ACTION_DEVICEINTERFACEREMOVAL = 1;

    private readonly Func<bool> _checkDirectory;
    private readonly NotificationCallback _callback;
    private readonly Timer _timer;
    private IntPtr _registration;
    private bool _disposed;
    private int _remainingChecks;
    private int _checking;
    private readonly object _gate = new();

    [DllImport("cfgmgr32.dll", ExactSpelling = true)]
    private static extern uint CM_Register_Notification(
        ref NotificationFilter filter,
        IntPtr context,
        NotificationCallback callback,
        out IntPtr notification);

    [DllImport("cfgmgr32.dll", ExactSpelling = true)]
    private static extern uint CM_Unregister_Notification(IntPtr notification);

    public VolumeNotificationMonitor(Func<bool> checkDirectory)
    {
        _checkDirectory = checkDirectory;
        // Holding the delegate in a field keeps it reachable while native code holds the function
        // pointer made from it.
        _callback = OnNotification;

        // The timer starts stopped; RequestCheck starts the periodic checks.
        _timer = new Timer(CheckDirectory, null, Timeout.Infinite, Timeout.Infinite);

        // Size is the managed size of the explicit 416-byte layout; Flags, FilterType and Reserved
        // stay zero.
        var notificationFilter = new NotificationFilter
        {
            Size = (uint)Marshal.SizeOf<NotificationFilter>(),
            ClassGuid = new Guid("53f5630d-b6bf-11d0-94f2-00a0c91efb8b")
        };

        try
        {
            uint result = CM_Register_Notification(
                ref notificationFilter,
                IntPtr.Zero,
                _callback,
                out _registration);

            if (result != 0)
                throw new InvalidOperationException(
                    $"CM_Register_Notification failed: CONFIGRET 0x{result:X8}");
        }
        catch
        {
            // On failure the timer is disposed before rethrowing, and no exit handler has been
            // attached yet.
            _timer.Dispose();
            throw;
        }

        // Disposing at process exit unregisters the native notification even when no caller
        // disposes the monitor.
        AppDomain.CurrentDomain.ProcessExit += OnProcessExit;

        // Cover a directory that became readable while the notification was being registered.
        RequestCheck();
    }

    public void RequestCheck()
    {
        lock (_gate)
        {
            if (_disposed)
                return;

            // A volume may appear before Windows makes the directory visible.
            _remainingChecks = 10;
            // Due time 0 runs the first check at once on a pool thread; a new request while checks
            // are running resets the count to 10 and restarts the schedule.
            _timer.Change(dueTime: 0, period: 1000);
        }
    }

    private uint OnNotification(
        IntPtr notification,
        IntPtr context,
        uint action,
        IntPtr eventData,
        uint eventDataSize)
    {
        try
        {
            if (action == CM_NOTIFY_ACTION_DEVICEINTERFACEARRIVAL ||
                action == CM_NOTIFY_ACTION_DEVICEINTERFACEREMOVAL)
                RequestCheck();
        }
        catch
        {
            // A monitoring callback must never fail and must not unregister the notification.
        }

        // The callback returns 0 for every action, including ignored ones and swallowed failures.
        return 0;
    }

    private void CheckDirectory(object? state)
    {
        // A check lasting over a second would let timer calls overlap; a call that finds the flag
        // set returns without checking or counting.
        if (Interlocked.CompareExchange(ref _checking, 1, 0) != 0)
            return;

        bool directoryAvailable = false;
        try
        {
            lock (_gate)
            {
                if (_disposed)
                    return;
            }

            directoryAvailable = _checkDirectory();
        }
        catch (Exception exception)
        {
            uCoreServices.Logger.Logger.Append(
                "Checking DB after a volume notification failed:\n" + exception);
        }
        finally
        {
            lock (_gate)
            {
                // The timer stops only when the count reaches zero on a successful check. After
                // ten failed checks the count is clamped at 0, and checking continues each second
                // until the directory is available. Ten successes stop it after the tenth, and a
                // thrown exception counts as unavailable.
                if (!_disposed && --_remainingChecks <= 0 && directoryAvailable)
                    _timer.Change(Timeout.Infinite, Timeout.Infinite);

                if (_remainingChecks < 0)
                    _remainingChecks = 0;
            }

            Volatile.Write(ref _checking, 0);
        }
    }

    private void OnProcessExit(object sender, EventArgs e)
    {
        Dispose();
    }

    public void Dispose()
    {
        IntPtr registration;

        lock (_gate)
        {
            if (_disposed)
                return;

            _disposed = true;
            registration = _registration;
            _registration = IntPtr.Zero;

            // Stop future checks even if unregistration is slow to return.
            _timer.Dispose();
        }

        AppDomain.CurrentDomain.ProcessExit -= OnProcessExit;
        if (registration != IntPtr.Zero)
            CM_Unregister_Notification(registration);

        // Keeps the delegate alive until the unregistration call above has returned.
        GC.KeepAlive(_callback);
    }

    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    private delegate uint NotificationCallback(
        IntPtr notification,
        IntPtr context,
        uint action,
        IntPtr eventData,
        uint eventDataSize);

    [StructLayout(LayoutKind.Explicit, Size = 416)]
    private struct NotificationFilter
    {
        [FieldOffset(0)]
        public uint Size;

        [FieldOffset(4)]
        public uint Flags;

        [FieldOffset(8)]
        public uint FilterType;

        [FieldOffset(12)]
        public uint Reserved;

        [FieldOffset(16)]
        public Guid ClassGuid;
    }
}
