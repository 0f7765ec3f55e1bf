/*
 * Wraps an XmlValidator behind a configure-then-validate entry point. Configure creates the
 * validator, hands it to the caller's action through an XmlValidatorBuilder, and returns a wrapper
 * around it. Validate then runs the validator and returns its result set. The object members are
 * redeclared to hide them from editors, and each forwards to the object behaviour.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JalvaTec.Validation.Core;

namespace JalvaTec.Validation.Xml.Fluent
{
    public class FluentXmlValidator
    {
        private XmlValidator _validator;

        /// <summary>
        /// The constructor is internal, so outside the assembly instances come only from Configure.
        /// </summary>
        internal FluentXmlValidator(XmlValidator validator)
        {
            if (validator == null)
            {
                throw new ArgumentNullException("validator", "The XmlValidator validator connot be null");
            }

            _validator = validator;
        }

        public static FluentXmlValidator Configure(Action<XmlValidatorBuilder> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action", "The Action<XmlValidatorBuilder> action cannot be null.");
            }
            
            var validator = new XmlValidator();
            var builder = new XmlValidatorBuilder(validator);

            // The caller's action configures the document and schemas through the builder before
            // the wrapper is returned.
            action(builder);
            return new FluentXmlValidator(validator);
        }

        public ValidationResultSet Validate()
        {
            // XmlValidator.Validate replaces Result with a new set on each run, so every call
            // returns a separate result set.
            _validator.Validate();
            return _validator.Result;
        }

        /// <summary>
        /// Hidden from editor completion; gives the same result as object.Equals.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new static bool Equals(object objA, object objB)
        {
            return object.Equals(objA, objB);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new static bool ReferenceEquals(object objA, object objB)
        {
            return object.ReferenceEquals(objA, objB);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override string ToString()
        {
            return base.ToString();
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new Type GetType()
        {
            return base.GetType();
        }
    }
}
