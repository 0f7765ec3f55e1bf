/*
 * Road modality options that match RoadModalityCTe104Enum member for member in names, order and
 * labels. Each name therefore has the same implicit value, 0 to 5, in both.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    public enum RoadModalityCTe200Enum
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

        [Description("Veículos Novos Carga Fracionada")]
        NewVehiclesFractioned,
    }
}
