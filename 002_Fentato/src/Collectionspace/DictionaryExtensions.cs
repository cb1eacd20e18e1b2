using System;
using System.Collections.Generic;

namespace Fentato.Collectionspace
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// A new dictionary with the same keys and a clone of each value, so editing the copy's
        /// values leaves the original's alone.
        /// </summary>
        public static Dictionary<TKey, TValue> CloneDictionaryCloningValues<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
            where TValue : ICloneable
        {
            var clone = new Dictionary<TKey, TValue>(dictionary.Count, dictionary.Comparer);
            foreach (var pair in dictionary)
            {
                clone.Add(pair.Key, (TValue)pair.Value.Clone());
            }

            return clone;
        }
    }
}
