using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Validates an XML against one XSD of the connector's schema folders. Each schema (folder, file
    /// and target namespace) is read and compiled once and kept for the later validations.
    /// </summary>
    public class SchemaValidationManager
    {
        private static readonly SchemaValidationManager _instance = new SchemaValidationManager();
        private readonly ConcurrentDictionary<string, XmlSchemaSet> _schemas = new ConcurrentDictionary<string, XmlSchemaSet>(StringComparer.OrdinalIgnoreCase);

        protected SchemaValidationManager()
        {
        }

        public static SchemaValidationManager GetInstance()
        {
            return _instance;
        }

        public bool ValidateSchema(string schemaPath, string xml, string schemaFile, string targetNamespace = null)
        {
            string failedDescription;
            return ValidateSchema(schemaPath, xml, schemaFile, targetNamespace, out failedDescription);
        }

        /// <summary>
        /// False with the schema errors (one per line) in failedDescription when the XML does not
        /// follow the schema, or when the XML or the schema can't be read.
        /// </summary>
        public bool ValidateSchema(string schemaPath, string xml, string schemaFile, string targetNamespace, out string failedDescription)
        {
            var errors = new List<string>();
            try
            {
                var document = new XmlDocument();
                document.Schemas = GetSchemaSet(schemaPath, schemaFile, targetNamespace);
                document.LoadXml(xml);
                document.Validate((o, e) => errors.Add(e.Message));
            }
            catch (Exception ex)
            {
                errors.Add(ex.Message);
            }

            failedDescription = string.Join(Environment.NewLine, errors);
            return errors.Count == 0;
        }

        private XmlSchemaSet GetSchemaSet(string schemaPath, string schemaFile, string targetNamespace)
        {
            string file = Path.Combine(schemaPath, schemaFile);
            return _schemas.GetOrAdd(file + "|" + targetNamespace, k =>
            {
                var set = new XmlSchemaSet();
                set.Add(targetNamespace, file);
                set.Compile();
                return set;
            });
        }
    }

    /// <summary>
    /// The schema validation of the entry documents (received NFe, CTe, CTe OS, MDFe and their
    /// events), with schemas of its own folders.
    /// </summary>
    public class EntrySchemaValidationManager : SchemaValidationManager
    {
        private static readonly EntrySchemaValidationManager _instance = new EntrySchemaValidationManager();

        private EntrySchemaValidationManager()
        {
        }

        public new static EntrySchemaValidationManager GetInstance()
        {
            return _instance;
        }
    }
}
