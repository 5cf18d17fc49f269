namespace UMappe.Services.XML.DTO.pain_001_001_03
{
    /// <summary>Codes the DTAZV marshaller looks for in the text of a DTAZV file.</summary>
    public enum BuchungsTypBuchungsart
    {
        ZV,
        HI,
        LZ
    }
}
