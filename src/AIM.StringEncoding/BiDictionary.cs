/*
 * Keeps a one-to-one mapping in two dictionaries, one for each direction, so lookups work from
 * either side. Add is the only method that writes, and it keeps both dictionaries in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AIM.StringEncoding
{
    class BiDictionary<TFirst, TSecond>
    {
        IDictionary<TFirst, TSecond> firstToSecond = new Dictionary<TFirst, TSecond>();
        IDictionary<TSecond, TFirst> secondToFirst = new Dictionary<TSecond, TFirst>();

        public void Add(TFirst first, TSecond second)
        {
            // Both sides are checked before either insert, so a duplicate on either side throws
            // and leaves both maps unchanged.
            if (firstToSecond.ContainsKey(first) ||
                secondToFirst.ContainsKey(second))
            {
                throw new ArgumentException("Duplicate TFirst or TSecond when adding to BiDictionary<TFirst, TSecond>");
            }
            firstToSecond.Add(first, second);
            secondToFirst.Add(second, first);
        }

        public bool TryGetByFirst(TFirst first, out TSecond second)
        {
            return firstToSecond.TryGetValue(first, out second);
        }

        public bool TryGetBySecond(TSecond second, out TFirst first)
        {
            return secondToFirst.TryGetValue(second, out first);
        }

        public int Count()
        {
            return firstToSecond.Count;
        }

        public TFirst MaxKeyByFirst()
        {
            // LINQ Max throws on an empty set of int keys, which is why CharacterRange checks
            // Count() before calling this.
            return firstToSecond.Keys.Max();
        }
    }
}
