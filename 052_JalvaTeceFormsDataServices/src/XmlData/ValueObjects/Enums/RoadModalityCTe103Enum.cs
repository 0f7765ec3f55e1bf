/*
 * Road modality options with Description labels. Values are implicit, 0 to 4 in declaration order,
 * so reordering members changes their stored numbers.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    public enum RoadModalityCTe103Enum
    {
        [Description("Carga Fechada")]
        ClosedBurden,

        [Description("Carga Perigosa Fechada")]
        DangerousBurden,

        [Description("Carga Fracionada")]
        FractionedBurden,

        [Description("Veículos Novos")]
        NewVehicles,

        /// <summary>
        /// Declared last, so it takes 4, after NewVehicles at 3.
        /// </summary>
        [Description("Carga Perigosa Fracionada")]
        FractionedDangerousBurden,
    }
}
