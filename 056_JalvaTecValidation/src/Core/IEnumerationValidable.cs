namespace JalvaTec.Validation.Core
{
    /// <summary>
    /// Checks a value against the list of values the schema allows.
    /// </summary>
    public interface IEnumerationValidable
    {
        void ValidateEnumeration();
    }
}
