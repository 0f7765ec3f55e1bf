/*
 * Lists the transport modals with fixed codes 1 to 7 and None as 99; each Description attribute
 * holds the modal's Portuguese label.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.VO.Datacenter
{
    /// <summary>
    /// Enumerados de tipo de modal
    /// </summary>
    public enum ModalEnum
    {
        [Description("Rodoviário")]
        Road = 1,

        [Description("Aéreo")]
        Air = 2,

        [Description("Aquaviário")]
        Water = 3,

        [Description("Ferroviário")]
        Railroad = 4,

        [Description("Dutoviário")]
        Pipeline = 5,

        [Description("Complementar")]
        Complementary = 6,

        [Description("Multimodal")]
        Multimodal = 7,

        /// <summary>
        /// 99 is kept apart from 1 to 7, so a new modal numbered 8 would not clash with None.
        /// </summary>
        [Description("Nenhum")]
        None = 99
    }
}
