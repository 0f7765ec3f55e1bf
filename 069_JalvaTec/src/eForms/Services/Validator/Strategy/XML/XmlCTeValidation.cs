/*
 * Validates CTe XML against the single schema at SchemaPath on a new XmlValidator and stores the
 * outcome in Result.
 */
using System.Collections.Generic;

using JalvaTec.Validation.Xml;

namespace JalvaTec.eForms.Services.Validator.Strategy.XML
{
    public class XmlCTeValidation : XmlValidation
    {
        public Dictionary<string, string> ModalSchemaPath { get; set; }

        public override string DefaultNamespace
        {
            get { return "http://www.portalfiscal.inf.br/cte"; }
        }

        public XmlCTeValidation() : base()
        {
            ModalSchemaPath = new Dictionary<string, string>();
        }

        public override void Validate()
        {
            var validator = new XmlValidator();

            validator.SetDocumentContent(this.Content);

            // Only the main schema is registered, so no modal-specific schema applies in this
            // validator.
            validator.AddValidationPath(SchemaPath);

            validator.Validate();

            this.Result = validator.Result;
        }
    }
}
