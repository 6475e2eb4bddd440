/*
 * Event data for import progress: the total count, the current item number and the last imported
 * object. The constructor fills all three, but the fields stay writable.
 */
using System;

namespace uCoreServices
{
	public class ImportEventArgs : EventArgs
	{
		public int MaxSize;
		public int CurrentItemNum;
		public object LastImportedObject;

		public ImportEventArgs( int maxSize, int currentItenNum, object lastImportedObject )
		{
			this.MaxSize = maxSize;
			this.CurrentItemNum = currentItenNum;
			this.LastImportedObject = lastImportedObject;
		}
	}
}
