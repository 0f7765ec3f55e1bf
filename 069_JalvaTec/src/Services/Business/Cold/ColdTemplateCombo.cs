/*
 * Holds the combo template and its entries that ColdMetadataVO builds from a search field's combo
 * element. ComboTemplateVO adds a default selection number, read-only and sorted flags and an item
 * list to VisualTemplateVO. ComboItemVO holds one id and value pair, taken from each items child's
 * id and item attributes. Until set, the values keep the InitField defaults and the list starts
 * empty.
 */
using System.Collections.Generic;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.Services.Business.Cold
{
    public class ComboTemplateVO : VisualTemplateVO
    {
        private int _defaultSelected = InitField.iNumberOpt;
        private bool _readOnly = false;
        private bool _sorted = false;
        private List<ComboItemVO> _items = new List<ComboItemVO>();

        public int defaultSelected
        {
            get { return _defaultSelected; }
            set { _defaultSelected = value; }
        }

        public bool readOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        public bool sorted
        {
            get { return _sorted; }
            set { _sorted = value; }
        }

        public List<ComboItemVO> items
        {
            get { return _items; }
            set { _items = value; }
        }
    }

    public class ComboItemVO
    {
        private string _id = InitField.iTextOpt;
        private string _value = InitField.iTextOpt;

        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
