using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    /// <summary>
    /// Puts trash entries back where they were (ShellActions.RestoreFromTrash) through the
    /// executor's Restore_SingleObject: a file into its event or album, an event into its set, an
    /// album or folder into its folder; each entry leaves the trash.
    /// </summary>
    public class Trash_Restore : BaseCommand
    {
        public Trash_Restore(List<TrashObject> items) : base(null)
        {
            InputParam = new List<object> { Convert_ObjectsToId(items) };
        }

        internal override void Exec()
        {
            foreach (var item in Convert_IdToTrashObjects((List<int>)InputParam[0]))
                Executor.Restore_SingleObject(item);
        }
    }
}
