namespace UMappe.Services.FKP.Models
{
    /// <summary>Parameters of an FKP service request.</summary>
    public interface IFKPServiceRequestParameters
    {
        void Validate();
    }
}
