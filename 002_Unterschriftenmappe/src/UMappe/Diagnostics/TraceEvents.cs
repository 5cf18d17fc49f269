namespace UMappe.Diagnostics
{
    public enum TraceEvents
    {
        DEBUG,
        INFO,
        WARN,
        ERROR
    }
}
