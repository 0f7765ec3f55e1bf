namespace JalvaTec.Connector.Settings.Main
{
    /// <summary>
    /// Kind of a message shown in the status bar or a message box. None clears the status bar.
    /// </summary>
    public enum MessageEnum
    {
        None,
        Information,
        Warning,
        Error,
        Question
    }
}
