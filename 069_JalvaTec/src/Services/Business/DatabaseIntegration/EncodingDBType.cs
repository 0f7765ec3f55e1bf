namespace JalvaTec.Services.Business.DatabaseIntegration
{
    /// <summary>
    /// Text encoding of a database integration (its Encoding column), numbered as the settings console
    /// lists them: 0 empty, 1 UTF-8, 2 ANSI (Windows-1252), 3 ASCII.
    /// </summary>
    public enum EncodingDBType
    {
        UTF8 = 1,
        WIN_1252 = 2,
        ASCII = 3
    }
}
