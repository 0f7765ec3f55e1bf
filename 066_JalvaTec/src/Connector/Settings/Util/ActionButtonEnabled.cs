namespace JalvaTec.Connector.Settings.Util
{
    /// <summary>
    /// Which of the main window's toolbar buttons the current screen offers: Add, Edit, Remove and Duplicate unless
    /// the screen turns them off (as most screens say of Duplicate), the others where the screen turns them on.
    /// </summary>
    public class ActionButtonEnabled
    {
        public ActionButtonEnabled()
        {
            Add = Remove = Edit = Duplicate = true;
        }

        public bool Add { get; set; }
        public bool Remove { get; set; }
        public bool Edit { get; set; }
        public bool Duplicate { get; set; }
        public bool UpdateForms { get; set; }
        public bool SyncInstances { get; set; }
        public bool CreateEmissionPoint { get; set; }
    }
}
