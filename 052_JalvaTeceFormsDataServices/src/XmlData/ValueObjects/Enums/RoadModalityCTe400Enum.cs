using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Modalidade rodoviário, conforme define a TAG :rodo
    /// </summary>
    public enum RoadModalityCTe400Enum
    {
        /// <summary>
        /// Burden is 0 and NewVehicles is 1, the same as in the 300 version.
        /// </summary>
        [Description("Carga")]
        Burden,
        [Description("Veículos Novos")]
        NewVehicles
    }
}
