namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    /// <summary>
    /// The list of a Cold instance an executor row of ColdInstanceThreadJobControl comes from.
    /// </summary>
    public enum ColdType
    {
        OutputExecutor,
        EntryExecutor,
        EventExecutor
    }
}
