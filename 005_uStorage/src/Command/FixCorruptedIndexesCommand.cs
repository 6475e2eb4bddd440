/*
 * Two maintenance commands with no inputs. One repairs indexes and then links to missing files, in
 * that order; the other ensures a cover for every person returned by Faces_GetPersons, passing 0
 * where a face id goes.
 */
using uStorage.Data;

namespace uStorage.Command
{
    public class FixCorruptedIndexesCommand : BaseCommand
    {
        public FixCorruptedIndexesCommand() : base(null)
        {
            InputParam = null;
        }

        internal override void Exec()
        {
            Executor.FixCorruptedIndexesCommand();
            Executor.FixLinksToMissingFiles();
        }
    }

    public class FixPeopleCoversCommand : BaseCommand
    {
        public FixPeopleCoversCommand() : base(null)
        {
            InputParam = null;
        }

        internal override void Exec()
        {
            var persons = Executor.Faces_GetPersons();

            foreach (var p in persons)
            {
                Executor.Faces_PersonEnsureCover(p, 0);
            }
        }
    }
}
