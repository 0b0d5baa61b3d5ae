/*
 * Encrypts a date written in one of several formats and writes the result back as a date in the
 * same format. Encode tries the format strings, which are the dictionary keys, in order. It turns
 * the first match into a count of days since 1001-01-01 and encrypts that count with BPS over 0 to
 * _daysMax. It then formats the start date plus the encrypted count with the same format. A key
 * passed to ApplyEncryptionKey goes to the block cipher inside _bps, so it applies to later Encode
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BPS_FPEncryption;

namespace AIM.StringEncoding
{
    public class FPDateEncryption : IEncoding
    {
        private Dictionary<string, string> _dateFormats;

        public Dictionary<string, string> DateFormats
        {
            get { return _dateFormats; }
            set { _dateFormats = value; }
        }

        private IBlockCipher _blockCipher;
        private BPS _bps;
        private DateTime _dateBegin;
        private DateTime _dateEnd;
        private long _elapsedMaxTicks;
        private TimeSpan _timeSpanMax;
        private int _daysMax;

        public FPDateEncryption(Dictionary<string, string> dateFormats)
        {
            this.DateFormats = dateFormats;
            _blockCipher = new AES();
            _bps = new BPS(_blockCipher);
            _dateBegin = new DateTime(1001, 1, 1);
            _dateEnd = DateTime.MaxValue;
            // _daysMax is the whole number of days from the start date to DateTime.MaxValue. It
            // serves as the upper bound passed to the cipher.
            _elapsedMaxTicks = _dateEnd.Ticks - _dateBegin.Ticks;

            _timeSpanMax = TimeSpan.FromTicks(_elapsedMaxTicks);
            _daysMax = _timeSpanMax.Days;
        }

        public void ApplyEncryptionKey(byte[] key, uint keySize)
        {
            this._bps.BlockCipher.ApplyKey(key, keySize);
        }

        public string Encode(string plainText)
        {

            // If no format parses the input, the input is returned unchanged.
            string _result = plainText;
            DateTimeOffset _outParsedDateTime;

            foreach (KeyValuePair<string, string> _dateFormat in _dateFormats)
            {
                if (DateTimeOffset.TryParseExact
                    (
                        plainText,
                        _dateFormat.Key,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.AllowWhiteSpaces,
                        out _outParsedDateTime
                    ))
                {

                    // Only the date part is kept, so the encrypted date falls at midnight and any
                    // time fields in the format print midnight.
                    DateTime _dayResult = new DateTime(_outParsedDateTime.Year, _outParsedDateTime.Month, _outParsedDateTime.Day);
                    TimeSpan _dateTimeResult = TimeSpan.FromTicks(_dayResult.Ticks - _dateBegin.Ticks);
                    int _dateInDays = _dateTimeResult.Days;
                    ulong _resultEncryptedValue = _bps.INTFPE_Encrypt((ulong)_dateInDays, 0, (ulong)_daysMax);

                    _result = _dateBegin.AddDays(_resultEncryptedValue).ToString(_dateFormat.Key, CultureInfo.InvariantCulture);

                    //Test if the orig value contains a time component
                    if (plainText.IndexOf(":") >= 0 && plainText.IndexOf(' ') >= 0)
                    {
                        break;
                    }
                    else
                    {
                        _result = _result.Replace(" ", "").Replace(":", "");
                        break;
                    }

                }
            }

            return _result;
        }
    }
}
