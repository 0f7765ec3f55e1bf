using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Core.Xml
{
    /// <summary>
    /// Base for errors where a value breaks a numeric limit (length, digits).
    /// </summary>
    public abstract class ConstraintErrorResult : ValueErrorResult
    {
        public decimal Constraint { get; set; }
    }
}
