/*
 * Checks the PKCE helpers: hashing and unpadded base64url encoding must turn the verifier into its
 * challenge.
 */
using Calretec.BusinessLogic.GDataAPI;
using Xunit;

namespace uPhoto.Tests.Sharing
{
	public class GoogleAuthTests
	{
		[Fact]
		public void PkceChallengeIsTheUnpaddedBase64UrlSha256OfTheVerifier()
		{
			// The example verifier and challenge of RFC 7636, appendix B.
			Assert.Equal("E9Melhoa2OwvFrEMTJguCHaoeK1t8URWbuGJSstw-cM",
				GoogleAuth.base64urlencodeNoPadding(GoogleAuth.sha256("dBjftJeZ4CVP-mB92K27uhbUJU1p1r_wW1gFWFOEjXk")));
			// Two bytes give three characters with no padding, chosen so the output uses '-' and
			// '_' where plain Base64 uses '+' and '/'.
			Assert.Equal("-_8", GoogleAuth.base64urlencodeNoPadding(new byte[] { 0xFB, 0xFF }));

			string verifier = GoogleAuth.randomDataBase64url(32);
			// 32 random bytes are 256 bits, which take 43 six-bit characters without padding.
			Assert.Equal(43, verifier.Length);
			Assert.All(verifier, c => Assert.True(char.IsAsciiLetterOrDigit(c) || c == '-' || c == '_'));
		}
	}
}
