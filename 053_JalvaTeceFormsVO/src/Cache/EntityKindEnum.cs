namespace JalvaTec.eForms.VO.Cache
{
    /// <summary>
    /// Enumerador do tipo de entidade 
    /// </summary>
    public enum EntityKindEnum
    {
        /// <summary>
        /// Implicit values 0..2; inserting a member in between shifts the stored numbers of those
        /// after it.
        /// </summary>
        EntryJob,
        DFe,
        OutJob
    }
}
