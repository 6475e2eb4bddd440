/*
 * Carries import progress: the total, the current item number and the last imported object, stored
 * exactly as the constructor receives them.
 */
namespace uCoreServices
{
    public class ImportEventArgs
    {
        public int MaxSize;
        public int CurrentItemNum;
        public object LastImportedObject;
        public ImportEventArgs(int maxSize, int currentItenNum,object lastImportedObject)
        {
            MaxSize = maxSize;
            CurrentItemNum = currentItenNum;
            LastImportedObject = lastImportedObject;
        }
    }
}
