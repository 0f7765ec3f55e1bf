/*
 * Validates XML text against an XSD supplied as text. The document is read through a validating
 * reader, and error-severity messages are collected instead of stopping at the first one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace TORRELIO.Space.Base.Middleware.NServiceBus
{
	sealed class SchemaValidation
	{
		readonly List<string> _errors = new List<string>();

        public string[] Errors => _errors.ToArray();

		public void Validate(string xml, string schema)
        {
            // Errors left by an earlier call are cleared, so Errors reflects only the latest call;
            // the callback drops warnings.
            _errors.Clear();
            try
            {
                var schemas = new XmlSchemaSet();
                schemas.Add(null, XmlReader.Create(new StringReader(schema)));

                var readerSettings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
                readerSettings.Schemas.Add(schemas);
                readerSettings.ValidationEventHandler += ValidationCallBack;

                var reader = XmlReader.Create(new StringReader(xml), readerSettings);
                
                // Reading to the end is what drives validation. Malformed XML throws from Read
                // instead of being collected.
                while (reader.Read())
                {
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        private void ValidationCallBack(object sender, ValidationEventArgs eventArgs)
        {
            if (eventArgs.Severity == XmlSeverityType.Error)
            {
                _errors.Add(eventArgs.Message);
            }
        }
	}
}
