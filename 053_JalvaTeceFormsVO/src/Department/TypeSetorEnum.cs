namespace JalvaTec.eForms.VO.Department
{
    /// <summary>
    /// Define os tipos do setor
    /// </summary>
    public enum TypeSetorEnum
    {
        /// <summary>
        /// Implicit values 0..3 follow declaration order.
        /// </summary>
        Entrada, Conferencia, Saida, ConferenciaCega
    }
}
