/*
 * Hands out pooled memory streams from a single RecyclableMemoryStreamManager, held by one
 * process-wide instance built when the type is initialized.
 */
using Microsoft.IO;
using System.IO;
using System.Runtime;

namespace Calretec.Platform.Memory
{
    public class Manager{

        private RecyclableMemoryStreamManager _manager;

        /// <summary>
        /// Private, so Instance is the only object.
        /// </summary>
        Manager()
        {
            _manager = new RecyclableMemoryStreamManager();
        }

        static Manager _instance = new Manager();

        public static Manager Instance { get { return _instance; } }

        public MemoryStream GetStream()
        {
            return _manager.GetStream();;
        }
    }
}
