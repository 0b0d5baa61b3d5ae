// Small working replacement for the BPS_FPEncryption library, which no registry serves.
namespace BPS_FPEncryption
{
    public interface IBlockCipher
    {
        void ApplyKey(byte[] key, uint keySize);

        byte[] EncryptBlock(byte[] block);
    }
}
