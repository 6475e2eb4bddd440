/*
 * Command that overwrites a safe's name, password and visible flag. The safe is stored by ObjID
 * and looked up again for each assignment.
 */
using uStorage.Data;

namespace uStorage.Command
{
    public class Safe_SetProperties : BaseCommand
    {
        public Safe_SetProperties(Safe safe, string name, string password, bool visibility) : base(null)
        {
            InputParam = new() { safe.ObjID, name, password, visibility };
        }

        internal override void Exec()
        {
            Safe(InputParam[0]).Name = (string)InputParam[1];
            Safe(InputParam[0]).Pass = (string)InputParam[2];
            Safe(InputParam[0]).visible = (bool)InputParam[3];
        }
    }
}
