namespace JalvaTec.Connector.Settings.Util
{
    /// <summary>
    /// Tooltips of the main window's toolbar buttons for the current screen.
    /// </summary>
    public class MainToolTipMessage
    {
        public string Add { get; set; }
        public string Remove { get; set; }
        public string Edit { get; set; }
        public string Duplicate { get; set; }
        public string UpdateForms { get; set; }
        public string SyncInstances { get; set; }
        public string CreateEmissionPoint { get; set; }
        public string ConvertCTe { get; set; }
    }
}
