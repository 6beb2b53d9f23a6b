using System.Security.Cryptography;
using Xunit;

namespace Valnoria.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void PasswordsEncryptedWithThePublicKeyDecryptWithThePrivateOne()
        {
            string publicKey, privateKey;
            using (RSACryptoServiceProvider keys = new RSACryptoServiceProvider(1024))
            {
                publicKey = keys.ToXmlString(false);
                privateKey = keys.ToXmlString(true);
            }
            // Longer than one block of a 1024 bit key.
            string password = new string('p', 150) + "-é";
            string encrypted;
            using (Valnoria.Utils.Cryptography.RSA rsa = new Valnoria.Utils.Cryptography.RSA())
                encrypted = rsa.EncryptString(password, 1024, publicKey);
            Assert.NotEqual(password, encrypted);

            using (Valnoria.Utils.Cryptography.RSA rsa = new Valnoria.Utils.Cryptography.RSA())
            {
                Assert.Equal(password, rsa.DecryptString(encrypted, 1024, privateKey));
                // The login treats a text that does not decrypt as a wrong password.
                Assert.Throws<CryptographicException>(() => rsa.DecryptString("not encrypted", 1024, privateKey));
            }
        }
    }
}
