namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Interface das classes de Execute de cada tipo de integração
    /// </summary>
    public interface IExecute
    {
        /// <summary>
        /// value is an untyped object; the implementations shown cast it to DocAndEntryJobIDVO.
        /// </summary>
        void Execute(object value);
    }
}
