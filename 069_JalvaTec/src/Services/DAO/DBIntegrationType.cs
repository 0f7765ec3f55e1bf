namespace JalvaTec.Services.DAO
{
    /// <summary>
    /// Esta Enum diz se o sistema e entrada ou saida.
    /// </summary>
    public enum DBIntegrationType
    {
        /// <summary>
        /// OutPut is declared first, so it is the enum's default (0) value.
        /// </summary>
        OutPut,
        Input
    }
}
