namespace JalvaTec.Services.Business.Integration
{
    /// <summary>
    /// Text encoding of the integration files; stored as its integer value. Values start at 1, so
    /// default(Format), which is 0, matches no member.
    /// </summary>
    public enum Format
    {
        UTF8 = 1,
        ANSI = 2,
        ASCII = 3
    }
}
