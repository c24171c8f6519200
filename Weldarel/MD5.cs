using System.Text;

/// <summary>
/// MD5 of a string's UTF-8 bytes; GGMethod.Md5Sum turns the 16 bytes into the hex checksum that
/// the login server checks.
/// </summary>
public class MD5
{
	public static byte[] GetMd5Bytes(string strToEncrypt)
	{
		return System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
	}
}
