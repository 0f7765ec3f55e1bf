/*
 * Validates MDFe XML against a main schema plus extra schemas chosen from data inside the
 * document. The base validator maps each MDFe's ide/modal code to a path in ModalSchemaPath and
 * anchors that schema at the first descendant of infModal. The event subclass repeats that step
 * and also maps each infEvento's tpEvento to a path in EventsSchemaPath, anchored at the first
 * element under detEvento. Every path goes onto one new XmlValidator before a single Validate
 * call, whose result becomes Result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;

using JalvaTec.Util;
using JalvaTec.Validation.Xml;

namespace JalvaTec.eForms.Services.Validator.Strategy.XML
{
    /// <summary>
    /// Replaces the base Validate instead of calling it, so the modal step is repeated here, this
    /// time guarded against a null or empty map.
    /// </summary>
    public class XmlMDFeEventValidation : XmlMDFeValidation
    {
        /// <summary>
        /// Keyed by the text of tpEvento; an event whose code has no key gets no extra schema.
        /// </summary>
        public Dictionary<string, string> EventsSchemaPath { get; set; }

        public XmlMDFeEventValidation() : base()
        {
            EventsSchemaPath = new Dictionary<string, string>();
        }

        public override void Validate()
        {
            var validator = new XmlValidator();

            validator.SetDocumentContent(this.Content);

            validator.AddValidationPath(SchemaPath);


            // An event document with no MDFe element yields an empty list here, which leaves only
            // the event schemas below to apply.
            var infModalList = Document.FindElements("MDFe")
                                       .Select(infModal => new
                                       {
                                           modal = infModal.FindChild("ide").FindChild("modal").Value,
                                           child = infModal.FindChild("infModal").Descendants().First().Name
                                       })
                                       .ToList();

            // Neither constructor assigns ModalSchemaPath, so it stays null unless a caller sets
            // it, and this guard then skips the modal step.
            if (ModalSchemaPath != null && ModalSchemaPath.Count > 0)
            {
                infModalList.ForEach(item =>
                {
                    if (ModalSchemaPath.ContainsKey(item.modal))
                    {
                        validator.AddValidationPath(Anchor.Element(item.child), ModalSchemaPath[item.modal]);
                    }
                });
            }


            // A raw text search on Content decides whether infEvento elements are scanned at all.
            if (Content.Contains("detEvento"))
            {
                // Content is the first element under detEvento, so an infEvento with tpEvento "A"
                // whose detEvento wraps element Y gives the pair ("A", Y).
                var detEventoList = Document.FindElements("infEvento")
                                            .Select(detEvento => new
                                            {
                                                tpEvento = detEvento.FindChild("tpEvento").Value,
                                                Content = detEvento.FindChild("detEvento").Descendants().First()
                                            })
                                            .ToList();

                detEventoList.ForEach(element =>
                {
                    if (EventsSchemaPath.ContainsKey(element.tpEvento))
                    {
                        // The anchor uses only the local name, while the predicate compares the
                        // full namespaced name, so only elements in the same namespace as Y are
                        // matched.
                        validator.AddValidationPath(Anchor.Element(element.Content.Name.LocalName), EventsSchemaPath[element.tpEvento], (e) => e.Name == element.Content.Name);
                    }
                });
            }


            validator.Validate();

            this.Result = validator.Result;
        }
    }

    /// <summary>
    /// Base MDFe validator, which runs the main schema and one schema per modal found in the
    /// document.
    /// </summary>
    public class XmlMDFeValidation : XmlValidation
    {
        public Dictionary<string, string> ModalSchemaPath { get; set; }

        /// <summary>
        /// The event subclass inherits this namespace because it does not override it.
        /// </summary>
        public override string DefaultNamespace
        {
            get { return "http://www.portalfiscal.inf.br/mdfe"; }
        }

        public XmlMDFeValidation() : base()
        {
        }

        public override void Validate()
        {
            var validator = new XmlValidator();

            validator.SetDocumentContent(this.Content);

            validator.AddValidationPath(SchemaPath);

            // Produces one entry per MDFe element; First throws when an infModal has no
            // descendants.
            var infModalList = Document.FindElements("MDFe")
                                       .Select(infModal => new
                                       {
                                           modal = infModal.FindChild("ide").FindChild("modal").Value,
                                           child = infModal.FindChild("infModal").Descendants().First().Name
                                       })
                                       .ToList();

            // ModalSchemaPath must be set before this method runs, because the constructor leaves
            // it null and ContainsKey is called on it for each entry.
            infModalList.ForEach(item =>
                {
                    if (ModalSchemaPath.ContainsKey(item.modal))
                    {
                        validator.AddValidationPath(Anchor.Element(item.child), ModalSchemaPath[item.modal]);
                    }
                });

            validator.Validate();

            this.Result = validator.Result;
        }
    }
}
