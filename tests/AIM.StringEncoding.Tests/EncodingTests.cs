/*
 * These xUnit tests check the encodings from outside, and all encryptions share one 16-byte key.
 * They cover masking output for a sample string, and format-preserving encryption keeping length
 * and unranged characters. They also check that keying by constructor and by ApplyEncryptionKey
 * agree, that input longer than a block is enciphered, and that two-digit inputs map one-to-one.
 * The remaining checks are that CharacterRange rejects overlaps and that date encryption handles
 * several formats, passes non-dates through and ignores the current culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

namespace AIM.StringEncoding.Tests
{
    public class EncodingTests
    {
        /// <summary>
        /// The key is static and shared by every test, and its 16 bytes match the 128-bit key size
        /// passed to ApplyEncryptionKey.
        /// </summary>
        private static readonly byte[] _key = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();

        /// <summary>
        /// Each call returns a new range, so separate FPEncryption instances never share one
        /// CharacterRange object.
        /// </summary>
        private static CharacterRange alphanumeric()
        {
            CharacterRange _range = new CharacterRange();
            _range.AddRange('a', 'z');
            _range.AddRange('A', 'Z');
            _range.AddRange('0', '9');
            return _range;
        }

        [Fact]
        public void AnonymousEncodingMasksLettersAndDigits()
        {
            IEncoding _encoding = new AnonymousEncoding();

            // The expected text shows upper-case letters become X, lower-case letters become x and
            // digits become 1, while spaces and punctuation stay put and the length is kept.
            Assert.Equal("Xxxx Xxx, 1111!", _encoding.Encode("Jane Doe, 1985!"));
        }

        [Fact]
        public void FPEncryptionKeepsFormatAndOnlyEnciphersTheRange()
        {
            string _plain = "Jane Doe, 1985!";
            string _result = new FPEncryption(alphanumeric(), _key).Encode(_plain);

            Assert.Equal(_plain.Length, _result.Length);
            Assert.NotEqual(_plain, _result);
            // The loop checks each position: a letter or digit must stay a letter or digit, though
            // not necessarily the same kind. Anything else, here the spaces, comma and exclamation
            // mark, must be copied unchanged.
            for (int i = 0; i < _plain.Length; i++)
            {
                Assert.Equal(char.IsAsciiLetterOrDigit(_plain[i]), char.IsAsciiLetterOrDigit(_result[i]));
                if (!char.IsAsciiLetterOrDigit(_plain[i]))
                {
                    Assert.Equal(_plain[i], _result[i]);
                }
            }
        }

        [Fact]
        public void FPEncryptionAppliedKeyMatchesConstructorKey()
        {
            FPEncryption _applied = new FPEncryption(alphanumeric());
            _applied.ApplyEncryptionKey(_key, 128);
            FPEncryption _other = new FPEncryption(alphanumeric());
            _other.ApplyEncryptionKey(new byte[16], 128);

            // Keys given through the constructor or through ApplyEncryptionKey with size 128 must
            // give the same ciphertext. A different applied key must give a different ciphertext,
            // which shows the key really reaches the cipher.
            Assert.Equal(new FPEncryption(alphanumeric(), _key).Encode("Jane Doe"), _applied.Encode("Jane Doe"));
            Assert.NotEqual(_applied.Encode("Jane Doe"), _other.Encode("Jane Doe"));
        }

        [Fact]
        public void FPEncryptionEnciphersFragmentsLongerThanOneBlock()
        {
            string _plain = new string('a', 80);
            string _result = new FPEncryption(alphanumeric(), _key).Encode(_plain);

            Assert.Equal(80, _result.Length);
            Assert.True(_result.All(char.IsAsciiLetterOrDigit));
            // The input repeats one character throughout, and only the part past position 64 is
            // compared. An encoding that enciphered just a leading chunk and copied the rest would
            // fail here.
            Assert.NotEqual(_plain.Substring(64), _result.Substring(64));
        }

        [Fact]
        public void FPEncryptionIsOneToOneOverTwoDigits()
        {
            CharacterRange _digits = new CharacterRange();
            _digits.AddRange('0', '9');
            FPEncryption _encryption = new FPEncryption(_digits, _key);

            // All 100 strings from 00 to 99 are encoded. A set of 100 distinct two-digit outputs
            // shows the cipher permutes this domain, which decryption needs.
            HashSet<string> _results = new HashSet<string>(Enumerable.Range(0, 100).Select(i => _encryption.Encode(i.ToString("00"))));

            Assert.Equal(100, _results.Count);
            Assert.All(_results, r => Assert.True(r.Length == 2 && r.All(char.IsAsciiDigit)));
        }

        [Fact]
        public void CharacterRangeRejectsOverlappingRange()
        {
            CharacterRange _range = new CharacterRange();
            _range.AddRange('a', 'z');

            // A range nested inside one already added, here x to z within a to z, must throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => _range.AddRange('x', 'z'));
        }

        [Fact]
        public void FPDateEncryptionEnciphersDatesAndPassesOtherText()
        {
            FPDateEncryption _encryption = new FPDateEncryption(new Dictionary<string, string> { { "yyyy-MM-dd", "" }, { "yyyy-MM-dd HH:mm", "" }, { "dd/MM/yyyy", "" } });
            _encryption.ApplyEncryptionKey(_key, 128);

            string _date = _encryption.Encode("1985-07-14");
            // ParseExact throws, and so fails the test, unless the result keeps the yyyy-MM-dd
            // layout. The result must also differ from the input and fall between 1 January 1001
            // and DateTime.MaxValue.
            DateTime _parsed = DateTime.ParseExact(_date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            Assert.NotEqual("1985-07-14", _date);
            Assert.InRange(_parsed, new DateTime(1001, 1, 1), DateTime.MaxValue);
            Assert.NotEqual(_encryption.Encode("1884-02-27"), _encryption.Encode("2020-03-01"));
            // This input only passes if the output parses back as yyyy-MM-dd HH:mm.
            DateTime.ParseExact(_encryption.Encode("1985-07-14 10:30"), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            // Text that matches none of the configured formats must come back unchanged.
            Assert.Equal("not a date", _encryption.Encode("not a date"));

            CultureInfo _culture = CultureInfo.CurrentCulture;
            // The dd/MM/yyyy input is encoded under the German culture, and the original culture
            // is restored before parsing. The output must still parse with the invariant culture,
            // so the encoding must not follow the current culture's date rules.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            string _germanResult = _encryption.Encode("14/07/1985");
            CultureInfo.CurrentCulture = _culture;
            DateTime.ParseExact(_germanResult, "dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
    }
}
