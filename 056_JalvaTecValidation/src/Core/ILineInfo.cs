namespace JalvaTec.Validation.Core
{
    /// <summary>
    /// Line and column of the reader's last read position, for reporting where a check failed.
    /// </summary>
    public interface ILineInfo
    {
        int LineNumber { get; }

        /// <summary>
        ///     Retrieves the column number of the line reader's last read position.
        /// </summary>
        int LinePosition { get; }
    }
}
