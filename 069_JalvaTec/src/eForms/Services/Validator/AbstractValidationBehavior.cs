namespace JalvaTec.eForms.Services.Validator
{
    /// <summary>
    /// Base of the validation strategies (TXT layouts, XML schemas): the content to check and the
    /// check itself. Changing the content or a strategy's settings marks it dirty.
    /// </summary>
    public abstract class AbstractValidationBehavior
    {
        protected bool _isDirty;

        private string _content;

        public string Content
        {
            get { return _content; }
            set { _content = value; _isDirty = true; }
        }

        protected AbstractValidationBehavior()
        {
        }

        public abstract void Validate();
    }
}
