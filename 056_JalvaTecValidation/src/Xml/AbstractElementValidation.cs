/*
 * Base for validators, which callers first bind with InitializeComponents and then run through
 * Validate.
 */
namespace JalvaTec.Validation.Xml
{
    internal abstract class AbstractElementValidation
    {
        public AbstractXElement Element { get; set; }
        

        public abstract void InitializeComponents(AbstractXElement element);
        public abstract void Validate();
    }
}
