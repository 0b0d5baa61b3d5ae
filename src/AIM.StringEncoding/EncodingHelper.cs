/*
 * Converts between strings and arrays of UTF-16 code values. It also maps arrays of alphabet ranks
 * back to the characters that a CharacterRange assigns to them.
 */
using System;
using System.Linq;
using System.Text;

namespace AIM.StringEncoding
{
    internal sealed class EncodingHelper
    {
        internal static int[] ConvertStringToIntArray(string inputString)
        {
            char[] _tmpArray = inputString.ToCharArray();
            int[] _intArrayResult = new int[_tmpArray.Length];
            for (int i = 0; i < _tmpArray.Length; i++)
            {
                // Each char becomes its UTF-16 code unit, so a surrogate pair yields two entries.
                _intArrayResult[i] = Convert.ToInt32(_tmpArray[i]);
            }
            return _intArrayResult;
        }

        internal static string ConvertIntArrayToString(int[] encodedResult)
        {
            char[] _tmpCharResult = new char[encodedResult.Length];
            for (int i = 0; i < encodedResult.Length; i++)
            {
                // Convert.ToChar throws OverflowException for values outside 0–65535.
                _tmpCharResult[i] = Convert.ToChar(encodedResult[i]);
            }
            return new String(_tmpCharResult);
        }

        internal static string ConvertIntArrayToString(int[] encrypted, CharacterRange _charRange)
        {
            StringBuilder _asChrSb = new StringBuilder();

            for (int i = 0; i < encrypted.Length; i++)
            {
                int _charResult;
                // Looks up each rank in the rank-to-character map. For example, in an a–z range,
                // rank 2 appends 'c'.
                _charRange.RankedCharacters.TryGetByFirst(encrypted[i], out _charResult);
                _asChrSb.Append((char)_charResult);
            }
            return _asChrSb.ToString();
        }
    }
}
