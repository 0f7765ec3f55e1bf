/*
 * CTe types, each with a Description attribute holding its display text. The values are explicit
 * rather than consecutive.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    /// <summary>
    /// Tipos de CTe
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
        /// No member uses 4: Substituto is 3 and Simplificado is 5, so casting a stored 4 gives an
        /// undefined value.
        /// </summary>
        [Description("CTe Simplificado")]
        Simplificado = 5,

        [Description("CTe substituto do CTe simplificado")]
        SubstitutoSimplificado = 6
    }
}
