using System.ComponentModel;

namespace JalvaTec.eForms.VO.Datacenter
{
    /// <summary>
    /// Enumerador de tipo de ambiente
    /// </summary>
    public enum AmbientKindEnum
    {
        /// <summary>
        /// Explicit 1 and 2, so 0 is not a valid ambient and marks an unset value.
        /// </summary>
        [Description("Produção")]
        Producao = 1,

        [Description("Homologação")]
        Homologacao = 2
    }
}
