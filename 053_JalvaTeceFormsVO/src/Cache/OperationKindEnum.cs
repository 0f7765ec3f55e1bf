namespace JalvaTec.eForms.VO.Cache
{
    /// <summary>
    /// Tipo de operação no cache de atualização
    /// </summary>
    public enum OperationKindEnum
    {
        /// <summary>
        /// Values are explicit and Disabled jumps to 9, so stored numbers do not follow declaration
        /// order.
        /// </summary>
        Created = 0,
        Deleted = 1,
        Updated = 2,
        Disabled = 9
    }
}
