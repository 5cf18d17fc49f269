namespace UMappe.Entities
{
    /// <summary>
    /// Role of an account in a bank order.
    /// </summary>
    public enum Role
    {
        Other = 0,
        Originator = 1,
        Recipient = 2,
        Charges = 3
    }
}
