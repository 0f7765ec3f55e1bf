namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Which output connections a connection screen or selection lists. The Only* values narrow a
    /// selection to one kind.
    /// </summary>
    public enum OutputConnectionEnum
    {
        None,
        NFe,
        CTe,
        MDFe,
        Form,
        Forms,
        Cold,
        ColdConnection,
        File,
        Folder,
        Database,
        Way,
        FPS,
        DPS,
        OnlyNFe,
        OnlyCTe,
        OnlyMDFe,
        OnlyForm,
        OnlyFileAndDB,
        OnlyNFeWithEventsWS,
        OnlyNFeWithSupportedEvents
    }
}
