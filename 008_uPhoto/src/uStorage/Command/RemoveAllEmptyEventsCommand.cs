using System.Linq;
using uStorage.Data;

namespace uStorage.Command
{
    /// <summary>
    /// Library cleaning (Calretec.UI.Controller.Library.OnRemoveEmptyEventsClick): every event that
    /// holds no photo leaves the library's event set.
    /// </summary>
    public class RemoveAllEmptyEventsCommand : BaseCommand
    {
        public RemoveAllEmptyEventsCommand() : base(null)
        {
        }

        internal override void Exec()
        {
            foreach (Event e in Executor.EventSet_Events(Executor.EventsSet).ToList())
            {
                if (Executor.PictureFileParent_Files(e).Count == 0)
                    Executor.Logic.EventSet_RemoveEvent(e);
            }
        }
    }
}
