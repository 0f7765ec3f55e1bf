namespace JalvaTec.Connector.Settings.Util
{
    /// <summary>
    /// Which of the main window's toolbar buttons the current screen offers.
    /// </summary>
    public class ActionButtonEnabled
    {
        public bool Add { get; set; }
        public bool Remove { get; set; }
        public bool Edit { get; set; }
        public bool Duplicate { get; set; }
        public bool UpdateForms { get; set; }
        public bool SyncInstances { get; set; }
        public bool CreateEmissionPoint { get; set; }
    }
}
