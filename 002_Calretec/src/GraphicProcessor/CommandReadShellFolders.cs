/*
 * Lists the visible subfolders of Input.Directory. Execute enumerates the directory's shell
 * container and turns each child that is a folder and is not hidden, compressed or system into a
 * DirectoryInfoExt tagged with the input's disk name. Any exception during enumeration is
 * swallowed, so Output.List holds the folders gathered up to that point, possibly none.
 */
namespace GraphicProcessor
{
    using Microsoft.WindowsAPICodePack.Shell;
    using Calretec.BusinessLogic.Commands;
    using System.Collections.Generic;
    using uCoreServices.FAL;
    using System.IO;


    public class CommandReadShellFolders : ShellCommandBase
    {
        /// <summary>
        /// SFGAO attribute bits. A child passes only if the folder bit is set and the other three
        /// are clear.
        /// </summary>
        private const uint SfgaoFolder = 0x20000000;
        private const uint SfgaoHidden = 0x00080000;
        private const uint SfgaoCompressed = 0x04000000;
        private const uint SfgaoSystem = 0x00001000;

        private InputParams input;
        private OutputParams output;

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
            ShellContainer? container = default;

            Output = new OutputParams();

            // If the shell item is not a ShellContainer, the cast gives null. Enumerating null
            // then throws inside the try, and the empty catch leaves an empty list.
            var directoryContainer = ((FileSystemInfoExt)Input.Directory).ShellItem as ShellContainer;
            container = directoryContainer;

            var directories = new List<DirectoryInfoExt>();

            try
            {
                foreach( var item in container)
                {
                    // Children with no SFGAOFlags value are skipped instead of being treated as
                    // plain folders.
                    if(item.Properties.System.SFGAOFlags.Value == null) continue;

                    var flags = item.Properties.System.SFGAOFlags.Value.Value;

                    if((flags & SfgaoFolder) != SfgaoFolder) continue;
                    if((flags & SfgaoHidden) == SfgaoHidden) continue;
                    if((flags & SfgaoCompressed) == SfgaoCompressed) continue;
                    if((flags & SfgaoSystem) == SfgaoSystem) continue;

                    // The disk name comes from the input directory, not from the child, so every
                    // entry shares it.
                    directories.Add(DirectoryInfoExt.FromShellObject(item, ((FileSystemInfoExt)Input.Directory).DiskName));
                }
            }
            catch
            {
            }

            Output.List = directories;
        }


        public class InputParams
        {
            public DirectoryInfoExt Directory;
        }

        public class OutputParams
        {
            public List<DirectoryInfoExt> List;
        }
    }
}
