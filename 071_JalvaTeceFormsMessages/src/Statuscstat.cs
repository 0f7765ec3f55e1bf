namespace JalvaTec.eFormsMessages
{
    /// <summary>
    /// SEFAZ status codes (cStat) the processors record themselves. NAO_CATALOGADO is 999, SEFAZ's
    /// "Rejeição: Erro não catalogado" (the text the send factories give for 999).
    /// </summary>
    public enum Statuscstat
    {
        NAO_CATALOGADO = 999
    }
}
