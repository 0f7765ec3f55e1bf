/*
 * Reads every element that FindElements returns for "seg" into value objects, then writes them out
 * in pages of maxOccurs as seg registers. Execute refills the list and resets startIndex. Each
 * GenerateXmlData call writes the next block and reports whether more remain.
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
    public class MDFeSegItemManager300 : AbstractXmlDataManager
    {
        /// <summary>
        /// Position of the first item of the next page. It is reset by Execute and advanced by
        /// maxOccurs per page.
        /// </summary>
        private int startIndex;

        #region Properties

        public override IDictionary<string, Type> ArrayListTypes => MDFe300Mapper.SegArrayListTypes;

        public override IDictionary<string, string> Attributes => MDFe300Mapper.SegAttributes;

        public override IDictionary<string, Hashtable> CodeFields => this._codeFields;

        #endregion Properties

        #region Atributes

        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        private List<MDFeFullSegItem300VO> _items = new List<MDFeFullSegItem300VO>();

        #endregion Atributes

        #region Constructor

        public MDFeSegItemManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        #endregion Constructor

        #region Methods

        public void Execute(XDocument xDoc)
        {
            this.startIndex = 0;

            // Items are collected in a local list first and then copied into _items after it is
            // cleared.
            List<MDFeFullSegItem300VO> items = new List<MDFeFullSegItem300VO>();

            var type = typeof(MDFeSegItem300VO);

            foreach (var item in xDoc.FindElements("seg"))
            {
                MDFeFullSegItem300VO fullSegItemVO = new MDFeFullSegItem300VO();
                ProcessType(type, type.Name, fullSegItemVO.SegItem, item);

                items.Add(fullSegItemVO);
            }

            if (_items != null)
            {
                _items.Clear();
            }
            else
            {
                _items = new List<MDFeFullSegItem300VO>();
            }

            _items.AddRange(items);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb)
        {
            int loops = _items.Count < maxOccurs ? _items.Count : maxOccurs;
            // Visits at most maxOccurs positions and skips those past the end. With 4 items and
            // maxOccurs 3, the pages hold items 0-2, then item 3.
            for (int i = startIndex; i < loops + startIndex; i++)
            {
                if (i < _items.Count)
                {
                    var item = _items[i].SegItem;
                    // The index is page-relative, starting at 0 on each page.
                    ProcessGenerateType(item.GetType(), string.Empty, "seg", item, sb, i - startIndex, -1);
                }
            }

            startIndex += maxOccurs;

            // In the example above, this returns true after the first page and false after the
            // second (4 > 6 is false).
            return _items.Count > startIndex;
        }

        #endregion Methods
    }
}
