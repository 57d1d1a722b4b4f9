using System.Security.Cryptography;
using System.Text;

// A stable hash of a PlayerPrefs key, so that keys can't be read and edited by hand.
public class GRHash
{
    /// <summary>
    /// The same key always gives the same 32-character lowercase hex name.
    /// </summary>
    public static string GetHash(string key)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(key));
        return System.Convert.ToHexString(hash).ToLowerInvariant();
    }
}
