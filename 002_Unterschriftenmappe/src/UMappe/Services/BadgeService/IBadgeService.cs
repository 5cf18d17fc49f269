namespace UMappe.Services.BadgeService
{
    /// <summary>
    /// Badge of the app icon (iOS): cleared once the orders have been fetched.
    /// </summary>
    public interface IBadgeService
    {
        void ClearBadge();
    }
}
