/*
 * Reads every "infCteComp" child of the "infCte" element into supplemented-document item objects
 * and can swap some tax situation codes for Portuguese descriptions. It then writes the items back
 * out as "infCteComp" registers in pages. Execute rebuilds the cached list and resets the page
 * cursor. Each GenerateXmlData call emits the next page of up to maxOccurs items and advances the
 * cursor, so Execute has to run first. The array-list types and attributes come from
 * CTe103Mapper's supplemented tables, and code fields come from a dictionary that starts empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Logging;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeDocumentSupplementedItemManager103 : AbstractXmlDataManager
    {
        #region Public Properties
        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return _codeFields; }
        }
        public override IDictionary<string, Type> ArrayListTypes
        {
            get { return CTe103Mapper.SupplementedArrayListTypes; }
        }

        public override IDictionary<string, string> Attributes
        {
            get { return CTe103Mapper.SupplementedAttributes; }
        }
        #endregion

        #region Private Attributes
        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();
        private List<CTeFullDocumentSupplementedItem103VO> allItems;
        private int startIndex;
        #endregion

        #region Constructor

        public CTeDocumentSupplementedItemManager103(AbstractConvertXmlToXmlDataEngine engine)
           : base(engine)
        {
        }

        #endregion

        #region Public Methods

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;
            var auxlist = new List<CTeFullDocumentSupplementedItem103VO>();

            var type = typeof(CTeDocumentSupplementedItem103VO);
            var parent = xDoc.FindElement("infCte");
            var items = parent?.FindChildren("infCteComp");
            if (items != null)
            {
                foreach (var item in items)
                {
                    CTeFullDocumentSupplementedItem103VO fullCteComp = new CTeFullDocumentSupplementedItem103VO();
                    ProcessType(type, type.Name, fullCteComp.DocumentSupplementedItem, item);
                    // Runs after ProcessType, so it overwrites the CST values just read from the
                    // XML.
                    SetCST80AndCST81Description(fullCteComp.DocumentSupplementedItem);

                    auxlist.Add(fullCteComp);
                }
            }

            if (allItems != null) allItems.Clear();
            else allItems = new List<CTeFullDocumentSupplementedItem103VO>();
            allItems.AddRange(auxlist);

        }

        /// <summary>
        /// Works only when ConvertCodesToString is set. It replaces the CST code of each present
        /// CST80, CST81 and CST90 group with a fixed description text, and groups that are null
        /// stay untouched. It reaches through infCteComp, impComp and ICMSComp with no checks, so
        /// ProcessType must already have filled those objects.
        /// </summary>
        private void SetCST80AndCST81Description(CTeDocumentSupplementedItem103VO item)
        {
            if (ConvertCodesToString)
            {
                if (item.infCteComp.impComp.ICMSComp.CST80 != null)
                {
                    item.infCteComp.impComp.ICMSComp.CST80.CST = "Recolhimento do ICMS atribuído ao tomador ou 3º por Substituição Tributária";
                }

                if (item.infCteComp.impComp.ICMSComp.CST81 != null)
                {
                    item.infCteComp.impComp.ICMSComp.CST81.CST = "ICMS devido à outra UF";
                }

                if (item.infCteComp.impComp.ICMSComp.CST90 != null)
                {
                    item.infCteComp.impComp.ICMSComp.CST90.CST = "ICMS Outros";
                }
            }
        }


        public bool GenerateXmlData(int maxOccurs, StringBuilder sb)
        {
            // The cap uses the total count; on the last page, the i < allItems.Count test in the
            // loop stops reads past the end.
            int max = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

            for (int i = startIndex; i < max + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                    var infCteComp = allItems[i].DocumentSupplementedItem;

                    // The index passed is relative to the page and starts at 0.
                    ProcessGenerateType(infCteComp.GetType(), string.Empty, "infCteComp", infCteComp, sb, i - startIndex, -1);
                }
            }

            startIndex += maxOccurs;

            // True while items remain past the cursor; for example, 3 items with maxOccurs 3 give
            // a single page, and the call returns false.
            return allItems.Count > startIndex;
        }

        #endregion
    }
}
