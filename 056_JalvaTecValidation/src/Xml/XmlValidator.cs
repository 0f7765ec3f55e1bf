/*
 * Validates an XML document against one or more registered XSD schemas and gathers element-level
 * errors into a ValidationResultSet. SetDocumentContent and at least one AddValidationContent or
 * AddValidationPath call must come before Validate, which otherwise throws. Validate checks the
 * whole document with the root-anchored schema and each anchored descendant with its own schema.
 * Schema errors reach ValidationCallback, which fills invalidElements. ParseInvalidElements then
 * runs a type-specific validation for each of those elements in parallel tasks, and the tasks add
 * their errors to result.
 */
using JalvaTec.Validation.Core;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.IO;
using System;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.Validation.Xml
{
    public class XmlValidator
    {
        /// <summary>
        /// Filled by ValidationCallback during a run and read by ParseInvalidElements; it is
        /// cleared at the start of each Validate.
        /// </summary>
        private List<AbstractXElement> invalidElements;
        private XDocument document;
        /// <summary>
        /// Default namespace of the document root; it serves as the target namespace for loaded
        /// schemas, for anchor names and for the empty prefix in ParseInvalidElements.
        /// </summary>
        private XNamespace defaultNamespace;
        private List<XmlValidationDetail> detailValidation;
        private ValidationResultSet result;
        /// <summary>
        /// Schemas loaded per detail, keyed by reference, because XmlValidationDetail does not
        /// override Equals.
        /// </summary>
        private readonly Dictionary<XmlValidationDetail, XmlSchemaSet> schemaSets = new Dictionary<XmlValidationDetail, XmlSchemaSet>();

        internal virtual XDocument Document
        {
            get { return document; }
        }
        internal virtual List<XmlValidationDetail> DetailValidation
        {
            get { return detailValidation; }
        }
        public virtual ValidationResultSet Result
        {

            get { return result; }
        }

        public XmlValidator()
        {
            this.invalidElements = new List<AbstractXElement>();
            this.result = new ValidationResultSet();
            this.detailValidation = new List<XmlValidationDetail>();
        }

        public virtual void Validate()
        {
            // A new result set and a cleared list of invalid elements on each run.
            result = new ValidationResultSet();
            invalidElements.Clear();
            // Called outside the try, so a missing document or schema throws to the caller instead
            // of landing in result.
            ValidateConfiguration();

            try
            {
                // The first detail anchored at the root validates the whole document.
                var rootSchemaDetail = detailValidation.FirstOrDefault(d => d.Anchor == Anchor.Root());
                if (rootSchemaDetail != null)
                {
                    XmlSchemaSet schemaSet = GetSchemaSet(rootSchemaDetail);
                    // Passing true attaches schema info to the nodes, which GetErrorElement and
                    // the element validations read through SchemaInfo.
                    document.Validate(schemaSet, ValidationCallback, true);
                }

                var otherSchemaDetails = detailValidation.Where(d => d.Anchor != Anchor.Root());
                foreach (var detail in otherSchemaDetails)
                {
                    // Descendants does not include the root element itself, and the anchor name is
                    // resolved in the document's default namespace.
                    var elements = document.Descendants(detail.Anchor.ToXName(defaultNamespace));
                    foreach (var element in elements)
                    {
                        if (detail.Condition(element))
                        {
                            XmlSchemaSet schemaSet = GetSchemaSet(detail);
                            // The first schema in the set and its first global element serve as
                            // the declaration for every matching element.
                            var schema = schemaSet.Schemas().OfType<XmlSchema>().First();
                            element.Validate(schema.Items.OfType<XmlSchemaElement>().First(), schemaSet, ValidationCallback, true);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                result.IsValid = false;
                result.Exception = ex;
            }

            ParseInvalidElements();
        }

        public virtual void SetDocumentContent(string content)
        {
            ValidateContent(content);
            // Line info is kept on the nodes, and content that is not well-formed XML makes Parse
            // throw.
            document = XDocument.Parse(content, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);

            defaultNamespace = document.Root.GetDefaultNamespace();
        }

        [ExcludeFromCodeCoverage]
        public virtual void AddValidationContent(string schemaContent)
        {
            AddValidationContent(Anchor.Root(), schemaContent);
        }

        [ExcludeFromCodeCoverage]
        public virtual void AddValidationContent(Anchor anchor, string schemaContent)
        {
            AddValidationContent(anchor, schemaContent, (doc) => { return true; });
        }

        /// <summary>
        /// Content is checked for null or empty before the reader is created; the overloads without
        /// a condition pass one that accepts every element.
        /// </summary>
        public virtual void AddValidationContent(Anchor anchor, string schemaContent, Func<XElement, Boolean> condition)
        {
            ValidateContent(schemaContent);

            // The reader is consumed when the schema is added, so each registered schema is read
            // only once; the loaded schema set is kept and reused afterwards.
            StringReader reader = new StringReader(schemaContent);
            detailValidation.Add(new XmlValidationDetail
            {
                Anchor = anchor,
                Reader = XmlReader.Create(reader),
                Condition = condition
            });
        }

        [ExcludeFromCodeCoverage]
        public virtual void AddValidationPath(string schemaPath)
        {
            AddValidationPath(Anchor.Root(), schemaPath);
        }

        [ExcludeFromCodeCoverage]
        public virtual void AddValidationPath(Anchor anchor, string schemaPath)
        {
            AddValidationPath(anchor, schemaPath, (doc) => { return true; });
        }

        public virtual void AddValidationPath(Anchor anchor, string schemaPath, Func<XElement, Boolean> condition)
        {
            // Fails at registration, not during Validate, if the path is empty or names no
            // existing file.
            ValidatePath(schemaPath);

            detailValidation.Add(new XmlValidationDetail
            {
                Anchor = anchor,
                Reader = XmlReader.Create(schemaPath),
                Condition = condition
            });
        }

        private void ValidateConfiguration()
        {
            if (document == null)
            {
                throw new ArgumentNullException("Document", "There's no document to validate.");
            }

            if (detailValidation.Count == 0)
            {
                throw new ArgumentNullException("DetailValidation", "There's no schema file configurated to use in validation.");
            }
        }

        private void ValidationCallback(object source, ValidationEventArgs e)
        {
            AbstractXElement invalidElement = null;
            // Any schema error makes the document invalid, even one the detail checks cannot explain.
            result.IsValid = false;

            // Errors from attributes and elements are recorded with their exception; other sources
            // only mark the result invalid.
            if (source is XAttribute)
            {
                invalidElement = (AbstractXElement)(source as XAttribute);
            }
            else if (source is XElement)
            {
                invalidElement = (AbstractXElement)(source as XElement);
            }

            if (invalidElement != null)
            {
                invalidElement.Exception = e.Exception;
                invalidElements.Add(invalidElement);
            }
        }

        private XmlSchemaSet GetSchemaSet(XmlValidationDetail detail)
        {
            XmlSchemaSet schemaSet;
            // For a root xmlns of "urn:a", the schema is added with target namespace "urn:a".
            if (!schemaSets.TryGetValue(detail, out schemaSet))
            {
                schemaSet = new XmlSchemaSet();
                schemaSet.Add(defaultNamespace.NamespaceName, detail.Reader);
                schemaSets.Add(detail, schemaSet);
            }
            return schemaSet;
        }

        private static void ValidateContent(string content)
        {
            // An empty string is rejected too, and it is also reported as ArgumentNullException.
            if (string.IsNullOrEmpty(content))
            {
                throw new ArgumentNullException("content", "The file's content cannot be empty or null.");
            }
        }

        private static void ValidatePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("content", "The file's path cannot be empty or null.");
            }

            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The informed file doesn't exists.", path);
            }
        }

        private void ParseInvalidElements()
        {
            List<Task> tasks = new List<Task>(invalidElements.Count);

            // A reader over the document supplies its name table and is closed right away; only
            // the table is kept.
            var reader = document.CreateReader();
            XmlNameTable nameTable = reader.NameTable;
            reader.Close();

            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(nameTable);
            // The empty prefix maps to the default namespace, so values parsed in the pattern
            // check can resolve unprefixed names.
            namespaceManager.AddNamespace("", defaultNamespace.NamespaceName);

            foreach (var element in invalidElements)
            {
                var errorElement = GetErrorElement(element);
                // Configures the element so it can have information about itself
                errorElement.NameTable = nameTable;
                errorElement.NamespaceManager = namespaceManager;
                // One task runs per invalid element, concurrently, and all of them write into the
                // same result.
                var task = ValidateElement(errorElement);
                tasks.Add(task);
            }

            try
            {
                // ValidationException is caught inside each task, so only other failures arrive
                // here, and the first one becomes result.Exception.
                Task.WaitAll(tasks.ToArray());
            }
            catch (AggregateException ex)
            {
                result.Exception = ex.InnerException;
                result.IsValid = false;
            }
        }

        private AbstractXElement GetErrorElement(AbstractXElement element)
        {
            // Walks up Parent until a node has a schema type or has no parent; that node is
            // returned even if it has no schema type.
            if (element.SchemaInfo.SchemaType == null && element.Parent != null)
            {
                return GetErrorElement((AbstractXElement)element.Parent);
            }

            return element;
        }

        private Task ValidateElement(AbstractXElement element)
        {
            return Task.Factory.StartNew(() =>
            {
                var elementValidation = XmlValidationFactory.Create(element.TypeName);
                
                try
                {
                    elementValidation.InitializeComponents(element);
                    elementValidation.Validate();
                }
                catch (ValidationException ex)
                {
                    // Each check throws at its first failure, so this adds at most one error per
                    // task.
                    result.AddError(ex.Result);
                }
            });
        }
    }
}
