using uStorage.Data;

namespace uStorage
{
    public partial class InstanceExecutor
    {
        /// <summary>
        /// The object with this id as T, or null when there is none or it is of another type.
        /// </summary>
        public T Obj<T>(int id) where T : DbBase => ObjectNullable(id) as T;
    }
}
