namespace JalvaTec.Validation.Xml
{
    /// <summary>
    /// JalvaTec.Validation.Xml Namespace
    /// This namespace provides objects and extension methods for XML validation.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }
}
