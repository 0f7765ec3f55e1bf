namespace JalvaTec.eForms.VO.Cold
{
    /// <summary>
    /// Indica a origem da solicitação 
    /// </summary>
    public enum RequestSource
    {
        /// <summary>
        /// Explicit values; MonitorEntry is a separate origin from Monitor.
        /// </summary>
        Cold = 0, Monitor = 1, MonitorEntry = 2, Xml = 3
    }
}
