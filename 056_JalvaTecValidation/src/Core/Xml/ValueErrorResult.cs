using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// Base for errors on an element's value: keeps the value found.
    /// </summary>
    public abstract class ValueErrorResult : AbstractErrorResult
    {
        public string CurrentValue { get; set; }
    }
}
