namespace UMappe.Entities
{
    /// <summary>
    /// Where an account comes from (stored as int; the export writes it and the import checks FKP = 3).
    /// </summary>
    public enum Origin
    {
        Local = 0,
        Manual = 1,
        SFirmSMB = 2,
        FKP = 3
    }
}
