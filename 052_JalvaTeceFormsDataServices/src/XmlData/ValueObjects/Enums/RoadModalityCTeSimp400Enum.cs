using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Modalidade rodoviário, conforme define a TAG :rodo
    /// </summary>
    public enum RoadModalityCTeSimp400Enum
    {
        /// <summary>
        /// Burden is 0 and NewVehicles is 1, matching the 300 and 400 road enums.
        /// </summary>
        [Description("Carga")]
        Burden,
        [Description("Veículos Novos")]
        NewVehicles
    }
}
