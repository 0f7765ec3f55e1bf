namespace JalvaTec.Validation.Core
{
    /// <summary>
    /// Checks that an item is declared in the schema.
    /// </summary>
    public interface IDeclarationValidable
    {
        void ValidateDeclaration();
    }
}
