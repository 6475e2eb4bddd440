/*
 * Captures a safe's ObjID and a flag; Exec resolves the safe from that id and sets visible.
 */
using uStorage.Data;

namespace uStorage.Command
{
    public class Safe_SetVisibility : BaseCommand
    {
        public Safe_SetVisibility(Safe safe, bool visible) : base(null)
        {
            InputParam = new() { safe.ObjID, visible };
        }

        internal override void Exec()
        {
            Safe(InputParam[0]).visible = (bool)InputParam[1];
        }
    }
}
