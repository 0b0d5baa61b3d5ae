/*
 * Masks text for anonymization, one character at a time. Each uppercase ASCII letter becomes 'X',
 * each lowercase one 'x' and each digit '1'. Every other UTF-16 code unit is copied, so the output
 * keeps the input's length and punctuation.
 */
namespace AIM.StringEncoding
{
    public class AnonymousEncoding : IEncoding
    {
        public AnonymousEncoding()
        {
        }

        public string Encode(string plainText)
        {
            int[] _inputArray = EncodingHelper.ConvertStringToIntArray(plainText);
            int[] _tmpEncodedResult = new int[_inputArray.Length];
            for (int i = 0; i < _inputArray.Length; i++)
            {
                // The ranges are ASCII codes: 65–90 is A–Z, 97–122 is a–z and 48–57 is 0–9. For
                // example, "Ab-9" becomes "Xx-1".
                if (_inputArray[i] >= 65 && _inputArray[i] <= 90)
                {
                    _tmpEncodedResult[i] = 88;
                }
                else if (_inputArray[i] >= 97 && _inputArray[i] <= 122)
                {
                    _tmpEncodedResult[i] = 120;
                }
                else if (_inputArray[i] >= 48 && _inputArray[i] <= 57)
                {
                    _tmpEncodedResult[i] = 49;
                }
                else
                {
                    _tmpEncodedResult[i] = _inputArray[i];
                }
            }

            return EncodingHelper.ConvertIntArrayToString(_tmpEncodedResult);
        }
    }
}
