using System;
using System.Text;

/// <summary>
/// Save-data encoding: the text's UTF-8 bytes XORed with the password's, carried as Base64.
/// </summary>
public static class XOREncryptionDecryption
{
	public static string Encode(string aData, string aPassword)
	{
		return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(aData), aPassword));
	}

	/// <summary>
	/// Data that is not Base64 gives string.Empty.
	/// </summary>
	public static string Decode(string aData, string aPassword)
	{
		try
		{
			return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(aData), aPassword));
		}
		catch (FormatException)
		{
			return string.Empty;
		}
	}

	private static byte[] Xor(byte[] aBytes, string aPassword)
	{
		byte[] key = Encoding.UTF8.GetBytes(aPassword);
		for (int i = 0; i < aBytes.Length; i++)
		{
			aBytes[i] ^= key[i % key.Length];
		}
		return aBytes;
	}
}
