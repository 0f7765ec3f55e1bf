namespace JalvaTec.eForms.New.Core.Business.Model.Enum {
    /// <summary>
    /// Enumerador de tipos de Encoding para os novos Jobs dos 
    /// formatos de impressão
    /// </summary>
    public enum JobEncodeTypeEnum {
        /// <summary>
        /// None (0) is the default value, and members are numbered in declared order.
        /// </summary>
        None,
        UTF8,
        Others,
        Unicode,
        UTF8WithoutBOM // value not known from the code
    }
}
