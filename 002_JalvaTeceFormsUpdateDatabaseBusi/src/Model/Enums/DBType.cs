namespace JalvaTec.eForms.UpdateDatabase.Business.Model.Enums
{
    /// <summary>
    /// Database engine chosen in the UpdateDatabase screen, by provider code.
    /// </summary>
    public enum DBType
    {
        SqlServer = 2,
        Oracle = 3,
        Informix = 4
    }
}
