namespace UMappe.Models
{
    /// <summary>
    /// Names of the FKP entries in the secure storage.
    /// </summary>
    public enum PersistenceKey
    {
        FKPUserID,
        FKPPassword,
        FKPBankcode,
        FKPUrl
    }
}
