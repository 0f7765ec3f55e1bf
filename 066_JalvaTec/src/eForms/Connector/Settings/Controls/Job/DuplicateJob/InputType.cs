namespace JalvaTec.eForms.Connector.Settings.Controls.Job.DuplicateJob
{
    /// <summary>
    /// Where the entry job being duplicated takes its documents from: a directory, the database
    /// (job key), or an exclusive or shared e-mail account.
    /// </summary>
    public enum InputType
    {
        File,
        Base,
        ExclusiveMail,
        SharedMail
    }
}
