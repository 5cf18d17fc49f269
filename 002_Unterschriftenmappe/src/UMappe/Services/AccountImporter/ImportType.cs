namespace UMappe.Services.AccountImporter
{
    public enum ImportType
    {
        Unknown,
        SFirm,
        Export,
        FKP
    }
}
