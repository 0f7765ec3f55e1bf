using System.Runtime.CompilerServices;

namespace JalvaTec.Validation.Xml.Fluent
{
    /// <summary xml:lang="en-US">
    /// The Xml validation namespace.
    /// </summary>
    /// <summary xml:lang="pt-BR">
    /// O namespace de xml validação.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
