/*
 * Lists the items of Input.Directory whose names match the wildcard Input.Mask, ignoring case, as
 * FileInfoExt entries in Output.List. Execute first checks that the directory's shell item is a
 * container with the folder attribute, then enumerates it. Children without flags, or that are
 * hidden, compressed or system, are skipped; folders are not excluded. Each match advances
 * Input.Progress when one is given. The count is logged at the end or after an exception.
 */
namespace GraphicProcessor
{
    using Microsoft.WindowsAPICodePack.Shell;
    using Calretec.BusinessLogic.Commands;
    using System;
    using System.Collections.Generic;
    using uCoreServices.FAL;
    using uCoreServices.IO;
    using System.Text.RegularExpressions;
    using uCoreServices;
    using uCoreServices.Logger;
    using System.IO;


    public class CommandReadShellItems : ShellCommandBase
    {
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
            Output = new CommandReadShellItems.OutputParams();

            var files = new List<FileInfoExt>() ;

            // The regex is built once, before any checks. If converting the mask throws,
            // Output.List is still unassigned.
            Regex r = new Regex(FileUtilite.WildcardToRegex(Input.Mask), RegexOptions.IgnoreCase);        

            // List is assigned before the early returns, so every return below leaves an empty
            // list rather than null.
            Output.List = files;

            ShellObject? item = ((FileSystemInfoExt)Input.Directory).ShellItem;
            
            var folder = item as ShellContainer;

            if(folder == null) return;

            // A missing flags property or value returns with the empty list.
            if(item.Properties.System.SFGAOFlags == null) return;
            if(item.Properties.System.SFGAOFlags.Value == null) return;

            var flags = item.Properties.System.SFGAOFlags.Value.Value;

            // Only containers carrying the folder attribute are enumerated; other containers
            // return empty.
            if((flags & SfgaoFolder) != SfgaoFolder) return;

            try
            {
                foreach( var listItem in folder)
                {
                    if(listItem.Properties.System.SFGAOFlags.Value == null) continue;
                    var fl1 = listItem.Properties.System.SFGAOFlags.Value.Value;

                    if((fl1 & SfgaoHidden) == SfgaoHidden) continue;
                    if((fl1 & SfgaoCompressed) == SfgaoCompressed) continue;
                    if((fl1 & SfgaoSystem) == SfgaoSystem) continue;

                    // Tests the display Name against the regex built from the mask.
                    if(!r.IsMatch(listItem.Name)) continue;

                    files.Add(FileInfoExt.FromShellObject(listItem, Input.Directory));

                    // Progress is optional. Each match adds one and refreshes it.
                    if(Input.Progress != null)
                    {
                        Input.Progress.Add(1);
                        Input.Progress.Refresh();
                    }
                }
                
                Logger.Append(global::k.gi(-1973773085) + folder.Name + global::k.gi(-1973773132) + files.Count.ToString());
            }
            catch(Exception error)
            {
                // After an exception, the count logged is the number of items gathered before the
                // failure.
                Logger.Append(global::k.gi(-1973773229) + folder.Name + global::k.gi(-1973773201) + error.ToString());
                Logger.Append(global::k.gi(-1973773209) + files.Count.ToString());
            }

            // Same list instance as assigned earlier, so it keeps items added before any
            // exception.
            Output.List = files;
        }


        public class InputParams
        {
            public DirectoryInfoExt Directory;
            public string Mask;
            public FilesEnumerationProgress Progress;
        }

        public class OutputParams
        {
            public List<FileInfoExt> List;
        }
    }
}
