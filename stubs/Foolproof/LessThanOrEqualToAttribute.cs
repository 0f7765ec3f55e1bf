// Stand-in for Foolproof's LessThanOrEqualToAttribute: the property's value must be less than or equal
// to the value of another property of the same object (an empty side passes, as in Foolproof).
using System;
using System.ComponentModel.DataAnnotations;

namespace Foolproof
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class LessThanOrEqualToAttribute : ValidationAttribute
    {
        public LessThanOrEqualToAttribute(string dependentProperty)
        {
            DependentProperty = dependentProperty;
        }

        public string DependentProperty { get; private set; }
        public bool PassOnNull { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var container = validationContext == null ? null : validationContext.ObjectInstance;
            if (container == null) return ValidationResult.Success;
            var property = container.GetType().GetProperty(DependentProperty);
            if (property == null)
                throw new ArgumentException("Property " + DependentProperty + " not found on " + container.GetType().Name);
            var dependentValue = property.GetValue(container, null);
            // PassOnNull is never read in this stub: a null or empty value on either side passes
            // whether it is true or false, while Foolproof consults PassOnNull when one side is
            // null.
            if (value == null || dependentValue == null || IsEmpty(value) || IsEmpty(dependentValue))
                return ValidationResult.Success;
            if (Comparer.Compare(value, dependentValue) <= 0)
                return ValidationResult.Success;
            return new ValidationResult(FormatErrorMessage(validationContext.DisplayName), new[] { validationContext.MemberName });
        }

        private static bool IsEmpty(object value)
        {
            return value is string && string.IsNullOrEmpty((string)value);
        }

        private static class Comparer
        {
            public static int Compare(object a, object b)
            {
                if (a.GetType() != b.GetType() && a is IConvertible && b is IConvertible)
                    b = Convert.ChangeType(b, a.GetType());
                return System.Collections.Comparer.Default.Compare(a, b);
            }
        }
    }
}
