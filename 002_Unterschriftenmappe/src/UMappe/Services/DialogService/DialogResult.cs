namespace UMappe.Services.DialogService
{
    /// <summary>
    /// How a dialog was closed.
    /// </summary>
    public enum DialogResult
    {
        ACCEPTED,
        CANCELED,
        ERROR,
        NOT_ACCEPTED
    }
}
