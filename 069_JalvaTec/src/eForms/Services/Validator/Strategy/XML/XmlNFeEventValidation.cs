/*
 * Validates NFe event XML against the main schema and also against the event schema that
 * EventsSchemaPath gives for the tpEvento of each infEvento. Each added schema is anchored at
 * detEvento and limited by a predicate to elements whose sibling tpEvento matches, so each event
 * kind in one document gets its own schema. A single Validate call then sets Result.
 */
using System.Collections.Generic;
using System.Linq;

using JalvaTec.Util;
using JalvaTec.Validation.Xml;

namespace JalvaTec.eForms.Services.Validator.Strategy.XML
{
    public class XmlNFeEventValidation : XmlNFeValidation
    {
        public Dictionary<string, string> EventsSchemaPath { get; set; }

        public XmlNFeEventValidation() : base()
        {
            EventsSchemaPath = new Dictionary<string, string>();
        }

        public override void Validate()
        {
            var validator = new XmlValidator();

            validator.SetDocumentContent(Content);

            validator.AddValidationPath(SchemaPath);


            // When the text has no detEvento, this step is skipped and only the main schema
            // applies.
            if (Content.Contains("detEvento"))
            {
                var detEventoList = Document.FindElements("infEvento")
                                            .Select(detEvento => new
                                            {
                                                tpEvento = detEvento.FindChild("tpEvento").Value,
                                                element = detEvento.FindChild("detEvento")
                                            })
                                            .ToList();

                detEventoList.ForEach(element =>
                {
                    if (EventsSchemaPath.ContainsKey(element.tpEvento))
                    {
                        // For example, events with codes A and B register two paths, and a
                        // detEvento whose parent's tpEvento is A matches only the first of them.
                        validator.AddValidationPath(Anchor.Element("detEvento"), EventsSchemaPath[element.tpEvento], (e) => e.Parent.FindChild("tpEvento").Value == element.tpEvento);
                    }
                });
            }


            validator.Validate();

            this.Result = validator.Result;
        }
    }
}
