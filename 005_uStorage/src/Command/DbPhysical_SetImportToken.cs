/*
 * Writes an import token onto an album, a smart album or a folder, found by id when the command
 * runs.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    public class DbPhysical_SetImportToken : BaseCommand
    {
        public DbPhysical_SetImportToken(DbPhysical obj, string token) : base(null)
        {
            this.InputParam = new List<object> { obj.ObjID, token };
        }
        internal override void Exec()
        {
            string token = (string)InputParam[1];

            // Matches the runtime type of the resolved object and the first matching case wins;
            // any other type, or null, leaves the token unset.
            switch (Executor.Obj((int) InputParam[0]))
            {
                case Album album:
                    album.ImportToken = token;
                    break;
                case SmartAlbum smartAlbum:
                    smartAlbum.ImportToken = token;
                    break;
                case Folder folder:
                    folder.ImportToken = token;
                    break;
            }
        }
    }
}
