namespace JalvaTec.eForms.Services.Business.Config
{
    /// <summary>
    /// The flags start false until they are set.
    /// </summary>
    public class ConfigCentralVO
    {
        public bool IsCentralAmbient { get; set; }

        /// <summary>
        /// Whether the MDF-e receive stores the document's FDF (a StoreFDFAfterAut process) once it is authorized.
        /// </summary>
        public bool StoreFDFAfterAut { get; set; }
    }
}
