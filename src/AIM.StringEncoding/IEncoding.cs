/*
 * Common contract for the encoders: each maps one input string to an encoded string.
 */
namespace AIM.StringEncoding
{
    public interface IEncoding
    {
        string Encode(string input);
    }
}
