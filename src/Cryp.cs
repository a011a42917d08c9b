/// <summary>
/// Encrypt forwards to XOREncryptionDecryption.Encode; Decrypt returns the fallback defaut whenever
/// Decode yields an empty string.
/// </summary>
public class Cryp 
{
	public static string Encrypt(string data, string password)
	{
		return XOREncryptionDecryption.Encode(data, password);
	}

	public static string Decrypt(string data, string password, string defaut)
	{
		string decodedData = XOREncryptionDecryption.Decode(data, password);
		if (decodedData != string.Empty)
		{
			return decodedData;
		}

		return defaut;
	}
}
