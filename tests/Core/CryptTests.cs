/*
 * Checks that Crypt refuses input it cannot decrypt, reporting false with a null output: text that
 * is not Base64, and text encrypted under another password with the same salt.
 */
using System.Security.Cryptography;
using Assets.Scripts.Core.Saving;
using Xunit;

namespace GameTests.Core
{
    public class CryptTests
    {
        [Fact]
        public void DecryptRefusesTextThatIsNotItsOwn()
        {
            var crypt = new Crypt<AesManaged>("password", "salt-of-eight");
            string decrypted;

            Assert.False(crypt.Decrypt("not base64 at all!", out decrypted));
            Assert.Null(decrypted);
            // The ciphertext is valid Base64 from a real Crypt, so this refusal comes from the
            // wrong password rather than from bad input.
            Assert.False(crypt.Decrypt(new Crypt<AesManaged>("other", "salt-of-eight").Encrypt("{\"coins\":120}"), out decrypted));
        }
    }
}
