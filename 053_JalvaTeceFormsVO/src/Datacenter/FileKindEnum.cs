using System.ComponentModel;

namespace JalvaTec.eForms.VO.Datacenter
{
    /// <summary>
    /// Define o tipo do arquivo
    /// </summary>
    public enum FileKindEnum
    {
        /// <summary>
        /// Text is 0, so an unset value reads as Text; None is 99.
        /// </summary>
        [Description("Texto")]
        Text = 0,

        [Description("Xml")]
        Xml = 1,

        [Description("Nenhum")]
        None = 99
    }
}
