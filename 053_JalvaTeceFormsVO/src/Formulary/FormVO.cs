/*
 * Form record with id, name and form data, each backing field starting from the InitField defaults
 * rather than the type defaults.
 */
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.VO.Formulary
{
    public class FormVO
    {
        private int _id = InitField.iNumberOpt;        
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name = InitField.iTextOpt;
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _formData = InitField.iTextOpt;
        public string FormData
        {
            get { return _formData; }
            set { _formData = value; }
        }
    }        
}
