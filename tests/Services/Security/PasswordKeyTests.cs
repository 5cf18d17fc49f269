using System.Linq;
using UMappe.Models;
using UMappe.Services.Manager;
using UMappe.Services.Security;
using Xunit;

namespace Unterschriftenmappe.Tests.Services.Security
{
    /// <summary>
    /// Key derivation and password check: KeyManager stores the key derived from a password, Authenticator checks passwords against it.
    /// </summary>
    public class PasswordKeyTests
    {
        [Fact]
        public void AuthenticatorAcceptsTheStoredPasswordAndRejectsAnother()
        {
            var storage = new UMappe.Services.Security.SecureVaultStorage.UMappeSecureStorage(new MemorySecureStorage());
            var keyManager = new KeyManager(storage);
            var authenticator = new Authenticator(storage);

            Assert.True(keyManager.InitializeAuthPassword("Geheim-123"));
            Assert.True(keyManager.HasAuthPasswordBeenInitialized());
            Assert.False(keyManager.HasSignPasswordBeenInitialized());

            Assert.True(authenticator.Authenticate("Geheim-123", KeyType.AuthenticationPasswordKey, out DerivedKey key));
            DerivedKey stored = storage.LoadAesKey(KeyType.AuthenticationPasswordKey);
            Assert.Equal(stored.Key, key.Key);
            Assert.Equal(32, key.Key.Length);

            Assert.False(authenticator.Authenticate("Geheim-124", KeyType.AuthenticationPasswordKey, out DerivedKey wrong));
            Assert.Null(wrong);
            Assert.False(authenticator.Authenticate("Geheim-123", KeyType.SignaturePasswordKey, out _));
        }

        [Fact]
        public void AnInitializedPasswordIsNotReplaced()
        {
            var storage = new UMappe.Services.Security.SecureVaultStorage.UMappeSecureStorage(new MemorySecureStorage());
            var keyManager = new KeyManager(storage);

            Assert.True(keyManager.InitializeSignPassword("erstes"));
            Assert.False(keyManager.InitializeSignPassword("zweites"));

            var authenticator = new Authenticator(storage);
            Assert.True(authenticator.Authenticate("erstes", KeyType.SignaturePasswordKey, out _));
            Assert.False(authenticator.Authenticate("zweites", KeyType.SignaturePasswordKey, out _));
        }

        [Fact]
        public void DerivationDependsOnPasswordAndSaltOnly()
        {
            DerivedKey first = KeyDerivator.Derive("Passwort");
            DerivedKey again = KeyDerivator.Derive("Passwort", first.Salt);
            DerivedKey otherSalt = KeyDerivator.Derive("Passwort");

            Assert.Equal(16, first.Salt.Length);
            Assert.Equal(first.Key, again.Key);
            Assert.Equal(first.Tag, again.Tag);
            Assert.False(first.Key.SequenceEqual(otherSalt.Key));
        }
    }
}
