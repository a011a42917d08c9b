/*
 * Checks that Cryp.Encrypt changes the text and that decrypting with the same password restores
 * it, and that input which is not Base64 yields the fallback.
 */
using Xunit;

public class CrypTests
{
	[Fact]
	public void EncryptThenDecrypt_WithSamePassword_GivesTextBack()
	{
		string saved = Cryp.Encrypt("coins=1200;car=AudiA4;ğü", "secret");
		Assert.NotEqual("coins=1200;car=AudiA4;ğü", saved);
		Assert.Equal("coins=1200;car=AudiA4;ğü", Cryp.Decrypt(saved, "secret", "fallback"));
	}

	[Fact]
	public void Decrypt_DataThatIsNotBase64_GivesFallback()
	{
		Assert.Equal("fallback", Cryp.Decrypt("not base64!", "secret", "fallback"));
	}
}
