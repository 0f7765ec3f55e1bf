namespace JalvaTec.eForms.New.Core.Business.Model.Enum {
    /// <summary>
    /// Formats Integration Type
    /// </summary>
    public enum IntegrationType {
        /// <summary>
        /// Formato sem integração
        /// </summary>
        Default,
        /// <summary>
        /// Formato de Integração por database
        /// </summary>
        Database,
        /// <summary>
        /// Todos os tipos de formato
        /// </summary>
        All
    }
}
