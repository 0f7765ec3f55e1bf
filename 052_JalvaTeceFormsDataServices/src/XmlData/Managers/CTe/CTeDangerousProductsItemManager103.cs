/*
 * Reads every "peri" child of the "infCTeNorm" element into dangerous-product item objects, then
 * writes them back out as "peri" registers in pages. Execute parses the document, replaces the
 * cached list and resets the page cursor. Each later GenerateXmlData call emits the next page of
 * up to maxOccurs items into the StringBuilder and advances the cursor, so Execute must run before
 * the first GenerateXmlData call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Logging;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeDangerousProductsItemManager103 : AbstractXmlDataManager
    {
        #region Public Properties
        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return _codeFields; }
        }
        public override IDictionary<string, Type> ArrayListTypes { get; }

        public override IDictionary<string, string> Attributes
        {
            get { return CTe103Mapper.DangerousAttributes; }
        }
        #endregion

        #region Private Attributes
        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();
        /// <summary>
        /// Items parsed by the latest Execute; the list is created on the first Execute and cleared
        /// and refilled after that.
        /// </summary>
        private List<CTeFullDangerousProductItem103VO> allItems;
        /// <summary>
        /// Index of the first item of the next page; Execute resets it to 0 and each
        /// GenerateXmlData call moves it forward by maxOccurs.
        /// </summary>
        private int startIndex;
        #endregion

        #region Constructor

        public CTeDangerousProductsItemManager103(AbstractConvertXmlToXmlDataEngine engine)
           : base(engine)
        {
        }

        #endregion

        #region Public Methods

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;
            var auxlist = new List<CTeFullDangerousProductItem103VO>();

            var type = typeof(CTeDangerousProductItem103VO);
            var parent = xDoc.FindElement("infCTeNorm");
            var items = parent?.FindChildren("peri");
            // When the document has no "infCTeNorm", the null-conditional leaves items null, so
            // the cached list ends up empty.
            if (items != null)
            {
                foreach (var item in items)
                {
                    CTeFullDangerousProductItem103VO fullDangerousProduct = new CTeFullDangerousProductItem103VO();
                    ProcessType(type, type.Name, fullDangerousProduct.DangerousProductItem, item);
                    auxlist.Add(fullDangerousProduct);
                }
            }

            if (allItems != null) allItems.Clear();
            else allItems = new List<CTeFullDangerousProductItem103VO>();
            allItems.AddRange(auxlist);

        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb)
        {
            // The cap uses the total count, not the count still remaining, so the i <
            // allItems.Count test inside the loop is what stops reads past the end.
            int max = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

            for (int i = startIndex; i < max + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                    var itemPrd = allItems[i].DangerousProductItem;
                    // i - startIndex numbers the items from 0 within each page.
                    ProcessGenerateType(itemPrd.GetType(), string.Empty, "peri", itemPrd, sb, i - startIndex, -1);
                }
            }

            startIndex += maxOccurs;

            // Example with 5 items and maxOccurs 2: the pages cover items 0–1, then 2–3, then 4
            // alone, and the calls return true, true, false.
            return allItems.Count > startIndex;
        }

        #endregion
    }
}
