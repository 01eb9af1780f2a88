// Stand-ins for the game's crypto helpers. MD5Wrapper gives a real lower-case hex MD5 digest.
// AES.Decrypt refuses: the game data it would open is hidden on purpose and no decoder for it is
// written here.
using System;
using System.Security.Cryptography;
using System.Text;

public static class MD5Wrapper
{
    public static string Md5Sum(string text)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }
}

public static class AES
{
    public static byte[] Decrypt(byte[] data, string key)
    {
        throw new NotSupportedException("The game data is hidden and has no decoder here.");
    }
}
