namespace JalvaTec.eForms.New.Core.Business.Model.Enum {
    /// <summary>
    /// Tipo de entrada de dados, informado na configuração
    /// </summary>
    public enum InputConnectionType {
        /// <summary>
        /// Recepção por arquivo
        /// </summary>
        FileInput,
        /// <summary>
        /// Recepção por Spool
        /// </summary>
        SpoolInput,
        /// <summary>
        /// Recepção por Database
        /// </summary>
        DataBaseInput
    }
}
