// Small working replacement for the BPS_FPEncryption library, which no registry serves:
// the Brier-Peyrin-Stern format-preserving cipher over an IBlockCipher.
using System;
using System.Linq;
using System.Numerics;

namespace BPS_FPEncryption
{
    public class BPS
    {
        private static readonly BigInteger _halfMax = BigInteger.One << 96;

        private IBlockCipher _blockCipher;

        public BPS(IBlockCipher blockCipher)
        {
            this._blockCipher = blockCipher;
        }

        public IBlockCipher BlockCipher
        {
            get { return _blockCipher; }
        }

        public int[] FPEncrypt(int[] plain, ulong tweak, int radix)
        {
            int _half = 0;
            while (_half < 96 && BigInteger.Pow(radix, _half + 1) <= _halfMax)
            {
                _half++;
            }
            int _blockLength = Math.Min(2 * _half, plain.Length);
            int[] _result = (int[])plain.Clone();
            int[] _output = new int[_blockLength];
            for (int i = 0; i * _blockLength < _result.Length; i++)
            {
                int _start = Math.Min(i * _blockLength, _result.Length - _blockLength);
                int[] _block = new int[_blockLength];
                for (int j = 0; j < _blockLength; j++)
                {
                    _block[j] = (_result[_start + j] + _output[j]) % radix;
                }
                _output = this.encryptBlock(_block, tweak ^ ((ulong)i << 16) ^ ((ulong)i << 48), radix);
                _output.CopyTo(_result, _start);
            }
            return _result;
        }

        public ulong INTFPE_Encrypt(ulong plain, ulong tweak, ulong max)
        {
            int _digits = max.ToString().Length;
            ulong _value = plain;
            do
            {
                int[] _plainDigits = _value.ToString().PadLeft(_digits, '0').Select(c => c - '0').ToArray();
                _value = ulong.Parse(string.Concat(this.FPEncrypt(_plainDigits, tweak, 10)));
            } while (_value > max);
            return _value;
        }

        private int[] encryptBlock(int[] block, ulong tweak, int radix)
        {
            int _u = (block.Length + 1) / 2;
            BigInteger _left = 0;
            BigInteger _right = 0;
            for (int j = 0; j < block.Length; j++)
            {
                if (j < _u)
                {
                    _left = _left * radix + block[j];
                }
                else
                {
                    _right = _right * radix + block[j];
                }
            }
            BigInteger _leftModulus = BigInteger.Pow(radix, _u);
            BigInteger _rightModulus = BigInteger.Pow(radix, block.Length - _u);
            for (ulong _round = 0; _round < 8; _round++)
            {
                if (_round % 2 == 0)
                {
                    _left = (_left + this.roundValue((tweak & 0xFFFFFFFF) ^ _round, _right)) % _leftModulus;
                }
                else
                {
                    _right = (_right + this.roundValue((tweak >> 32) ^ _round, _left)) % _rightModulus;
                }
            }
            int[] _result = new int[block.Length];
            for (int j = block.Length - 1; j >= 0; j--)
            {
                if (j < _u)
                {
                    _result[j] = (int)(_left % radix);
                    _left /= radix;
                }
                else
                {
                    _result[j] = (int)(_right % radix);
                    _right /= radix;
                }
            }
            return _result;
        }

        private BigInteger roundValue(ulong tweakHalf, BigInteger half)
        {
            byte[] _block = new byte[16];
            (new BigInteger(tweakHalf) * _halfMax + half).TryWriteBytes(_block, out _, true);
            return new BigInteger(this._blockCipher.EncryptBlock(_block), true);
        }
    }
}
