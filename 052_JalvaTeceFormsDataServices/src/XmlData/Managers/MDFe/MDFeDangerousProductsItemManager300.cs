/*
 * Reads the dangerous-product entries under infDoc into value objects, then writes them out page
 * by page as peri registers. Execute must run first, because it fills allItems and resets
 * startIndex to zero. Each GenerateXmlData call writes the next block of at most maxOccurs items,
 * moves startIndex forward, and reports whether another page is needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.MDFe
{
    public class MDFeDangerousProductsItemManager300 : AbstractXmlDataManager
    {
        /// <summary>
        /// Parsed items kept between Execute and the paging calls. This is null until the first
        /// Execute, so GenerateXmlData cannot run before it.
        /// </summary>
        private List<MDFeFullDangerousProductItem300VO> allItems;
        private int startIndex;

        #region Properties

        public override IDictionary<string, Hashtable> CodeFields => this._codeFields;

        public override IDictionary<string, Type> ArrayListTypes => this._itemManagerArrayListTypes;

        public override IDictionary<string, string> Attributes => MDFe300Mapper.DangerousAttributes;

        #endregion Properties

        #region Atributes

        private IDictionary<string, Type> _itemManagerArrayListTypes = new Dictionary<string, Type>();

        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        #endregion Atributes

        #region Constructor

        public MDFeDangerousProductsItemManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        #endregion Constructor

        #region Methods

        public void Execute(XDocument xDoc)
        {
            this.startIndex = 0;

            List<MDFeFullDangerousProductItem300VO> items = new List<MDFeFullDangerousProductItem300VO>();

            var type = typeof(MDFeDangerousProductItem300VO);
            foreach (var item in xDoc.FindElement("infDoc").FindChildren("peri"))
            {
                MDFeFullDangerousProductItem300VO itemVO = new MDFeFullDangerousProductItem300VO();
                ProcessType(type, type.Name, itemVO.DangerousProductItem, item);

                items.Add(itemVO);
            }

            // The list is cleared and refilled in place, so a repeated Execute pages through the
            // new items only.
            if (this.allItems != null)
            {
                this.allItems.Clear();
            }
            else
            {
                this.allItems = new List<MDFeFullDangerousProductItem300VO>();
            }

            this.allItems.AddRange(items);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            int loops = this.allItems.Count < maxOccurs ? this.allItems.Count : maxOccurs;
            int itemCount = 0;

            // Walks at most maxOccurs positions from startIndex and skips any position past the
            // end. With 7 items and maxOccurs 3, the calls write items 0-2, then 3-5, then only 6.
            for (int i = this.startIndex; i < loops + this.startIndex; i++)
            {
                if (i < this.allItems.Count)
                {
                    itemCount++;

                    var item = this.allItems[i].DangerousProductItem;
                    // The index passed is relative to the page, so each page numbers its peri
                    // items from 0.
                    ProcessGenerateType(item.GetType(), string.Empty, "peri", item, sb, i - this.startIndex, -1);
                }
            }

            // Advances by the full maxOccurs even when the page was short. In the example above,
            // startIndex ends at 9.
            this.startIndex += maxOccurs;

            // When this page holds more items than fit on the front of a duplex sheet, adds the
            // continuation register through GetRegisterValue. A limit of 0 or less disables this.
            if (maxItemsInFirstPageDuplex > 0 && itemCount > maxItemsInFirstPageDuplex)
            {
                this.GetRegisterValue(sb, "MSG_CONTINUA_PERI", "CONTINUA NO VERSO", -1);
            }

            // True while items remain beyond this page. With 7 items, 7 > 3 and 7 > 6 are true,
            // but 7 > 9 is false.
            return this.allItems.Count > this.startIndex;
        }

        #endregion Methods
    }
}
