/*
 * Opens a file or program through the Windows shell and turns launch failures into warning
 * dialogs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using uCoreServices.Logger;

namespace Calretec.Platform{
    public static class Process {
        public static void StartShell(String path, String args = null) {

            ProcessStartInfo psi = new ProcessStartInfo(path, args);
            // Shell execution lets path be a document, which opens in its associated application,
            // not only an executable.
            psi.UseShellExecute = true;

            try {
                System.Diagnostics.Process.Start(psi);
            } catch (System.ComponentModel.Win32Exception ex) {
                FileInfo fi = new FileInfo(path);
                if (ex.NativeErrorCode == 1155) {
                    MessageBox.Show("There is no application installed to open files with a \"" + fi.Extension.ToString() + "\" extension.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                } else if (ex.ToString().Contains("The parameter is incorrect")) {
                    MessageBox.Show("There is no application installed to open files with a \"" + fi.Extension.ToString() + "\" extension.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else {
                    Logger.Append($"Win32Exception {ex}");
                    MessageBox.Show($"Win32Exception {ex}", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            } 
        }
    }
}
