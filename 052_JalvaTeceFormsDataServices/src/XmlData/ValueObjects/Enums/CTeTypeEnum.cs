/*
 * Lists the CT-e kinds, each with a Description label. Values are explicit and skip 4, so casting
 * 4 gives no named member.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Tipo do CTe
    /// </summary>
    public enum CTeTypeEnum
    {
        [Description("CTe Normal")]
        Normal = 0,
        [Description("CTe de complemento de valores")]
        Complemento = 1,
        [Description("CTe de anulação de valores (entrada)")]
        Anulacao = 2,
        [Description("CTe substituto do CTe anulado")]
        Substituto = 3,
        /// <summary>
        /// Simplificado takes 5, not 4. SubstitutoSimplificado follows at 6.
        /// </summary>
        [Description("CTe Simplificado")]
        Simplificado = 5,
        [Description("CTe substituto do CTe simplificado")]
        SubstitutoSimplificado = 6
    }	
}
