namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Status codes the connector gives a document or event itself, where no answer from SEFAZ
    /// carries one.
    /// </summary>
    public enum CStatTORRELIO
    {
        /// <summary>
        /// The event was sent in a lot but its answer was not in the lot's return (the sibling event
        /// lot processors record this case as cStat 999).
        /// </summary>
        EventoNaoRetornado = 999
    }
}
