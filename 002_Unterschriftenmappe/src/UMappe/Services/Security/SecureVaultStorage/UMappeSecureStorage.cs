using System;
using Plugin.SecureStorage.Abstractions;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Services.Marshaller;

namespace UMappe.Services.Security.SecureVaultStorage
{
    /// <summary>
    /// Diese Klasse ist eine Kapsel um das Xamarin-Secure-Stroage.
    /// Mit dieser Klassen können platformunabhängig Keys und Passwort
    /// sicher verwaltet und gespeichert werden.
    /// </summary>
    public class UMappeSecureStorage : IUMappeSecureStorage
    {
        /// <summary>
        /// All reads, writes and deletes go through this instance; the class adds only key naming,
        /// Base64 encoding and AES for private user keys.
        /// </summary>
        private readonly ISecureStorage _secureStorage;

        /// <summary>
        /// Dieser Konstruktor inizialisiert die UMappe-SecureStorage-Instanz.
        /// </summary>
        /// <param name="secureStorage">Instanz des auszukapselnen SecureStorages.</param>
        public UMappeSecureStorage(ISecureStorage secureStorage)
        {
            _secureStorage = secureStorage;
        }

        private string Retrieve(string key)
        {
            // A missing entry yields an empty string, not null. Callers test with IsNullOrEmpty,
            // and the LoadFKP* methods pass the empty string on.
            return _secureStorage.HasKey(key) ? _secureStorage.GetValueForKey(key) : string.Empty;
        }

        private void Save(string key, string value)
        {
            _secureStorage.SaveValueWithKey(key, value);
        }

        private void Delete(string key)
        {
            _secureStorage.DeleteValueWithKey(key);
        }

        private string ConstructId(ContextEntity context, KeyType keyType)
        {
            // Stored entries are found only by this exact id format, e.g.
            // "<Url>_<HostId>_<PartnerId>_<UserId>_PrivateUserSignatureKey_" followed by "tag",
            // "salt" or "key". Changing separators or field order leaves existing entries
            // unreachable.
            return context.Url + "_" +
                   context.HostId + "_" +
                   context.PartnerId + "_" +
                   context.UserId + "_" +
                   keyType.ToString() + "_";
        }

        private string ConstructTagId(ContextEntity context, KeyType keyType)
        {
            return ConstructId(context, keyType) + "tag";
        }

        private string ConstructSaltId(ContextEntity context, KeyType keyType)
        {
            return ConstructId(context, keyType) + "salt";
        }

        private string ConstructDerivedKeyId(ContextEntity context, KeyType keyType)
        {
            return ConstructId(context, keyType) + "key";
        }

        private string ConstructTagId(KeyType keyType)
        {
            // The context-free ids ("<KeyType>_tag") form a separate namespace from the
            // per-account ids, so AES keys and user keys of the same KeyType never overwrite each
            // other.
            return keyType.ToString() + "_tag";
        }

        private string ConstructSaltId(KeyType keyType)
        {
            return keyType.ToString() + "_salt";
        }

        private string ConstructDerivedKeyId(KeyType keyType)
        {
            return keyType.ToString() + "_key";
        }

        private byte[] RetrieveDerivedKeyTag(KeyType keyType)
        {
            // Erstellen der KeyID für das Schlüsselpaar
            var tagId = ConstructTagId(keyType);

            // Prüfen, ob ein Eintrag vorhanden ist.
            var tag = Retrieve(tagId);

            // Falls ja, die Rückgabe von der B64-Kodierung befreien und zurückliefern
            if (!string.IsNullOrEmpty(tag))
            {
                // Convert.FromBase64String throws a FormatException if the stored text is not
                // valid Base64.
                return Convert.FromBase64String(tag);
            }

            return null;
        }

        private byte[] RetrieveDerivedKeySalt(KeyType keyType)
        {
            // Erstellen der KeyID für das Schlüsselpaar
            var saltId = ConstructSaltId(keyType);

            var salt = Retrieve(saltId);

            // Falls ja, die Rückgabe von der B64-Kodierung befreien und zurückliefern
            if (!string.IsNullOrEmpty(salt))
            {
                return Convert.FromBase64String(salt);
            }

            return null;
        }

        private byte[] RetrieveDerivedKey(KeyType keyType)
        {
            // Erstellen der KeyID für das Schlüsselpaar
            var keyId = ConstructDerivedKeyId(keyType);

            // Prüfen, ob ein Eintrag vorhanden ist.
            var key = Retrieve(keyId);

            // Falls ja, die Rückgabe von der B64-Kodierung befreien und zurückliefern
            if (!string.IsNullOrEmpty(key))
            {
                return Convert.FromBase64String(key);
            }

            return null;
        }

        /// <summary>
        /// Diese Methode lädt einen AES-Schlüssel aus dem sicheren Speicher.
        /// </summary>
        /// <param name="keyType">Key-Typ zu dem der Schlüssel geladen werden soll.</param>
        /// <returns>Gefundener Schlüssel vom Typ DerivedKey oder null.</returns>
        public DerivedKey LoadAesKey(KeyType keyType)
        {
            var salt = RetrieveDerivedKeySalt(keyType);
            var tag = RetrieveDerivedKeyTag(keyType);
            var key = RetrieveDerivedKey(keyType);

            // Null is returned only when all three entries are missing. If any one exists, a
            // DerivedKey is built and the missing parts are null.
            return key == null && salt == null && tag == null
                ? null
                : new DerivedKey(key, salt, tag);
        }

        /// <summary>
        /// Diese Methode speichert einen DerivedKey-Tag im sicheren Speicher.
        /// </summary>
        /// <param name="keyType">Key-Typ des zu speichernden Tags.</param>
        /// <param name="tag">Tag, das zu speichernden ist.</param>
        public void SaveTag(KeyType keyType, byte[] tag)
        {
            // Erstellen der KeyID für das Schlüsselpaar
            var tagId = ConstructTagId(keyType);

            Save(tagId, Convert.ToBase64String(tag));
        }

        /// <summary>
        /// Diese Methode speichert einen DerivedKey-Salt im sicheren Speicher.
        /// </summary>
        /// <param name="keyType">Key-Typ des zu speichernden Salts.</param>
        /// <param name="salt">Salt, das zu speichernden ist.</param>
        public void SaveSalt(KeyType keyType, byte[] salt)
        {
            // Erstellen der KeyID für das Schlüsselpaar
            var saltId = ConstructSaltId(keyType);

            Save(saltId, Convert.ToBase64String(salt));
        }

        /// <summary>
        /// Diese Methode speichert einen DerivedKey im sicheren Speicher.
        /// </summary>
        /// <param name="keyType">Key-Typ des zu speichernden Keys.</param>
        /// <param name="key">Key, das zu speichernden ist.</param>
        public void SaveKey(KeyType keyType, byte[] key)
        {
            // Erstellen der KeyID für das Schlüsselpaar
            var keyId = ConstructDerivedKeyId(keyType);

            Save(keyId, Convert.ToBase64String(key));
        }

        /// <summary>
        /// Diese Methode speichert einen AES-Schlüssel im sicheren Speicher.
        /// </summary>
        /// <param name="keyType">Key-Typ unter dem der Schlüssel gespeichert werden soll.</param>
        /// <param name="key">Schlüssel, der gespeichert werden soll.</param>
        public void SaveAesKey(KeyType keyType, DerivedKey key)
        {
            // The three writes are not atomic. Convert.ToBase64String throws on a null array, so a
            // null Tag or Salt fails after the earlier entries were already written.
            SaveKey(keyType, key.Key);
            SaveTag(keyType, key.Tag);
            SaveSalt(keyType, key.Salt);
        }

        /// <summary>
        /// Diese Methode löscht einen AES-Schlüssel aus dem sicheren Speicher.
        /// </summary>
        /// <param name="keyType">Key-Typ zu dem der Schlüssel gehört, der gelöscht werden soll.</param>
        public void DeleteAesKey(KeyType keyType)
        {
            // Removes all three entries of the context-free AES key, so LoadAesKey returns null
            // afterwards.
            Delete(ConstructTagId(keyType));
            Delete(ConstructSaltId(keyType));

            Delete(ConstructDerivedKeyId(keyType));
        }

        /// <summary>
        /// Diese Methode speichert einen Nutzer-Schlüssel im sicheren Speicher.
        /// </summary>
        /// <param name="account">Konto zu dem der Schlüssel gehört.</param>
        /// <param name="keyType">Key-Typ unter dem der Schlüssel gespeichert werden soll.</param>
        /// <param name="derivedKey">Schlüssel, der zum schützen des Nutzer-Schlüssels verwendet wird.</param>
        public void SaveKey(AccountEntity account, KeyType keyType, DerivedKey derivedKey)
        {
            // The id depends on Url, HostId, PartnerId and UserId of the account context, so the
            // same KeyType is stored separately per account.
            var id = ConstructDerivedKeyId(account.Context, keyType);
            Key key = account.GetKey(keyType);

            // Ist kein Schlüssel vorhanden, werden die gespeicherten Einträge entfernt.
            if (key == null)
            {
                // With no key on the account, the stored entry is removed so a stale key is not
                // loaded later.
                Delete(id);

                // This list of encrypted key types is repeated below and in LoadKey; all three
                // must stay identical or keys are saved in one form and read in the other.
                if (keyType == KeyType.PrivateUserAuthenticationKey ||
                    keyType == KeyType.PrivateUserEncryptionKey ||
                    keyType == KeyType.PrivateUserSignatureKey)
                {
                    // Only the private types have an IV entry to remove. The hash under the tag id
                    // is not touched here; SaveKeyHash removes it.
                    Delete(ConstructSaltId(account.Context, keyType));
                }

                return;
            }
            
            Key encryptedKey = new Key();

            // Der private bzw. signierende Schlüssel muss gesichert gespeichert werden,
            // da er ansonsten im Memory-Dump zu finden wäre.
            if (keyType == KeyType.PrivateUserAuthenticationKey ||
                keyType == KeyType.PrivateUserEncryptionKey ||
                keyType == KeyType.PrivateUserSignatureKey)
            {
                // For private key types the "salt" entry under the account context holds the AES
                // IV, not a salt. A fresh 16-byte IV (one AES block) is drawn on every save, so
                // the ciphertext and IV must always be written as a pair.
                var aesIVId = ConstructSaltId(account.Context, keyType);
                byte[] aesIV = CryptoHandler.CreateRandomBytes(16);

                // Verschlüssen des privaten RSA-Schlüssels
                encryptedKey.Data = CryptoHandler.AESEncrypt(derivedKey.Key, key.Data, aesIV, PaddingType.ANSI_X9_23);
                // Only Data is encrypted; Version is copied and stored in the clear next to it.
                encryptedKey.Version = key.Version;

                // The ciphertext is written before its IV. If the second save fails, the stored
                // ciphertext no longer matches the stored IV and LoadKey cannot decrypt it.
                Save(id, KeyToB64StringMarshaller.Marshall(encryptedKey));
                Save(aesIVId, Convert.ToBase64String(aesIV));
            }
            else
            {
                // Non-private key types are stored only marshalled to Base64, without encryption.
                Save(id, KeyToB64StringMarshaller.Marshall(key));
            }
        }

        /// <summary>
        /// Diese Methode speichert den Hashwert eines Nutzer-Schlüssels im sicheren Speicher.
        /// </summary>
        /// <param name="account">Konto zu dem der Schlüssel gehört.</param>
        /// <param name="keyType">Key-Typ, dessen Hashwert gespeichert werden soll.</param>
        public void SaveKeyHash(AccountEntity account, KeyType keyType)
        {
            byte[] keyHash = account.GetKeyHash(keyType);

            var id = ConstructTagId(account.Context, keyType);

            if (keyHash == null)
            {
                // Removing the entry when the account has no hash keeps LoadKeyHash from returning
                // a hash of an earlier key.
                Delete(id);
            }
            else
            {
                Save(id, Convert.ToBase64String(keyHash));
            }
        }

        /// <summary>
        /// Diese Methode laed einen Nutzer-Schlüssel aus dem sicheren Speicher.
        /// </summary>
        /// <param name="account">Konto zu dem der Schlüssel gehört.</param>
        /// <param name="keyType">Key-Typ des Schlüssels der geladen werden soll.</param>
        /// <param name="derivedKey">Schlüssel, der zum entschlüsseln des Nutzer-Schlüssels verwendet wird.</param>
        /// <returns>Gefundener Schlüssel oder null.</returns>
        public Key LoadKey(AccountEntity account, KeyType keyType, DerivedKey derivedKey)
        {
            var id = ConstructDerivedKeyId(account.Context, keyType);
            var key = Retrieve(id);

            if (string.IsNullOrEmpty(key))
            {
                // Both a missing entry and an empty stored value are treated as "no key".
                return null;
            }

            // Der private bzw. signierende Schlüssel ist gesichert gespeichert,
            // daher wird dieser hier entschlüsselt.
            if (keyType == KeyType.PrivateUserAuthenticationKey ||
                keyType == KeyType.PrivateUserEncryptionKey ||
                keyType == KeyType.PrivateUserSignatureKey)
            {
                var aesIVId = ConstructSaltId(account.Context, keyType);
                // The IV is read from the salt entry written together with the ciphertext in
                // SaveKey.
                var aesIV = Retrieve(aesIVId);

                var keyResult = B64StringToKeyMarshaller.Marshall(key);

                // Entschlüsseln des privaten RSA-Schlüssels
                keyResult.Data =
                    CryptoHandler.AESDecrypt(derivedKey.Key, keyResult.Data, Convert.FromBase64String(aesIV), PaddingType.ANSI_X9_23);

                return keyResult;
            } 

            // Non-private types were stored unencrypted, so they are only unmarshalled.
            return B64StringToKeyMarshaller.Marshall(key);
        }

        /// <summary>
        /// Diese Methode lädt den Hashwert eines Nutzer-Schlüssels aus dem sicheren Speicher.
        /// </summary>
        /// <param name="account">Konto zu dem der Schlüssel gehört.</param>
        /// <param name="keyType">Key-Typ, dessen Hashwert geladen werden soll.</param>
        /// <returns>Gefundener Schlüsselhashwert oder null.</returns>
        public byte[] LoadKeyHash(AccountEntity account, KeyType keyType)
        {
            var id = ConstructTagId(account.Context, keyType);
            var key = Retrieve(id);

            if (!string.IsNullOrEmpty(key))
            {
                return Convert.FromBase64String(key);
            }

            return null;
        }

        /// <summary>
        /// Diese Methode speichert die FKP-Userid im sicheren Speicher.
        /// </summary>
        /// <param name="userId">zu speichernde Userid.</param>
        public void SaveFKPUserID(string userId)
        {
            // FKP values are stored under the plain enum name, without account context, so there
            // is only one value of each in the storage.
            Save(PersistenceKey.FKPUserID.ToString(), userId);
        }

        /// <summary>
        /// Diese Methode lädt die FKP-Userid aus dem sicheren Speicher.
        /// </summary>
        /// <returns>Geladene Userid.</returns>
        public string LoadFKPUserID()
        {
            return Retrieve(PersistenceKey.FKPUserID.ToString());
        }

        /// <summary>
        /// Diese Methode löscht die FKP-Userid aus dem sicheren Speicher.
        /// </summary>
        public void DeleteFKPUserID()
        {
            Delete(PersistenceKey.FKPUserID.ToString());
        }

        /// <summary>
        /// Diese Methode speichert das FKP-Passwort im sicheren Speicher.
        /// </summary>
        /// <param name="password">zu speicherndes Passwort.</param>
        public void SaveFKPPassword(string password)
        {
            Save(PersistenceKey.FKPPassword.ToString(), password);
        }

        /// <summary>
        /// Diese Methode lädt das FKP-Passwort aus dem sicheren Speicher.
        /// </summary>
        /// <returns>Geladenes Passwort.</returns>
        public string LoadFKPPassword()
        {
            return Retrieve(PersistenceKey.FKPPassword.ToString());
        }

        /// <summary>
        /// Diese Methode löscht das FKP-Passwort aus dem sicheren Speicher.
        /// </summary>
        public void DeleteFKPPassword()
        {
            Delete(PersistenceKey.FKPPassword.ToString());
        }

        /// <summary>
        /// Diese Methode speichert die FKP-Bankkennung im sicheren Speicher.
        /// </summary>
        /// <param name="bankcode">zu speichernde Bankkennung.</param>
        public void SaveFKPBankcode(string bankcode)
        {
            Save(PersistenceKey.FKPBankcode.ToString(), bankcode);
        }

        /// <summary>
        /// Diese Methode lädt die FKP-Bankkennung aus dem sicheren Speicher.
        /// </summary>
        /// <returns>Geladene Bankkennung.</returns>
        public string LoadFKPBankcode()
        {
            return Retrieve(PersistenceKey.FKPBankcode.ToString());
        }

        /// <summary>
        /// Diese Methode löscht die FKP-Bankkennung aus dem sicheren Speicher.
        /// </summary>
        public void DeleteFKPBankcode()
        {
            Delete(PersistenceKey.FKPBankcode.ToString());
        }

        /// <summary>
        /// Diese Methode speichert die FKP-URL im sicheren Speicher.
        /// </summary>
        /// <param name="url">zu speichernde URL.</param>
        public void SaveFKPUrl(string url)
        {
            Save(PersistenceKey.FKPUrl.ToString(), url);
        }

        /// <summary>
        /// Diese Methode lädt die FKP-URL aus dem sicheren Speicher.
        /// </summary>
        /// <returns>Geladene URL.</returns>
        public string LoadFKPUrl()
        {
            return Retrieve(PersistenceKey.FKPUrl.ToString());
        }

        /// <summary>
        /// Diese Methode löscht die FKP-URL aus dem sicheren Speicher.
        /// </summary>
        public void DeleteFKPUrl()
        {
            Delete(PersistenceKey.FKPUrl.ToString());
        }
    }
}
