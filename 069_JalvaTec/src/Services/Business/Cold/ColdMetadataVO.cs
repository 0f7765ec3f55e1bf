/*
 * Builds a record of document metadata from an XML definition and answers questions about its
 * fields. LoadFields passes the XML to GetFieldsFromXml. That method reads the root attributes
 * into the private fields and turns each child of "fields" into a DataFieldVO, SearchFieldVO or
 * DocumentFieldVO. Each of these points back to this object through Metadata. The children of
 * "additionalparameters" go into AdditionalAttributes. After loading, the lookup and filter
 * methods work only on the fields list, so they return nothing useful until LoadFields has run or
 * the list has been set directly.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.Services.Business.Cold
{
    [Serializable()]
    public class ColdMetadataVO  : ICloneable
    {
        /// <summary>
        /// The defaults below stay in place when the XML leaves out an optional root attribute:
        /// tablename, oid or invertuserpermissionlogicaloperator.
        /// </summary>
        private string _name = InitField.iTextOpt;
        private string _tablename = InitField.iTextOpt;
        private int _oid = InitField.iNumberOpt;
        private int _version = InitField.iNumberOpt;
        private bool _allowMultiplePages = false;
        private List<ColdFieldVO> _fields = new List<ColdFieldVO>();
        private NameValueCollection _additionalAttributes = new NameValueCollection();
        private SpecialMetadataKind _specialKind = SpecialMetadataKind.None;
        private bool _invertUserPermissionLogicalOperator = false;
        /// <summary>
        /// Parsing does not set this flag; only the HasEvent setter changes it.
        /// </summary>
        private bool hasEvent = false;

        public bool AllowMultiplePages
        {
            get { return _allowMultiplePages; }
            set { _allowMultiplePages = value; }
        }

        public bool InvertUserPermissionLogicalOperator
        {
            get { return _invertUserPermissionLogicalOperator; }
            set { _invertUserPermissionLogicalOperator = value; }
        }

        public NameValueCollection AdditionalAttributes
        {
            get { return _additionalAttributes; }
            set { _additionalAttributes = value; }
        }

        public SpecialMetadataKind SpecialKind
        {
            get { return _specialKind; }
            set { _specialKind = value; }
        }

        public static string OrderByAttributeName = "orderbystring";

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string tablename
        {
            get { return _tablename; }
            set { _tablename = value; }
        }

        public int oid
        {
            get { return _oid; }
            set { _oid = value; }
        }

        public int version
        {
            get { return _version; }
            set { _version = value; }
        }

        public List<ColdFieldVO> fields
        {
            get { return _fields; }
            set { _fields = value; }
        }

        public bool HasEvent
        {
            get { return hasEvent; }
            set { hasEvent = value; }
        }

        /// <summary>
        /// Returns the first field whose name matches, ignoring case, or null when none does. For
        /// example, "Numero" finds a field named "NUMERO".
        /// </summary>
        public ColdFieldVO findFieldByName(string name)
        {
            foreach (ColdFieldVO field in _fields)
            {
                if (field.name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return field;
            }
            return null;
        }

        /// <summary>
        /// Works the same way as findFieldByName but compares against databaseName, so it maps a
        /// column name back to its field.
        /// </summary>
        public ColdFieldVO FindFieldByDatabaseName(string databaseColumnName)
        {
            foreach (ColdFieldVO field in _fields)
            {
                if (field.databaseName.Equals(databaseColumnName, StringComparison.OrdinalIgnoreCase))
                    return field;
            }
            return null;
        }

        /// <summary>
        /// MemberwiseClone gives a shallow copy. The clone shares the same fields list and
        /// AdditionalAttributes collection, and those fields still have Metadata pointing at the
        /// original object.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// isProcess keeps hidden search fields that would otherwise be dropped. GetFieldsFromXml
        /// adds to the current list and returns that same list, so a second call keeps the fields
        /// from the first call.
        /// </summary>
        public void LoadFields(string xml, bool isProcess = false)
        {
            _fields = this.GetFieldsFromXml(xml, isProcess);
        }

        /// <summary>
        /// Builds a comma-separated column list from visible fields that are DataFieldVO or
        /// SearchFieldVO, in list order, with OID put in front. For example, visible columns NUM
        /// and DT give "OID,NUM,DT", and with the filter set to With the result is
        /// "OID,NUM,DT,MANIFESTACAO".
        /// </summary>
        public string GetVisibleFields(ManifestationDocumentFilter manifestationDocumentFilter)
        {
            var _strSelectShow = string.Empty;

            foreach (var _fieldVO in fields.Where(item => item.visible && (item is DataFieldVO || item is SearchFieldVO)))
            {
                // OID is added only once, before the first matching column. With no matching
                // fields the string stays empty and OID is never added.
                if (string.IsNullOrEmpty(_strSelectShow))
                    _strSelectShow = "OID,";

                _strSelectShow += $"{_fieldVO.databaseName},";
            }

            // Drops the trailing comma left by the loop. If no field matched, the result is either
            // empty or just ",MANIFESTACAO".
            if (!string.IsNullOrEmpty(_strSelectShow))
                _strSelectShow = _strSelectShow.Remove(_strSelectShow.Length - 1);

            if (manifestationDocumentFilter == ManifestationDocumentFilter.With)
                _strSelectShow += ",MANIFESTACAO";

            return _strSelectShow;
        }

        /// <summary>
        /// Returns a new list of the fields flagged IsIdentifier, in their stored order. Changing
        /// that list does not change _fields.
        /// </summary>
        public List<ColdFieldVO> GetIdentifierFieldList()
        {
            List<ColdFieldVO> _identifierFieldList = new List<ColdFieldVO>();

            foreach (ColdFieldVO _identifierField in _fields)
            {
                if (_identifierField.IsIdentifier)
                {
                    _identifierFieldList.Add(_identifierField);
                }
            }

            return _identifierFieldList;
        }

        /// <summary>
        /// Returns a new list of the fields flagged Allowable, in their stored order.
        /// </summary>
        public List<ColdFieldVO> GetAllowebleFieldList()
        {
            List<ColdFieldVO> _allowebleFieldList = new List<ColdFieldVO>();

            foreach (ColdFieldVO _allowebleField in _fields)
            {
                if (_allowebleField.Allowable)
                {
                    _allowebleFieldList.Add(_allowebleField);
                }
            }

            return _allowebleFieldList;
        }

        /// <summary>
        /// Ignores case, so "nfe" and "NFe" both give NFe. Any unlisted text gives None, and a null
        /// string throws.
        /// </summary>
        private SpecialMetadataKind GetSpecialKind(string kindString)
        {
            switch (kindString.ToUpper())
            {
                case "NFE":
                    return SpecialMetadataKind.NFe;
                case "CTE":
                    return SpecialMetadataKind.CTe;
                case "CTEOS":
                    return SpecialMetadataKind.CTeOS;
                case "CTEENTRADA":
                    return SpecialMetadataKind.CTeEntrada;
                case "MDFE":
                    return SpecialMetadataKind.MDFe;
                default:
                    return SpecialMetadataKind.None;
            }
        }

        /// <summary>
        /// The XmlDocument indexer returns null for a missing attribute, so a missing name,
        /// version, specialkind or allowmultiplepages makes .Value throw. A malformed value makes
        /// Convert throw. Either way loading stops part way through.
        /// </summary>
        private List<ColdFieldVO> GetFieldsFromXml(string xml, bool isProcess = false)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement mainNode = doc.DocumentElement;

            _name = mainNode.Attributes["name"].Value;

            // tablename is optional. If it is missing, the exception is swallowed and the earlier
            // value is kept.
            try
            {
                _tablename = mainNode.Attributes["tablename"].Value;
            }
            catch { }

            _version = Convert.ToInt32(mainNode.Attributes["version"].Value);

            _specialKind = GetSpecialKind(mainNode.Attributes["specialkind"].Value);

            // Convert.ToBoolean accepts only "true" or "false" in any case. A value such as "1"
            // throws FormatException here.
            _allowMultiplePages = Convert.ToBoolean(mainNode.Attributes["allowmultiplepages"].Value);

            try
            {
                // When the attribute is missing, ?.Value gives null, which Convert.ToBoolean turns
                // into false. Text that cannot be parsed throws, and the catch then keeps the
                // earlier value.
                _invertUserPermissionLogicalOperator = Convert.ToBoolean(mainNode.Attributes["invertuserpermissionlogicaloperator"]?.Value);
            }
            catch { }

            try
            {
                // When oid is missing or is not a number, the exception is swallowed and _oid
                // keeps its earlier value, InitField.iNumberOpt on a new object.
                _oid = Convert.ToInt32(mainNode.Attributes["oid"].Value);
            }
            catch { }

            foreach (XmlNode node in mainNode.ChildNodes)
            {
                // Node names are matched exactly and case-sensitively. Child elements with other
                // names are skipped without error.
                if (node.Name == "fields" && node.HasChildNodes)
                {
                    foreach (XmlNode attNode in node.ChildNodes)
                    {
                        if (attNode.Name == "common")
                        {
                            this.AddCommonField(attNode, this.fields);
                        }
                        else if (attNode.Name == "search")
                        {
                            this.AddSearchField(attNode, this.fields, isProcess);
                        }
                        else if (attNode.Name == "document")
                        {
                            this.AddDocumentField(attNode, this.fields);
                        }
                    }
                }
                else if (node.Name == "additionalparameters" && node.HasChildNodes)
                {
                    // Each parameter element must have both name and value attributes.
                    // NameValueCollection.Add with a name already present keeps both values under
                    // that key.
                    foreach (XmlNode attNode in node.ChildNodes)
                    {
                        string name = attNode.Attributes["name"].Value;
                        string value = attNode.Attributes["value"].Value;
                        _additionalAttributes.Add(name, value);
                    }
                }
            }

            return fields;
        }

        /// <summary>
        /// A search field is added only when its visible attribute is true or isProcess is set.
        /// visible is read first, so it must be present even when isProcess is true.
        /// </summary>
        private void AddSearchField(XmlNode attNode, List<ColdFieldVO> fields, bool isProcess = false)
        {
            SearchFieldVO _fieldVO = new SearchFieldVO();

            if (attNode.Name == "search")
            {
                if ((Convert.ToBoolean(attNode.Attributes["visible"].Value)) || isProcess)
                {
                    SetSearchFieldAttributes(attNode, _fieldVO);
                    // Metadata is set only after every attribute has parsed, so a field that
                    // throws is never linked or added.
                    _fieldVO.Metadata = this;
                    fields.Add(_fieldVO);
                }
            }
        }

        /// <summary>
        /// Unlike search fields, common fields are added whether or not they are visible.
        /// GetVisibleFields filters them later. decimal and substrregex are the only optional
        /// attributes here.
        /// </summary>
        private void AddCommonField(XmlNode attNode, List<ColdFieldVO> fields)
        {
            if (attNode.Name == "common")
            {
                DataFieldVO _fieldVO = new DataFieldVO();

                _fieldVO.name = attNode.Attributes["name"].Value;
                _fieldVO.description = attNode.Attributes["description"].Value;
                _fieldVO.size = Convert.ToInt32(attNode.Attributes["size"].Value);

                _fieldVO.type = GetFieldType(attNode.Attributes["fieldkind"].Value);

                _fieldVO.databaseName = attNode.Attributes["databasename"].Value;
                _fieldVO.InputFormat = attNode.Attributes["inputformat"].Value;
                _fieldVO.DatabaseFormat = attNode.Attributes["databaseformat"].Value;
                _fieldVO.required = Convert.ToBoolean(attNode.Attributes["required"].Value);
                _fieldVO.visible = Convert.ToBoolean(attNode.Attributes["visible"].Value);
                _fieldVO.IsIdentifier = Convert.ToBoolean(attNode.Attributes["isidentifier"].Value);
                _fieldVO.Allowable = Convert.ToBoolean(attNode.Attributes["allowable"].Value);

                if (attNode.Attributes["decimal"] != null)
                    _fieldVO.Decimal = Convert.ToInt32(attNode.Attributes["decimal"].Value);

                if (attNode.Attributes["substrregex"] != null)
                    _fieldVO.SubstrRegex = attNode.Attributes["substrregex"].Value;

                _fieldVO.Metadata = this;

                fields.Add(_fieldVO);
            }
        }

        /// <summary>
        /// Document fields read no visible, inputformat or databaseformat attributes. required and
        /// compact are optional and otherwise keep the DocumentFieldVO defaults. documentkind is
        /// required and goes through GetDocumentType.
        /// </summary>
        private void AddDocumentField(XmlNode attNode, List<ColdFieldVO> fields)
        {
            if (attNode.Name == "document")
            {
                DocumentFieldVO _fieldVO = new DocumentFieldVO();

                _fieldVO.name = attNode.Attributes["name"].Value;
                _fieldVO.description = attNode.Attributes["description"].Value;
                _fieldVO.type = GetFieldType(attNode.Attributes["fieldkind"].Value);
                _fieldVO.size = Convert.ToInt32(attNode.Attributes["size"].Value);
                _fieldVO.databaseName = attNode.Attributes["databasename"].Value;
                _fieldVO.IsIdentifier = Convert.ToBoolean(attNode.Attributes["isidentifier"].Value);
                _fieldVO.Allowable = Convert.ToBoolean(attNode.Attributes["allowable"].Value);

                if (attNode.Attributes["required"] != null)
                    _fieldVO.required = Convert.ToBoolean(attNode.Attributes["required"].Value);

                if (attNode.Attributes["compact"] != null)
                    _fieldVO.compact = Convert.ToBoolean(attNode.Attributes["compact"].Value);

                _fieldVO.typedoc = GetDocumentType(attNode.Attributes["documentkind"].Value);

                if (attNode.Attributes["substrregex"] != null)
                    _fieldVO.SubstrRegex = attNode.Attributes["substrregex"].Value;

                _fieldVO.Metadata = this;

                fields.Add(_fieldVO);
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "pdf" gives UNKNOWN.
        /// </summary>
        private DocumentType GetDocumentType(string strDocType)
        {
            DocumentType type;

            switch (strDocType)
            {
                case "FDF":
                    type = DocumentType.FDF;
                    break;
                case "PDF":
                    type = DocumentType.PDF;
                    break;
                case "PCL5":
                    type = DocumentType.PCL5;
                    break;
                case "TEXT":
                    type = DocumentType.Text;
                    break;
                case "XML":
                    type = DocumentType.XML;
                    break;
                default:
                    type = DocumentType.UNKNOWN;
                    break;
            }

            return type;
        }

        /// <summary>
        /// Copies the search field attributes and builds a template from the first child node.
        /// Every attribute read without a null check must be present.
        /// </summary>
        private void SetSearchFieldAttributes(XmlNode xmlNode, SearchFieldVO field)
        {
            field.name = xmlNode.Attributes["name"].Value;
            field.description = xmlNode.Attributes["description"].Value;
            field.size = Convert.ToInt32(xmlNode.Attributes["size"].Value);
            field.visible = Convert.ToBoolean(xmlNode.Attributes["visible"].Value);
            field.databaseName = xmlNode.Attributes["databasename"].Value;
            field.required = Convert.ToBoolean(xmlNode.Attributes["required"].Value);
            // Enum.Parse ignores case but throws ArgumentException for text that is neither a
            // FieldType name nor a number. Its result is replaced at the GetFieldType call further
            // down, so here it only rejects such values before any template is built.
            field.type = (FieldType)
                Enum.Parse(typeof(FieldType), xmlNode.Attributes["fieldkind"].Value.ToString(), true);
            field.InputFormat = xmlNode.Attributes["inputformat"].Value;
            field.DatabaseFormat = xmlNode.Attributes["databaseformat"].Value;
            field.IsIdentifier = Convert.ToBoolean(xmlNode.Attributes["isidentifier"].Value);
            field.Allowable = Convert.ToBoolean(xmlNode.Attributes["allowable"].Value);

            if (xmlNode.Attributes["decimal"] != null)
                field.Decimal = Convert.ToInt32(xmlNode.Attributes["decimal"].Value);

            // searchtype is a number cast straight to FieldSearchType, and the cast does not check
            // the range.
            if (xmlNode.Attributes["searchtype"] != null)
                field.SearchType = (FieldSearchType)Convert.ToInt32(xmlNode.Attributes["searchtype"].Value);

            // Only the first child node is checked, and its name is compared in lower case. If it
            // is not string, range or combo, no template is set.
            if (xmlNode.FirstChild?.Name.ToLower() == "string")
            {
                StringTemplateVO template = new StringTemplateVO();
                template.primaryLabel = xmlNode.FirstChild.Attributes["primarylabel"].Value;
                template.size = Convert.ToInt32(xmlNode.FirstChild.Attributes["size"].Value);
                field.template = template;
            }
            else if (xmlNode.FirstChild?.Name.ToLower() == "range")
            {
                RangeTemplateVO template = new RangeTemplateVO();
                template.primaryLabel = xmlNode.FirstChild.Attributes["primarylabel"].Value;
                template.size = Convert.ToInt32(xmlNode.FirstChild.Attributes["size"].Value);
                template.middleLabel = xmlNode.FirstChild.Attributes["middlelabel"].Value;
                template.operationField = Convert.ToBoolean(xmlNode.FirstChild.Attributes["operationfield"].Value);
                field.template = template;
            }
            else if (xmlNode.FirstChild?.Name.ToLower() == "combo")
            {
                ComboTemplateVO template = new ComboTemplateVO();
                // Attribute names are case-sensitive, so this one must be written as
                // defaultSelected in the XML, unlike the lowercase names used elsewhere.
                template.defaultSelected = Convert.ToInt32(xmlNode.FirstChild.Attributes["defaultSelected"].Value);
                template.primaryLabel = xmlNode.FirstChild.Attributes["primarylabel"].Value;
                template.readOnly = Convert.ToBoolean(xmlNode.FirstChild.Attributes["readonly"].Value);
                template.size = Convert.ToInt32(xmlNode.FirstChild.Attributes["size"].Value);
                template.sorted = Convert.ToBoolean(xmlNode.FirstChild.Attributes["sorted"].Value);

                // Combo items are read from the same first child node that holds the combo
                // attributes.
                template.items = GetComboItems(xmlNode);

                field.template = template;
            }

            // This mapping overwrites the type set by Enum.Parse above. For example, "DateTime"
            // gives DATETIME.
            field.type = GetFieldType(xmlNode.Attributes["fieldkind"].Value);

            if (xmlNode.Attributes["decimal"] != null)
                field.Decimal = Convert.ToInt32(xmlNode.Attributes["decimal"].Value);

            if (xmlNode.Attributes["substrregex"] != null)
                field.SubstrRegex = xmlNode.Attributes["substrregex"].Value;
        }

        /// <summary>
        /// Only child nodes named "items" under the first child become entries. Each one needs id
        /// and item attributes, and item fills ComboItemVO.value. Other child nodes are ignored.
        /// </summary>
        private List<ComboItemVO> GetComboItems(XmlNode node)
        {
            List<ComboItemVO> _comboItems = new List<ComboItemVO>();

            foreach (XmlNode childNode in node.FirstChild.ChildNodes)
            {
                if (childNode.Name == "items")
                {
                    ComboItemVO _item = new ComboItemVO();
                    _item.id = childNode.Attributes["id"].Value;
                    _item.value = childNode.Attributes["item"].Value;
                    _comboItems.Add(_item);
                }
            }

            return _comboItems;
        }

        /// <summary>
        /// Lowercases the input before matching, so "Integer" gives INTEGER. Any unlisted kind,
        /// such as "boolean", falls back to STRING, and a null string throws.
        /// </summary>
        public static FieldType GetFieldType(string strType)
        {
            FieldType fieldType;

            switch (strType.ToLower())
            {
                case "integer":
                    fieldType = FieldType.INTEGER;
                    break;
                case "double":
                    fieldType = FieldType.DOUBLE;
                    break;
                case "string":
                    fieldType = FieldType.STRING;
                    break;
                case "blob":
                    fieldType = FieldType.BLOB;
                    break;
                case "longtext":
                    fieldType = FieldType.LONGTEXT;
                    break;
                case "datetime":
                    fieldType = FieldType.DATETIME;
                    break;

                case "timestamp":
                    fieldType = FieldType.TIMESTAMP;
                    break;
                default:
                    fieldType = FieldType.STRING;
                    break;
            }

            return fieldType;
        }
    }
}
