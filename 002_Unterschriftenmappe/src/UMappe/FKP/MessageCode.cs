using UMappe.Services.FKP;

namespace UMappe.FKP
{
    /// <summary>Codes of the FKP messages raised by the app.</summary>
    public static class MessageCode
    {
        public const int INVALID_CALL_INSERT_BLZ = FKPExceptionCodes.VALIDATION_BLZ_IS_REQUIRED;
    }
}
