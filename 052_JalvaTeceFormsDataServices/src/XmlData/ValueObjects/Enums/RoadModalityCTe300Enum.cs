using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Modalidade rodoviário, conforme define a TAG :rodo
    /// </summary>
    public enum RoadModalityCTe300Enum
    {
        /// <summary>
        /// Burden is 0 and NewVehicles is 1; keep the order, since the values are implicit.
        /// </summary>
        [Description("Carga")]
        Burden,

        [Description("Veículos Novos")]
        NewVehicles
    }
}
