namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// The SEFAZ return codes (cStat) the entry processors branch on when they consult an incoming document or its
    /// events. ForbiddenExpiredCert is what WSEntryHelper answers, without a query, when the job's certificate is
    /// missing or out of date (SEFAZ 281, transmitter certificate out of its validity).
    /// </summary>
    public enum cStats
    {
        Authorized = 100,
        Canceled = 101,
        Forbidden = 110,
        EventReceived = 135,
        AuthorizedOutOfDate = 150,
        CanceletOutOfDate = 151,
        EventCanceledOutOfDate = 155,
        ForbiddenExpiredCert = 281,
        ForbiddenEmitIrregularity = 301,
        ForbiddenDestIrregularity = 302,
        ForbiddenDestUfDisabled = 303,
        // The two answers after which the MDF-e event lot processors consult the event again (631 is the duplicated event).
        DocumentAlreadyReceived = 609,
        EventDuplicity = 631
    }
}
