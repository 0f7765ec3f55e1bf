namespace JalvaTec.Validation.Core
{
    /// <summary>
    /// The element or attribute an error result refers to: its name, schema description and type,
    /// its line and position, and its place in the document.
    /// </summary>
    public class ErrorElement : ILineInfo, IHierarchyInfo
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Type { get; set; }

        public int LineNumber { get; private set; }

        public int LinePosition { get; private set; }

        public string Parent { get; private set; }

        public string FullPath { get; private set; }

        public void SetLineNumber(int lineNumber)
        {
            LineNumber = lineNumber;
        }

        public void SetLinePosition(int linePosition)
        {
            LinePosition = linePosition;
        }

        public void SetParent(string parent)
        {
            Parent = parent;
        }

        public void SetFullPath(string fullPath)
        {
            FullPath = fullPath;
        }

        public override string ToString()
        {
            return string.Format("{0} (line {1}, position {2})", FullPath ?? Name, LineNumber, LinePosition);
        }
    }
}
