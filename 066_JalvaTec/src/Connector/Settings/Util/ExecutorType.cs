namespace JalvaTec.Connector.Settings.Util
{
    /// <summary>
    /// The executor groups of the executors screen; each group's Tag in the designer holds its value
    /// ("0" output, "1" entry, "2" events).
    /// </summary>
    public enum ExecutorType
    {
        Out = 0,
        Entry = 1,
        Events = 2
    }
}
