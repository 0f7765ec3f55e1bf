using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Enumerador de Modalidade aérea
    /// </summary>
    public enum PlaneModalityEnum
    {
        /// <summary>
        /// Air is 0 and therefore the default when no modality is set.
        /// </summary>
        [Description("Air")]
        Air = 0,
        [Description("Perigoso")]
        Dangerous = 1
    }	
}
