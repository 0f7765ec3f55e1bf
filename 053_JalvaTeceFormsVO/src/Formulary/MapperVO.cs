/*
 * Mapper record with id, name, mapping data, input file path, printer name and form id, each
 * starting from InitField defaults, plus the form object itself. formid and form are set
 * separately, so nothing here keeps the id and the object in agreement.
 */
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.VO.Formulary
{
    public class MapperVO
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

        private string _mapperData = InitField.iTextOpt;
        public string mapperData
        {
            get { return _mapperData; }
            set { _mapperData = value; }            
        }

        private string _InputFilePath = InitField.iTextOpt;
        public string InputFilePath
        {
            get { return _InputFilePath; }
            set { _InputFilePath = value; }
        }

        private string _PrinterName = InitField.iTextOpt;
        public string PrinterName
        {
            get { return _PrinterName; }
            set { _PrinterName = value; }
        }

        private int _formid = InitField.iNumberOpt;
        public int formid
        {
            get { return _formid; }
            set { _formid = value; }
        }

        /// <summary>
        /// Has no InitField default, so it stays null until assigned.
        /// </summary>
        private FormVO _form;
        public FormVO form
        {
            get { return _form; }
            set { _form = value; }
        }
    }
}
