/*
 * Lists the children of the Computer known folder into Output.Objects, keeping each one whose
 * parsing name is non-empty. A child whose name can't be read is skipped silently. A failure of
 * the enumeration itself is logged, and Output keeps whatever was added before it.
 */
namespace GraphicProcessor
{
    using Calretec.BusinessLogic.Commands;
    using System.Collections.Generic;
    using uCoreServices.IO;
    using System.Linq;
    using Microsoft.WindowsAPICodePack.Shell;
    using System;
    using uCoreServices.Logger;


    public class CommandGetShellDrives : ShellCommandBase
    {
        private OutputParams output;

        public OutputParams Output
        {
            get => output;
            set => output = value;
        }

        internal override void Execute() 
        {
            // Output is created fresh on each run, so results from separate executions never mix.
            Output = new CommandGetShellDrives.OutputParams();
            Output.Objects = new List<ShellObject>();

            try
            {
                foreach( var drive in KnownFolders.Computer.ToList())
                    try
                    {
                        if(drive.ParsingName.ToString().Length > 0)
                            Output.Objects.Add(drive);
                    }
                    catch{}
            }
            catch(Exception error)
            {
                Logger.Append(global::k.gi(-1973773535) + error.ToString());
            }
        }
            


        public class OutputParams
        {
            public List<ShellObject> Objects;
        }
    }
}
