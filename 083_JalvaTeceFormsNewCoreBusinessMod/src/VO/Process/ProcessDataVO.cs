/*
 * Entity carrying a process's document texts in plain and compressed form, the process file name
 * and the text Encoding. The Encoding is fixed by whichever constructor is used: Unicode (UTF-16)
 * by default, or one chosen by the caller.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;
using System.Text;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Process {
  public class ProcessDataVO : Entity {
    public ProcessDataVO() {
      Encoding = Encoding.Unicode;
    }

    public ProcessDataVO(JobEncodeTypeEnum encoding) {
      // Only JobEncodeTypeEnum.UTF8 selects UTF-8; every other enum value falls back to Unicode.
      Encoding = encoding == JobEncodeTypeEnum.UTF8 ? Encoding.UTF8 : Encoding.Unicode;
    }

    public ProcessDataVO(Encoding encoding) {
      Encoding = encoding;
    }

    #region Properties
    public virtual string ExtraDoc { get; set; }

    private string _procesFileName;
    public virtual string ProcessFileName {
      get => _procesFileName;
      // Keeps only the file-name part of whatever is assigned, so "in/batch/a.xml" is stored and
      // read back as "a.xml".
      set => _procesFileName = System.IO.Path.GetFileName(value);
    }

    public virtual string RetXml { get; set; }

    public virtual string DocumentLegacy { get; set; }

    public virtual string CompressedExtraDoc { get; set; }

    public virtual string CompressedRetXml { get; set; }

    public virtual string CompressedDocumentLegacy { get; set; }

    public virtual Encoding Encoding { get; set; }
    #endregion
  }
}
