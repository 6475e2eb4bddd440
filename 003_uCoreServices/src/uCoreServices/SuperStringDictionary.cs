/*
 * Wraps a string-keyed Dictionary, exposing add, remove and lookup for values of any type T.
 */
using System.Collections.Generic;

namespace uCoreServices
{
    public class SuperStringDictionary<T>
    {
        private Dictionary<string, T> _StringDictionary;

        public SuperStringDictionary() {
            _StringDictionary = new Dictionary<string, T>();
        }


        public void AddPair(string key, T value)
        {
            // Dictionary.Add throws ArgumentException when the key is already present.
            this._StringDictionary.Add(key, value);
        }


        /// <summary>
        /// Deletes pair with the key
        /// </summary>
        public void DeleteByKey(string key)
        {
            // Removing a key that is absent does nothing.
            this._StringDictionary.Remove(key);
        }


        /// <summary>
        /// Returns value by the key
        /// </summary>
        public T GetValueByKey(string key)
        {
            T item = default(T);

            // The indexer throws KeyNotFoundException for an absent key, so default(T) is never
            // returned.
            item = this._StringDictionary[key];

            return item;
        }
    }
}
