namespace UMappe.Navigation
{
    /// <summary>
    /// Entries of the burger menu; the name of each is also the key of its text.
    /// </summary>
    public enum BurgerMenuItemType
    {
        Orders,
        Bankaccounts,
        Contact,
        Settings,
        Migration,
        Logout
    }
}
