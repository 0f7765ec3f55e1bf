namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// The kind of work that pulses ThreadIntervalManager: integration with the ERP, the
    /// identification of input documents and the pending-process (P4) monitor.
    /// </summary>
    public enum ProcessTypeEnum
    {
        Integration,
        ID_IN,
        P4
    }
}
