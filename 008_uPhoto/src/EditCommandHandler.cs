using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Editing photos outside the program: the edit command opens them, and the editor windows that
/// announce themselves to the main window (its WM_USER + 33 and WM_USER + 35 messages) are kept,
/// so the program can close them when it ends and redraw a photo its editor saved.
/// </summary>
internal static class EditCommandHandler
{
    /// <summary>The editor windows that are open.</summary>
    internal static readonly List<nint> EditorWindows = new List<nint>();

    /// <summary>The edit command: the selected photos open in the default editing program.</summary>
    internal static void EditEventHandler(object sender, EventArgs e)
    {
        ActionHandlers.Action_EditWithDefaultProgram();
    }

    /// <summary>An editor window opened (its handle is the message's WParam).</summary>
    internal static void OnEditorOpened(Message message)
    {
        lock (EditorWindows)
        {
            if (!EditorWindows.Contains(message.WParam))
                EditorWindows.Add(message.WParam);
        }
    }

    /// <summary>An editor window closed after saving: it is forgotten and the photos are read again.</summary>
    internal static void OnEditorClosed(Message message)
    {
        lock (EditorWindows)
            EditorWindows.Remove(message.WParam);
        ViewChangeHandler.HandleFolderSelection(true);
    }

    [DllImport("user32.dll", EntryPoint = "SendMessageW")]
    private static extern nint SendMessageNative(nint hWnd, uint msg, nuint wParam, nint lParam);

    /// <summary>Sends a window message to an editor window.</summary>
    internal static nint SendMessage(nint handle, uint message, uint wParam, int lParam) => SendMessageNative(handle, message, wParam, lParam);
}
