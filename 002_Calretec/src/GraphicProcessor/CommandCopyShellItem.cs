/*
 * Copies a shell item's content to a file. Execute gets the item's native shell interface through
 * reflection, binds it to an IStream handler, opens a destination stream at Folder joined with
 * Filename, and copies in 8 MB chunks until a chunk reads nothing. Output is replaced with a fresh
 * instance first, so Succedeed stays false on every early return. The finally block commits the
 * destination and releases the native buffers and COM references.
 */
namespace GraphicProcessor
{
    using MS.WindowsAPICodePack.Internal;
    using Calretec.UI.Jobs;
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.WindowsAPICodePack.Shell;
    using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
    using Calretec.BusinessLogic.Commands;
    using System.IO;
    using System.Runtime.InteropServices.ComTypes;


    public class CommandCopyShellItem : ShellCommandBase
    {
        private InputParams input;
        private OutputParams output;


        [DllImport("shlwapi.dll", EntryPoint = "SHCreateStreamOnFileEx", CharSet = CharSet.Unicode)]
        private static extern HResult SHCreateStreamOnFileEx(
            string fileName,
            StorageMode grfMode,
            uint attributes,
            bool create,
            IStream pstmTemplate,
            out IStream ppstm);

        /// <summary>
        /// Declared as returning void, so the HRESULT of opening the destination is not checked
        /// here.
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint = "SHCreateStreamOnFile", CharSet = CharSet.Unicode)]
        private static extern void SHCreateStreamOnFile(
            string fileName,
            StorageMode grfMode,
            out IStream istream);


        public InputParams Input
        {
            get => input;
            set => input = value;
        }

        public OutputParams Output
        {
            get => output;
            set => output = value;
        }

        internal override void Execute()
        {
            IntPtr pstr = default;

            Guid transferAdviceIIDGuid = default;
            Guid iidGuid = default;

            var desktopFolder = (ShellContainer)KnownFolders.Desktop;

            OutputParams defaultOutput = new OutputParams();

            // Output is set before any work, so a failed bind still leaves a non-null Output with
            // Succedeed false.
            Output = defaultOutput;

            pstr = IntPtr.Zero;
            // Reads a non-public property found on the desktop folder's type and applies it to
            // Input.ShellItem. This only works if Input.ShellItem's runtime type declares that
            // property.
            IShellItemEx iShellItem = desktopFolder.GetType().GetProperty(global::k.gi(-1973773488), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Input.ShellItem) as IShellItemEx;

            // The handler id comes from an encoded string. The requested interface id is IStream's
            // GUID, so the handler returns a stream pointer in pstr.
            System.Guid iidGuid1 = new(global::k.gi(-1973773498));
            nint pstr2 = System.IntPtr.Zero;
            System.Guid guid = iidGuid1;
            iidGuid = guid;
            {
                Guid guid1 = typeof(System.Runtime.InteropServices.ComTypes.IStream).GUID;
                transferAdviceIIDGuid = guid1;
                var enumReturn = iShellItem.BindToHandler(pstr2, ref iidGuid, ref transferAdviceIIDGuid, ref pstr);
                // Any HRESULT other than Ok ends Execute with Succedeed false and no Message.
                if (enumReturn != HResult.Ok)
                    return;
            }
            // The wrapper holds its own reference; the raw pointer's reference is dropped
            // separately at the end of the finally block.
            var stream = (IStream)Marshal.GetObjectForIUnknown(pstr);


            var totalBytesRead = 0;
            // Unmanaged slots that each CopyTo call fills with its read and written byte counts.
            IntPtr pcbRead = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
            IntPtr pcbWritten = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
            SHCreateStreamOnFile(Path.Combine(Input.Folder, Input.Filename), StorageMode.Write | StorageMode.Create, out var writer);
            try
            {
                // The first chunk is copied before the loop, and the loop stops once a call
                // reports zero bytes read. Each call moves up to 8 * 1024 * 1024 = 8,388,608
                // bytes, so a 20 MB source takes chunks of 8, 8 and 4 MB, then one zero read.
                // totalBytesRead sums every nonzero count.
                stream.CopyTo(writer, 8 * 1024 * 1024, pcbRead, pcbWritten);
                {
                    while (Marshal.ReadInt32(pcbRead) > 0)
                    {
                        totalBytesRead += Marshal.ReadInt32(pcbRead);
                        stream.CopyTo(writer, 8 * 1024 * 1024, pcbRead, pcbWritten);
                    }
                }
            }
            catch(Exception exception)
            {
                // A failing copy logs and stores the exception message and returns. The finally
                // block still runs, and Succedeed stays false.
                Job_Diagnostic.Log(global::k.gi(-1973773551) + exception.Message);
                Output.Message = exception.Message;
                // The error flag is set only when the message contains a given encoded text.
                if(exception.Message.Contains(global::k.gi(-1973773520)))
                    Output.Error_0x80070141 = true;
                return;
            }
            finally
            {
                // Commit flushes the destination before release. Each stream is released once by
                // ReleaseComObject and then fully by FinalReleaseComObject.
                writer?.Commit(0);

                Marshal.FreeHGlobal(pcbRead);
                Marshal.FreeHGlobal(pcbWritten);

                Marshal.ReleaseComObject(stream);
                Marshal.FinalReleaseComObject(stream);
                if (writer != null)
                {
                    Marshal.ReleaseComObject(writer);
                    Marshal.FinalReleaseComObject(writer);
                }
                writer = null;
                stream = null;

                // Drops the reference that BindToHandler returned, which the wrapper from
                // GetObjectForIUnknown does not own.
                Marshal.Release(pstr);
            }

            // Reached only when the copy loop finished without an exception.
            Output.Succedeed = true;
            return;
        }


        /// <summary>
        /// Folder and Filename are joined with Path.Combine to form the destination path.
        /// </summary>
        public class InputParams
        {
            public ShellObject ShellItem;
            public string Filename;
            public string Folder;
        }

        public class OutputParams
        {
            public bool Succedeed;
            public string Message;
            public bool Error_0x80070141;
        }

        /// <summary>
        /// STGM mode flags passed to the file stream functions. Read, FailIfThere and Direct are
        /// zero, so they add nothing when combined.
        /// </summary>
        [Flags()]
        public enum StorageMode : uint
        {
            Read = 0x00000000,
            Write = 0x00000001,
            ReadWrite = 0x00000002,
            ShareDenyNone = 0x00000040,
            ShareDenyRead = 0x00000030,
            ShareDenyWrite = 0x00000020,
            ShareExclusive = 0x00000010,
            Priority = 0x00040000,
            Create = 0x00001000,
            Convert = 0x00020000,
            FailIfThere = 0x00000000,
            Direct = 0x00000000,
            Transacted = 0x00010000,
            NoScratch = 0x00100000,
            NoSnapshot = 0x00200000,
            Simple = 0x08000000,
            DirectSingleWriterMultipleReaders = 0x00400000,
            DeleteOnRelease = 0x04000000
        }
    }
}
