using System.ComponentModel;

namespace JalvaTec.eForms.VO.Datacenter
{
    /// <summary>
    /// Classe enumeradora para o tipo de texto do arquivo
    /// </summary>
    public enum EncodingEnum
    {
        /// <summary>
        /// Undefined is 0, so an unset value reads as Undefined rather than Default.
        /// </summary>
        [Description("Indefinido")]
        Undefined = 0,

        [Description("Default")]
        Default = 1,

        [Description("UTF-8")]
        UTF8 = 2
    }
}
