using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Tipo do Serviço - Informar o tipo de Prestação de Serviço de Transporte
    /// </summary>
    public enum CTeTpServEnum
    {
        /// <summary>
        /// Conhecimento Normal
        /// </summary>
        [Description("Normal")]
        Normal = 0,
        /// <summary>
        /// Conhecimento referente a prestação de serviços de transporte subcontratados
        /// </summary>
        [Description("Subcontratação")]
        Subcontratacao = 1,
        /// <summary>
        /// Quando o transporte é feito na empresa que emitiu o CTe 
        /// </summary>
        [Description("Redespacho")]
        Redespacho = 2,
        /// <summary>
        /// Quando o transporte é feito quando a empresa que emitiu o CTe é intermediária 
        /// </summary>
        [Description("Redespacho Intermediário")]
        RedespachoIntermediario = 3,
        /// <summary>
        /// Serviço realizado por uma empresa responsável por transpostar em diversos modais
        /// </summary>
        [Description("Serviço Vinculado a Multimodal")]
        VinculadoMultimodal = 4,
        /// <summary>
        /// Value 5 is skipped, so these three are explicit and must keep their numbers when members
        /// are added.
        /// </summary>
        [Description("Transporte de Pessoas")]
        Pessoas = 6,
        [Description("Transporte de Valores")]
        Valores = 7,
        [Description("Excesso de Bagagem")]
        Bagagens = 8
    }	
}
