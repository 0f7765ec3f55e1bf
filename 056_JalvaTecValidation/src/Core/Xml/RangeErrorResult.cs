using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// Base for errors where a value is out of a range bound; the bound is a number or a date.
    /// </summary>
    public abstract class RangeErrorResult : ValueErrorResult
    {
        public object Constraint { get; set; }
    }
}
