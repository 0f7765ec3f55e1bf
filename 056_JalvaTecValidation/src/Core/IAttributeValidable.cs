namespace JalvaTec.Validation.Core
{
    /// <summary>
    /// Checks an element's attributes: required ones present, present ones valid.
    /// </summary>
    public interface IAttributeValidable
    {
        void ValidateAttributes();
    }
}
