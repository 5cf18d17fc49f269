namespace UMappe.Helpers
{
    /// <summary>
    /// Special values of <see cref="Settings.LockTime"/> (seconds).
    /// </summary>
    public enum LockTimes
    {
        /// <summary>Lock when the app is left (the shortest choice of the automatic logout page).</summary>
        OnExit = 2
    }
}
