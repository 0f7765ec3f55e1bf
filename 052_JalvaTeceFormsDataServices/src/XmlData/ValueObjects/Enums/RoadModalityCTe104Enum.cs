/*
 * Road modality options with Description labels and implicit values 0 to 5. NewVehicles is split
 * into closed and fractioned kinds.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    public enum RoadModalityCTe104Enum
    {
        [Description("Carga Fechada")]
        ClosedBurden,

        [Description("Carga Perigosa Fechada")]
        DangerousBurden,

        [Description("Carga Fracionada")]
        FractionedBurden,

        [Description("Veículos Novos Carga Fechada")]
        NewVehiclesClosed,

        [Description("Carga Perigosa Fracionada")]
        FractionedDangerousBurden,

        /// <summary>
        /// NewVehiclesFractioned is last, at 5. NewVehiclesClosed keeps 3, the slot NewVehicles
        /// holds in the 103 enum.
        /// </summary>
        [Description("Veículos Novos Carga Fracionada")]
        NewVehiclesFractioned,
    }
}
