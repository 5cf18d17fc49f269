namespace UMappe.Services.InAppPurchase
{
    public enum InAppPurchaseStates
    {
        CONNECTIONFAILURE,
        PENDING,
        NOTPURCHASED,
        PURCHASED
    }
}
