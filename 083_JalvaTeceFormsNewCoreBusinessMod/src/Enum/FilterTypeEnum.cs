namespace JalvaTec.eForms.New.Core.Business.Model.Enum {
    /// <summary>
    /// Tipos de Filtros
    /// </summary>
    public enum FilterTypeEnum {
        /// <summary>
        /// This is numbered implicitly from 0, so Selection is the default value.
        /// </summary>
        Selection,
        Text
    }
}
