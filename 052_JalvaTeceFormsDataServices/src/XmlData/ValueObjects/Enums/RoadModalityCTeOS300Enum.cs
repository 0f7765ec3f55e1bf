using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Modalidade rodoviário, conforme define a TAG :rodo
    /// </summary>
    public enum RoadModalityCTeOS300Enum
    {
        /// <summary>
        /// The only member, so Burden at 0 is also the default value.
        /// </summary>
        [Description("Carga")]
        Burden
    }
}
