/*
 * Encrypts the characters of a string that belong to a CharacterRange and copies all other
 * characters unchanged. encodeFragments splits the input into alternating runs of in-range and
 * out-of-range characters. Each in-range run is turned into ranks, encrypted by BPS with the range
 * size as base, and mapped back to characters. Other runs are yielded as they are, and Encode
 * joins the fragments in order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BPS_FPEncryption;

namespace AIM.StringEncoding
{
    public class FPEncryption : IEncoding
    {
        private CharacterRange _charRange;
        private BPS _bps;

        public FPEncryption(CharacterRange CHR, byte[] KEY)
        {
            this._charRange = CHR;

            // Builds AES from KEY with a key size of 128. The other constructor creates AES
            // without a key, which ApplyEncryptionKey can set later.
            IBlockCipher _blockCipher = new AES(KEY, 128);
            _bps = new BPS(_blockCipher);
        }

        public FPEncryption(CharacterRange CHR)
        {
            this._charRange = CHR;

            IBlockCipher _blockCipher = new AES();
            _bps = new BPS(_blockCipher);
        }

        public void ApplyEncryptionKey(byte[] key, uint keySize)
        {
            this._bps.BlockCipher.ApplyKey(key, keySize);
        }

        public string Encode(string plainText)
        {
            StringBuilder _encryptedText = new StringBuilder();

            foreach (var _item in encodeFragments(plainText))
            {
                _encryptedText.Append(_item);
            }
            return _encryptedText.ToString();
        }

        /// <summary>
        /// This runs lazily as an iterator, so nothing is encrypted until the sequence is
        /// enumerated. Tracing range a–z (base 26) with "ab-c": ranks 0 and 1 are collected. '-' is
        /// a transition, so the encrypted "ab" run is yielded and the loop steps back. '-' is then
        /// buffered. 'c' yields "-", and the loop end yields the encrypted "c".
        /// </summary>
        public IEnumerable<string> encodeFragments(string plainText)
        {
            int[] _encodingArray = EncodingHelper.ConvertStringToIntArray(plainText);
            List<int> _resultList = new List<int>();
            StringBuilder _resultStringSb = new StringBuilder();
            // Null means no character has been seen yet, so the first character never counts as a
            // transition.
            bool? _previousIsEncodable = null;
            for (int i = 0; i < _encodingArray.Length; i++)
            {
                bool _isEncodable;
                int _baseResult;
                if (_charRange.RankedCharacters.TryGetBySecond(_encodingArray[i], out _baseResult))
                { _isEncodable = true; }
                else { _isEncodable = false; }

                //detects transition between encodable/unencodable fragments
                if (_previousIsEncodable == null || _previousIsEncodable == _isEncodable)
                {
                    // while the character is in the range continue adding its rank to the resultlist
                    // else append the nonencodable char to _resultStringSb
                    if (_isEncodable == true)
                    {
                        _resultList.Add(_baseResult);
                    }
                    else
                    {
                        _resultStringSb.Append((char)_encodingArray[i]);
                    }

                }
                else
                {
                    // on a transition the finished fragment is written out and
                    // the current character is processed again
                    i = i - 1;

                    if (_previousIsEncodable == true)
                    {
                        int _base = _charRange.ReturnBase();
                        int[] _encodingResultText = _bps.FPEncrypt(_resultList.ToArray(), 0, _base);
                        _resultList.Clear();
                        // The flag is set here because continue skips the update at the end of the
                        // loop. Without it, the stepped-back character would trigger the same
                        // transition again without end.
                        _previousIsEncodable = _isEncodable;
                        yield return EncodingHelper.ConvertIntArrayToString(_encodingResultText, _charRange);
                        continue;
                    }
                    else
                    {
                        string _output = _resultStringSb.ToString();
                        _resultStringSb.Clear();
                        _previousIsEncodable = _isEncodable;
                        yield return _output;
                        continue;
                    }
                }

                _previousIsEncodable = _isEncodable;
            }

            //analysis on remainder that didnt hit the switch
            if (_previousIsEncodable == true)
            {
                int _base = _charRange.ReturnBase();
                int[] _encodingResultText = _bps.FPEncrypt(_resultList.ToArray(), 0, _base);
                _resultList.Clear();
                yield return EncodingHelper.ConvertIntArrayToString(_encodingResultText, _charRange);
            }
            else
            {
                // For empty input the flag is still null, so this branch yields one empty string.
                string _output = _resultStringSb.ToString();
                _resultStringSb.Clear();
                yield return _output;
            }
        }

    }

}
