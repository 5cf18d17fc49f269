using System.IO;
using System.Linq;
using System.Text;
using UMappe.Entities;
using UMappe.Persistence.Repositories;
using Xunit;

namespace Unterschriftenmappe.Tests.Services.Persistence
{
    /// <summary>
    /// The database is encrypted with the app password: the login opens it only with that password, ChangeKey re-encrypts it.
    /// </summary>
    public class EncryptedDatabaseTests
    {
        [Fact]
        public void OnlyTheAppPasswordOpensTheDatabase()
        {
            using (var env = new ServiceTestEnvironment())
            {
                Assert.False(env.Context.HasDataStore);
                Assert.True(env.Context.Login("erstes-Passwort"));
                new BankCodeEntityRepository(env.Context).Add(new BankCodeEntity { BankCode = "37050198" });
                env.Context.Logout();

                string file = Directory.GetFiles(env.Folder).Single();
                Assert.True(env.Context.HasDataStore);
                Assert.DoesNotContain("SQLite format 3", Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 16));
                Assert.False(env.Context.Login("falsches-Passwort"));
                Assert.True(env.Context.Login("erstes-Passwort"));
                Assert.Equal("37050198", new BankCodeEntityRepository(env.Context).Load(b => true).Single().BankCode);

                Assert.True(env.Context.ChangeKey("zweites-Passwort"));
                env.Context.Logout();
                Assert.False(env.Context.Login("erstes-Passwort"));
                Assert.True(env.Context.Login("zweites-Passwort"));
                Assert.Equal(1, new BankCodeEntityRepository(env.Context).CountAllEntities());
            }
        }
    }
}
