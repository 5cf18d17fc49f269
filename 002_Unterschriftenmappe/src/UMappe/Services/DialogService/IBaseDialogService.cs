namespace UMappe.Services.DialogService
{
    /// <summary>
    /// The dialog service over Prism's dialog and page dialog services, used by the platform's dialog service.
    /// </summary>
    public interface IBaseDialogService : IDialogService
    {
    }
}
