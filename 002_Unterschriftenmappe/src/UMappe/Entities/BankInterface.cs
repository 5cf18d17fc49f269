namespace UMappe.Entities
{
    /// <summary>
    /// The bank interface a bank order comes from.
    /// </summary>
    public enum BankInterface
    {
        Ebics = 0,
        Fkp = 1,
        Hbci = 2,
        Both = 3
    }
}
