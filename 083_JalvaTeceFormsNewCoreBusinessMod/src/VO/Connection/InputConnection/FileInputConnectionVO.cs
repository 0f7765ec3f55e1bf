/*
 * File input connection with a path, an integer Kind and a line count. XmlTxtInputConnectionVO and
 * SpoolInputConnectionVO add no members and differ only by type.
 */
using JalvaTec.eForms.New.Core.VO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection
{
    public class FileInputConnectionVO : InputConnectionVO
    {        
        public virtual string InputFilePath { get; set; }
        public virtual int Kind { get; set; }
        public virtual int NumberOfLines { get; set; }    
    }

    public class XmlTxtInputConnectionVO : FileInputConnectionVO
    {
    }

    public class SpoolInputConnectionVO : FileInputConnectionVO
    {
    }
}
