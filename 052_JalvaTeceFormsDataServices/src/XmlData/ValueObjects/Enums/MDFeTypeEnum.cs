/*
 * Lists the MDF-e kinds with Description labels. The values are set explicitly from 0 to 3, with
 * no gaps.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Tipo do MDFe
    /// </summary>
    public enum MDFeTypeEnum
    {
        [Description("MDFe Normal")]
        Normal = 0,
        [Description("MDFe de complemento de valores")]
        Complemento = 1,
        [Description("MDFe de anulação de valores (entrada)")]
        Anulacao = 2,
        [Description("MDFe substituto do MDFe anulado")]
        Substituto = 3
    }	
}
