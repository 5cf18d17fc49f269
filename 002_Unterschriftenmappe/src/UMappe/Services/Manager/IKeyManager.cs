namespace UMappe.Services.Manager
{
    public interface IKeyManager
    {
        bool InitializeAuthPassword(string password);
        bool InitializeSignPassword(string password);
        bool HasAuthPasswordBeenInitialized();
        bool HasSignPasswordBeenInitialized();
    }
}
