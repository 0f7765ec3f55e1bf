/*
 * Validates a CTe XML document against its main schema. For any version other than 1.03, it also
 * adds a schema for the modal of each CTe that carries infCTeNorm. The code in ide/modal selects
 * the path from ModalSchemaPath, and that schema is anchored at the first descendant of infModal.
 * All paths are registered on one new XmlValidator before a single Validate call, whose result
 * becomes Result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;

using JalvaTec.Util;
using JalvaTec.Validation.Xml;

namespace JalvaTec.eForms.Services.Validator.Strategy.XML
{
    public class XmlCTeSendValidation : XmlValidation
    {
        public Dictionary<string, string> ModalSchemaPath { get; set; }

        public override string DefaultNamespace
        {
            get { return "http://www.portalfiscal.inf.br/cte"; }
        }

        public XmlCTeSendValidation() : base()
        {
            ModalSchemaPath = new Dictionary<string, string>();
        }

        public override void Validate()
        {
            var validator = new XmlValidator();

            validator.SetDocumentContent(this.Content);

            validator.AddValidationPath(SchemaPath);

            // The version must match the string exactly; First throws when infCte has no versao
            // attribute.
            var version = Document.FindElement("infCte").Attributes().Where(attribute => attribute.Name == "versao").Select(attribute => attribute.Value).First();

            if (version != "1.03")
            {
                // A plain text search decides whether the element scan runs at all, and the query
                // below still keeps only CTe elements that have an infCTeNorm child.
                if (Document.ToString().Contains("infCTeNorm"))
                {
                    // Each entry pairs the modal code with the name of the first element under
                    // infModal, for example modal "01" with infModal starting at element X gives
                    // ("01", X).
                    var infModalList = Document.FindElements("CTe")
                                               .Where(cte => cte.FindChild("infCTeNorm") != null)
                                               .Select(infModal => new
                                               {
                                                   modal = infModal.FindChild("ide").FindChild("modal").Value,
                                                   child = infModal.FindChild("infCTeNorm").FindChild("infModal").Descendants().First().Name
                                               })
                                               .ToList();

                    // A modal code that has no entry in ModalSchemaPath is skipped, so that
                    // modal's content is checked only by the main schema.
                    infModalList.ForEach(item =>
                    {
                        if (ModalSchemaPath.ContainsKey(item.modal))
                        {
                            validator.AddValidationPath(Anchor.Element(item.child), ModalSchemaPath[item.modal]);
                        }
                    });
                }

            }

            validator.Validate();

            this.Result = validator.Result;
        }
    }
}
