/*
 * Runs each command-line argument through three encodings in turn (masking, format-preserving
 * encryption over ASCII letters and digits, and date encryption over three date formats) and
 * prints each result after the encoding's class name. Both encryptions use the same 16-byte key.
 * The character encryption receives it in its constructor, while the date encryption receives it
 * through ApplyEncryptionKey before first use.
 */
using System;
using System.Collections.Generic;
using AIM.StringEncoding;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            byte[] _key = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
            CharacterRange _range = new CharacterRange();
            _range.AddRange('a', 'z');
            _range.AddRange('A', 'Z');
            _range.AddRange('0', '9');
            FPDateEncryption _dateEncryption = new FPDateEncryption(new Dictionary<string, string>
            {
                { "yyyy-MM-dd", "" },
                { "dd/MM/yyyy", "" },
                { "yyyy-MM-dd HH:mm", "" }
            });
            _dateEncryption.ApplyEncryptionKey(_key, 128);
            IEncoding[] _encodings = { new AnonymousEncoding(), new FPEncryption(_range, _key), _dateEncryption };

            foreach (string _arg in args)
            {
                foreach (IEncoding _encoding in _encodings)
                {
                    // Output is grouped by argument, so all three encodings of one argument print
                    // before the next argument. With no arguments nothing is printed.
                    Console.WriteLine(_encoding.GetType().Name + ": " + _encoding.Encode(_arg));
                }
            }
        }
    }
}
