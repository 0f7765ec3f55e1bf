using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;

using JalvaTec.eForms.DataServices.XmlData.Engines;

namespace JalvaTec.eForms.DataServices.XmlData.Managers
{
    /// <summary>
    /// Base of the print-data managers. ProcessType fills a document object from the authorised XML
    /// (element by element, by the field names; repeated groups through ArrayListTypes);
    /// ProcessGenerateType writes the filled object out as print registers
    /// (&lt;register&gt;&lt;attribute&gt;NAME&lt;/attribute&gt;&lt;value&gt;VALUE&lt;/value&gt;&lt;/register&gt;), one for every field
    /// whose "group.field" the manager's Attributes maps to a register name. Registers of a repeated
    /// group carry the item's position after a dot ("COBR_DUP_NDUP.0").
    /// </summary>
    public abstract class AbstractXmlDataManager
    {
        private const string RegisterPattern = "<register><attribute>{0}</attribute><value>{1}</value></register>";

        private static readonly IDictionary<string, Type> NoTypes = new Dictionary<string, Type>();
        private static readonly IDictionary<string, string> NoAttributes = new Dictionary<string, string>();
        private static readonly IDictionary<string, Hashtable> NoCodes = new Dictionary<string, Hashtable>();

        /// <summary>The engine the manager works for (masks, log).</summary>
        protected AbstractConvertXmlToXmlDataEngine _engine;

        /// <summary>Assembly the document objects are created from.</summary>
        protected Assembly _assembly = typeof(AbstractXmlDataManager).Assembly;

        protected AbstractXmlDataManager(AbstractConvertXmlToXmlDataEngine engine)
        {
            _engine = engine;
        }

        /// <summary>Write coded values (CodeFields) with their descriptions.</summary>
        public bool ConvertCodesToString { get; set; } = true;

        /// <summary>Item type of each repeated group, by the group's element name.</summary>
        public virtual IDictionary<string, Type> ArrayListTypes => NoTypes;

        /// <summary>Register name of each "group.field" written to the print data.</summary>
        public virtual IDictionary<string, string> Attributes => NoAttributes;

        /// <summary>Descriptions of coded values, by register name.</summary>
        public virtual IDictionary<string, Hashtable> CodeFields => NoCodes;

        /// <summary>Extra registers a document kind derives from a written one.</summary>
        public virtual void GetRegisterValueOnlyXMLData(StringBuilder sb, string attr, string value, int index, string parentName, int counter = 0)
        {
        }

        /// <summary>
        /// Fills obj (of type) from element: string fields from the child element of the same name
        /// (or the attribute, for XmlAttribute fields), object fields from the child group (or from
        /// element itself when it bears the field's name), repeated groups (ArrayList) from every
        /// child of that name.
        /// </summary>
        protected void ProcessType(Type type, string name, object obj, XElement element)
        {
            if (obj == null || element == null)
                return;

            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.IsDefined(typeof(XmlIgnoreAttribute), true))
                    continue;

                var elementName = ElementName(field);

                if (field.FieldType == typeof(string))
                {
                    string value = null;
                    if (field.IsDefined(typeof(XmlAttributeAttribute), true))
                        value = element.Attributes().FirstOrDefault(a => a.Name.LocalName == elementName)?.Value;
                    else
                        value = Children(element, elementName).FirstOrDefault()?.Value;

                    if (value != null)
                        field.SetValue(obj, value);
                }
                else if (typeof(IList).IsAssignableFrom(field.FieldType))
                {
                    var list = (IList)field.GetValue(obj);
                    if (list == null)
                    {
                        list = (IList)Activator.CreateInstance(field.FieldType);
                        field.SetValue(obj, list);
                    }

                    Type itemType;
                    if (ArrayListTypes == null || !ArrayListTypes.TryGetValue(elementName, out itemType))
                        itemType = ItemType(field);

                    foreach (var child in Children(element, elementName))
                    {
                        if (itemType == null || itemType == typeof(string))
                        {
                            list.Add(child.Value);
                            continue;
                        }

                        var item = Activator.CreateInstance(itemType);
                        ProcessType(itemType, elementName, item, child);
                        list.Add(item);
                    }
                }
                else if (field.FieldType.IsClass)
                {
                    // An item wrapper (CTeOriginalDocument400VO.infNFe) is given the item element
                    // itself, which bears the field's name and has no child of that name.
                    var child = Children(element, elementName).FirstOrDefault()
                        ?? (element.Name.LocalName == elementName ? element : null);
                    if (child == null)
                        continue;

                    var value = field.GetValue(obj) ?? Activator.CreateInstance(field.FieldType);
                    ProcessType(field.FieldType, elementName, value, child);
                    field.SetValue(obj, value);
                }
            }
        }

        /// <summary>
        /// Writes the registers of obj: every filled string field mapped in Attributes as
        /// "parentName.field", then its groups; the items of a repeated group are written with their
        /// position (or, inside an item already indexed, with counter).
        /// </summary>
        protected void ProcessGenerateType(Type type, string prefix, string parentName, object obj, StringBuilder sb, int index = -1, int counter = -1)
        {
            if (obj == null)
                return;

            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var elementName = ElementName(field);
                var value = field.GetValue(obj);
                if (value == null)
                    continue;

                if (field.FieldType == typeof(string))
                {
                    string attr;
                    if (Attributes != null && Attributes.TryGetValue(parentName + "." + elementName, out attr))
                    {
                        var text = (string)value;
                        if (text.Length == 0)
                            continue;

                        text = _engine != null ? _engine.GetMask(elementName, text, parentName) : text;
                        GetRegisterValue(sb, attr, text, index, counter);
                        GetRegisterValueOnlyXMLData(sb, attr, text, index, parentName, counter);
                    }
                }
                else if (value is IList list)
                {
                    for (var i = 0; i < list.Count; i++)
                    {
                        var item = list[i];
                        if (item == null)
                            continue;

                        if (index < 0)
                            ProcessGenerateType(item.GetType(), prefix, elementName, item, sb, i, counter);
                        else
                            ProcessGenerateType(item.GetType(), prefix, elementName, item, sb, index, i);
                    }
                }
                else if (field.FieldType.IsClass)
                {
                    ProcessGenerateType(field.FieldType, prefix, elementName, value, sb, index, counter);
                }
            }
        }

        /// <summary>
        /// Appends one register; a coded value is written with its description when
        /// ConvertCodesToString is on.
        /// </summary>
        protected void GetRegisterValue(StringBuilder sb, string attr, string value, int index = -1, int counter = -1)
        {
            Hashtable codes;
            if (ConvertCodesToString && value != null && CodeFields != null && CodeFields.TryGetValue(attr, out codes) && codes.ContainsKey(value))
                value = Convert.ToString(codes[value]);

            var name = attr;
            if (index >= 0)
                name += "." + index;
            if (counter >= 0)
                name += "." + counter;

            sb.Append(Environment.NewLine);
            sb.AppendFormat(RegisterPattern, name, value);
        }

        /// <summary>IBGE code of a state (UF) abbreviation; 0 for an unknown one.</summary>
        protected int GetcUF(string uf)
        {
            int code;
            return uf != null && UfCodes.TryGetValue(uf.Trim().ToUpperInvariant(), out code) ? code : 0;
        }

        /// <summary>
        /// Module 11 check digit of a barcode or access key (weights 2 to 9 from the right; a rest of
        /// 0 or 1 gives 0).
        /// </summary>
        protected string CalcVerifyDigit(string digits)
        {
            var sum = 0;
            var weight = 2;
            for (var i = digits.Length - 1; i >= 0; i--)
            {
                if (!char.IsDigit(digits[i]))
                    continue;
                sum += (digits[i] - '0') * weight;
                weight = weight == 9 ? 2 : weight + 1;
            }

            var rest = sum % 11;
            return (rest < 2 ? 0 : 11 - rest).ToString();
        }

        private static readonly IDictionary<string, int> UfCodes = new Dictionary<string, int>
        {
            { "RO", 11 }, { "AC", 12 }, { "AM", 13 }, { "RR", 14 }, { "PA", 15 }, { "AP", 16 }, { "TO", 17 },
            { "MA", 21 }, { "PI", 22 }, { "CE", 23 }, { "RN", 24 }, { "PB", 25 }, { "PE", 26 }, { "AL", 27 },
            { "SE", 28 }, { "BA", 29 }, { "MG", 31 }, { "ES", 32 }, { "RJ", 33 }, { "SP", 35 }, { "PR", 41 },
            { "SC", 42 }, { "RS", 43 }, { "MS", 50 }, { "MT", 51 }, { "GO", 52 }, { "DF", 53 }
        };

        private static string ElementName(FieldInfo field)
        {
            var element = (XmlElementAttribute)field.GetCustomAttributes(typeof(XmlElementAttribute), true).FirstOrDefault();
            if (element != null && !string.IsNullOrEmpty(element.ElementName))
                return element.ElementName;
            var attribute = (XmlAttributeAttribute)field.GetCustomAttributes(typeof(XmlAttributeAttribute), true).FirstOrDefault();
            if (attribute != null && !string.IsNullOrEmpty(attribute.AttributeName))
                return attribute.AttributeName;
            return field.Name;
        }

        private static Type ItemType(FieldInfo field)
        {
            var element = (XmlElementAttribute)field.GetCustomAttributes(typeof(XmlElementAttribute), true).FirstOrDefault();
            if (element != null && element.Type != null)
                return element.Type;
            return field.FieldType.IsGenericType ? field.FieldType.GetGenericArguments()[0] : null;
        }

        private static IEnumerable<XElement> Children(XElement element, string name)
        {
            return element.Elements().Where(e => e.Name.LocalName == name);
        }
    }
}
