/*
 * Declares three field attributes. ValidateInfo's public fields describe a field's data type,
 * length and value bounds, order, tag name, unique id and custom check name. ValidateChoice names
 * fields in one string with a both-empty flag. Format names a format string, id and function.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    [Serializable]

    public class ValidateInfoAttribute : Attribute
    {
        public Type DataType;
        public bool Optional;
        public string CustomVerifyAction;
        public string UniqueId;

        /// <summary>
        /// The bounds and Order default to -1, so a field annotated without them carries -1.
        /// TagName starts empty and MustHaveSeparator starts true.
        /// </summary>
        public int MinLenght = -1;
        public int MaxLenght = -1;

        public int Order = -1;
        public string TagName = string.Empty;

        public int MinValue = -1;
        public int MaxValue = -1;

        public bool MustHaveSeparator = true;
    }

    [Serializable]
    public class ValidateChoiceAttribute : Attribute
    {
        public string FieldNames;
        public bool CanBeBothEmpty;
    }

    [Serializable]
    public class FormatAttribute : Attribute
    {
        public string FormatString;
        public string FormatId;
        public string FormatFunction;
    }
}
