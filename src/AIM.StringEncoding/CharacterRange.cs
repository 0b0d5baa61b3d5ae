/*
 * Numbers the characters of each added range from 0 upward. ReturnBase gives the size of that
 * alphabet, which the encryption uses as its base.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AIM.StringEncoding
{
    public class CharacterRange
    {
        HashSet<int> _values = new HashSet<int>();

        internal BiDictionary<int, int> RankedCharacters = new BiDictionary<int,int>();

        public CharacterRange()
        {

        }

        public void AddRange(int min, int max)
        {

            int _rank = 0;
            if (RankedCharacters.Count() > 0)
            {
                // Ranks continue past the highest existing one: AddRange(97,122) then
                // AddRange(48,57) gives ranks 0–25, then 26–35. A character that is already
                // present makes Add throw.
                _rank = RankedCharacters.MaxKeyByFirst() + 1;
            }

            int i = min;
            // Because this is a do-while loop, a min above max still adds min once.
            do
            {
                RankedCharacters.Add(_rank, i);
                _rank++;
                i++;
            } while (i < max + 1);
        }

        public int ReturnBase()
        {
            return RankedCharacters.Count();
        }
    }
}
