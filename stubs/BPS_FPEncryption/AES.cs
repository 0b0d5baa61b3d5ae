// Small working replacement for the BPS_FPEncryption library, which no registry serves.
using System.Security.Cryptography;

namespace BPS_FPEncryption
{
    public class AES : IBlockCipher
    {
        private Aes _aes = Aes.Create();

        public AES()
        {
        }

        public AES(byte[] key, uint keySize)
        {
            this.ApplyKey(key, keySize);
        }

        public void ApplyKey(byte[] key, uint keySize)
        {
            this._aes.Key = key[..(int)(keySize / 8)];
        }

        public byte[] EncryptBlock(byte[] block)
        {
            return this._aes.EncryptEcb(block, PaddingMode.None);
        }
    }
}
