namespace JalvaTec.eForms.VO.Formulary
{
    /// <summary>
    /// Enumerador do tipo de formulário
    /// </summary>
    public enum FormularyKindEnum
    {
        /// <summary>
        /// None is 0, the default kind.
        /// </summary>
        None, CTe, CTeOS
    }
}
