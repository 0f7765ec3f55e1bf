/*
 * Wraps an XmlValidator so its setup calls can be chained: each method forwards its argument to
 * the validator and returns the same builder. The constructor is internal, so only this assembly
 * creates builders, and it rejects a null validator.
 */
using System;

namespace JalvaTec.Validation.Xml.Fluent
{
    /// <summary>
    /// Sets up an XmlValidator in a chain of calls, inside FluentXmlValidator.Configure.
    /// </summary>
    public class XmlValidatorBuilder
    {
        private readonly XmlValidator _validator;

        internal XmlValidatorBuilder(XmlValidator validator)
        {
            if (validator == null)
            {
                throw new ArgumentNullException("validator", "The XmlValidator validator connot be null");
            }

            _validator = validator;
        }

        public XmlValidatorBuilder SetDocumentContent(string content)
        {
            _validator.SetDocumentContent(content);
            return this;
        }

        public XmlValidatorBuilder AddValidationPath(string schemaPath)
        {
            _validator.AddValidationPath(schemaPath);
            return this;
        }
    }
}
