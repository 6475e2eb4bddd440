// Stand-in for WinUIEx's WindowMessageMonitor (WinUIEx.Messaging), which no registry here serves.
// The real one subclasses the window procedure and raises WindowMessageReceived for every message;
// this plain stand-in keeps the window it was given and raises nothing, so a window that listens
// to it still opens and closes.
using System;

namespace WinUIEx.Messaging
{
    /// <summary>One window message: the window, its id and both parameters.</summary>
    public struct Message
    {
        public IntPtr Hwnd;
        public uint MessageId;
        public UIntPtr WParam;
        public IntPtr LParam;

        public Message(IntPtr hwnd, uint messageId, UIntPtr wParam, IntPtr lParam)
        {
            Hwnd = hwnd;
            MessageId = messageId;
            WParam = wParam;
            LParam = lParam;
        }
    }

    public sealed class WindowMessageEventArgs : EventArgs
    {
        public WindowMessageEventArgs(Message message)
        {
            Message = message;
        }

        public Message Message { get; }

        /// <summary>Set by a handler that answered the message itself.</summary>
        public bool Handled { get; set; }

        /// <summary>The answer returned when Handled is set.</summary>
        public IntPtr Result { get; set; }
    }

    public sealed class WindowMessageMonitor : IDisposable
    {
        private readonly object window;

        /// <param name="window">The WinUI window (or any window object) whose messages are watched.</param>
        public WindowMessageMonitor(object window)
        {
            this.window = window;
        }

        public WindowMessageMonitor(IntPtr hwnd)
        {
            window = hwnd;
        }

        public event EventHandler<WindowMessageEventArgs> WindowMessageReceived;

        public void Dispose()
        {
            WindowMessageReceived = null;
        }
    }
}
