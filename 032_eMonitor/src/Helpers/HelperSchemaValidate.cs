/*
 * Runs schema validation of an XML document through XmlNFeEventValidation and converts what it
 * reports into SchemaDocumentsDetailModel rows for display. The validator needs Content and
 * SchemaPath set before Validate is called, and its Result is read only after that call.
 */
using JalvaTec.eForms.Services.Validator.Strategy.XML;
using System;
using System.Collections.Generic;
using System.Linq;
using eMonitor.Models;

namespace eMonitor.Helpers
{
    public static class HelperSchemaValidate
    {
        /// <summary>
        /// Returns an empty list when the document is valid; otherwise one row for the validator's
        /// exception, if there is one, followed by one row per schema error with line, element
        /// path, parent name, tag and message.
        /// </summary>
        public static List<SchemaDocumentsDetailModel> ValidateXml(string document, String schemaPath)
        {
            var errors = new List<SchemaDocumentsDetailModel>();
            try
            {
                var validateXml = new XmlNFeEventValidation
                {
                    Content = document,
                    SchemaPath = schemaPath
                };

                validateXml.Validate();

                if (!validateXml.Result.IsValid)
                {
                    // A validator exception becomes its own row that carries only the message, so
                    // Line, Tag and Description stay at their defaults.
                    if (validateXml.Result.Exception != null)
                        errors.Add(new SchemaDocumentsDetailModel { Exception = validateXml.Result.Exception.Message });

                    if (validateXml.Result.GetErrors().Any())
                    {
                        foreach (var error in validateXml.Result.GetErrors())
                        {
                            var groupName = string.Empty;
                            var parent = error.Element;
                            // GroupName stays empty unless the failing element reports a parent
                            // name.
                            if (parent.Parent != null)
                            {
                                groupName = parent.Parent;
                            }

                            var parent1 = error.Element;
                            // GroupId falls back to an empty string when FullPath is null or
                            // empty.
                            errors.Add(new SchemaDocumentsDetailModel
                            {
                                Line = parent1.LineNumber,
                                GroupId = string.IsNullOrEmpty(parent.FullPath) ? string.Empty : parent.FullPath,
                                GroupName = groupName,
                                Tag = error.Element.Name,
                                Description = error.Message
                            });
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }

            return errors;
        }
    }
}
