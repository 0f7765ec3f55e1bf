namespace JalvaTec.Validation.Core
{
    /// <summary>
    /// Where a failing item stands in the document: its parent's name and its absolute path.
    /// </summary>
    public interface IHierarchyInfo
    {
        string Parent { get; }

        string FullPath { get; }
    }
}
