namespace JalvaTec.eForms.Services.Business.Config
{
    /// <summary>
    /// The flag starts false until it is set.
    /// </summary>
    public class ConfigCentralVO
    {
        public bool IsCentralAmbient { get; set; }
    }
}
