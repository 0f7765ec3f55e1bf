using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Base of the event verifiers (Verify*Event): checks the order of the record codes of an event
    /// TXT (ProcessSemantic, written by each document kind) and the values of the converted event
    /// objects against their ValidateInfo attributes. Errors go to ErrorList.
    /// </summary>
    public abstract class TransformToXmlVerifyData
    {
        /// <summary>Field separator of the TXT records (see AbstractTransformToXml.Separator).</summary>
        protected static char Separator => AbstractTransformToXml.Separator;

        /// <summary>Lines of the event TXT being checked.</summary>
        protected string[] _lines = new string[0];

        /// <summary>Index, in _lines, of the record being checked.</summary>
        protected int _lineNumber;

        public List<TransformError> ErrorList { get; } = new List<TransformError>();

        public string[] Lines
        {
            get => _lines;
            set => _lines = value ?? new string[0];
        }

        /// <summary>Checks the record order of Lines.</summary>
        public void Validate()
        {
            _lineNumber = 0;
            ProcessSemantic();
        }

        /// <summary>Checks each record code against its neighbours; one error per broken rule.</summary>
        protected abstract void ProcessSemantic();

        /// <summary>Type of the object a record code is converted into, null for an unknown code.</summary>
        protected abstract Type ReturnLineType(string value);

        /// <summary>Adds an error for the record being checked (line numbers start at 1).</summary>
        protected void AddError(string message, string code = null)
        {
            ErrorList.Add(new TransformError(_lineNumber + 1, code ?? string.Empty, string.Empty, string.Empty, message));
        }

        /// <summary>
        /// Walks the converted object and checks every field carrying ValidateInfo: a mandatory field
        /// must be filled, and a filled one must respect MinLenght/MaxLenght. A CustomVerifyAction
        /// names a method of the verifier (string value, field name) that makes the field's own check.
        /// </summary>
        public void ValidateAttributes(Type type, object value)
        {
            if (value == null || type == null)
                return;

            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var fieldValue = field.GetValue(value);
                var infos = (ValidateInfoAttribute[])field.GetCustomAttributes(typeof(ValidateInfoAttribute), true);

                if (infos.Length == 0)
                {
                    ValidateChildren(fieldValue);
                    continue;
                }

                foreach (var info in infos)
                {
                    var name = string.IsNullOrEmpty(info.TagName) ? field.Name : info.TagName;

                    if (!string.IsNullOrEmpty(info.CustomVerifyAction))
                    {
                        var method = GetType().GetMethod(info.CustomVerifyAction,
                            BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                        if (method != null)
                            method.Invoke(this, new object[] { Convert.ToString(fieldValue), name });
                        continue;
                    }

                    if (fieldValue is string text)
                    {
                        if (string.IsNullOrEmpty(text))
                        {
                            if (!info.Optional)
                                ErrorList.Add(new TransformError(0, string.Empty, type.Name, name,
                                    string.Format("O campo '{0}' é obrigatório.", name)));
                            continue;
                        }

                        if ((info.MinLenght > -1 && text.Length < info.MinLenght)
                            || (info.MaxLenght > -1 && text.Length > info.MaxLenght))
                        {
                            ErrorList.Add(new TransformError(0, string.Empty, type.Name, name,
                                string.Format("O campo '{0}' deve ter entre {1} e {2} caracteres.", name, info.MinLenght, info.MaxLenght)));
                        }
                    }
                    else if (fieldValue == null)
                    {
                        if (!info.Optional)
                            ErrorList.Add(new TransformError(0, string.Empty, type.Name, name,
                                string.Format("O campo '{0}' é obrigatório.", name)));
                    }
                    else
                    {
                        ValidateChildren(fieldValue);
                    }
                }
            }
        }

        private void ValidateChildren(object fieldValue)
        {
            if (fieldValue == null || fieldValue is string || fieldValue.GetType().IsPrimitive || fieldValue is Enum)
                return;

            if (fieldValue is IEnumerable items)
            {
                foreach (var item in items)
                    if (item != null && !(item is string))
                        ValidateAttributes(item.GetType(), item);
                return;
            }

            ValidateAttributes(fieldValue.GetType(), fieldValue);
        }
    }
}
