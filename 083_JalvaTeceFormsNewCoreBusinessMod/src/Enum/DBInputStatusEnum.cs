namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    /// <summary>
    /// STATUS of a database input row; a new row is written with 0 and read while it stays 0.
    /// </summary>
    public enum DBInputStatusEnum
    {
        NOT_PROCESSED = 0,
        Processed = 1
    }
}
