namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Which output connections a connection screen or selection lists. The Only* values narrow a
    /// selection to one kind.
    /// </summary>
    public enum OutputConnectionEnum
    {
        // the values the output connection screen's groups carry in their Tag (OutputConnectionControl.ConnectionSelected)
        Form = 0,
        NFe = 1,
        DPS = 2,
        FPS = 3,
        Cold = 4,
        CTe = 5,
        Way = 6,
        File = 7,
        Database = 8,
        MDFe = 14,
        None = 15, // value not known from the code
        Forms, // value not known from the code
        ColdConnection, // value not known from the code
        Folder, // value not known from the code
        OnlyNFe,
        OnlyCTe,
        OnlyMDFe,
        OnlyForm,
        OnlyFileAndDB,
        OnlyNFeWithEventsWS,
        OnlyNFeWithSupportedEvents
    }
}
