using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Enumerador de Modais
    /// </summary>
    public enum ModalTypeEnum
    {
        /// <summary>
        /// Rodoviário
        /// </summary>
        [Description("Rodoviário")]
        Road,
        /// <summary>
        /// Aquaviário
        /// </summary>
        [Description("Aquaviário")]
        WayWater,
        /// <summary>
        /// Dutoviário
        /// </summary>
        [Description("Dutoviário")]
        WaySewer,
        /// <summary>
        /// Ferroviário
        /// </summary>
        [Description("Ferroviário")]
        RailRoad,
        /// <summary>
        /// Aeroviário
        /// </summary>
        [Description("Aeroviário")]
        PlaneRoad,
        /// <summary>
        /// Desconhecido
        /// </summary>
        [Description("Desconhecido")]
        Unknown,
        /// <summary>
        /// Multimodal
        /// </summary>
        [Description("Multimodal")]
        MultiModal
    }	
}
