/*
 * Base XML validation strategy that exposes the content as an XDocument, a schema path and the
 * result set that subclasses fill. The default Validate runs the fluent validator with the content
 * and one schema path, then stores the outcome in Result.
 */
using System;
using System.Xml.Linq;
using System.Xml.Schema;

using JalvaTec.Validation.Core;
using JalvaTec.Validation.Xml.Fluent;

namespace JalvaTec.eForms.Services.Validator.Strategy.XML
{
    public class XmlValidation : AbstractValidationBehavior
    {
        private string _schemaPath;

        /// <summary>
        /// The handler rethrows the schema exception it receives, so the first validation event
        /// becomes an exception.
        /// </summary>
        protected ValidationEventHandler _callback = new ValidationEventHandler((o, e) => { throw e.Exception; });

        protected XmlSchemaSet _mainSchema;

        /// <summary>
        /// Content is parsed again on every access, so each read returns a separate tree, and
        /// invalid XML throws here.
        /// </summary>
        public virtual XDocument Document
        {
            get
            {
                return XDocument.Parse(this.Content);
            }
        }

        public virtual string DefaultNamespace
        {
            get { return string.Empty; }
        }

        public string SchemaPath
        {
            get { return _schemaPath; }
            // Setting the path also marks the instance dirty.
            set { _schemaPath = value; _isDirty = true; }
        }

        public virtual ValidationResultSet Result { get; protected set; }

        public XmlValidation() : base()
        {
        }

        public override void Validate()
        {
            this.Result = FluentXmlValidator.Configure(config => config.SetDocumentContent(Content).AddValidationPath(SchemaPath)).Validate();
        }
    }
}
