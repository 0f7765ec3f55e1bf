/*
 * Settings for an electronic-document job, extending TorrelioJobVO with timeouts, file and batch
 * sizes, print and contingency options, and links to format fields, integration, event executor,
 * clearable fields and formularies. Each linked object sits beside a nullable id and a
 * non-nullable id view, which translate between 0 and null in both directions. The
 * automatic-fields configuration is held as an object and exposed as XML text through
 * SerializeHelper. The certificate name is read through JobCertificateCache instead of being
 * returned as stored.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.ClearableFields;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.FormatField;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Model.Util;
using JalvaTec.Security;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model.VO {
  public class TorrelioEletronicJobVO : TorrelioJobVO {
    /// <summary>
    /// Defaults for a new job: ETimeOut 30, FileSize 500, and an empty Formularys list so it can be
    /// filled without a null check.
    /// </summary>
    public TorrelioEletronicJobVO() {
      ETimeOut = 30;
      FileSize = 500;
      Formularys = new List<FormularyVO>();
    }

    /// <summary>
    /// Obtém ou define se o job ignora as alterações de chave de acesso na geração
    /// </summary>
    public virtual bool IgnoreKeyChanges { get; set; }

    public virtual short? ContingencyType { get; set; }

    public virtual bool SequentialPrint { get; set; }

    public virtual bool UseOnlyFormsOutput { get; set; }

    public virtual FormatFieldsVO FormatFields { get; set; }

    public virtual long? FormatFieldsIdNullable { get; set; }

    /// <summary>
    /// Non-nullable view of FormatFieldsIdNullable. The getter turns null into 0, and the setter
    /// turns any value of 0 or less into null. For example, setting -5 stores null and then reads
    /// back as 0, while setting 12 stores and reads 12.
    /// </summary>
    public virtual long FormatFieldsId {
      get => FormatFieldsIdNullable.HasValue ? FormatFieldsIdNullable.Value : 0;
      set => FormatFieldsIdNullable = value <= 0 ? default(long?) : value;
    }

    public virtual bool AutomateContingencyDocumentsGenerationSend { get; set; }
    public virtual bool AutomateContingencyDocumentsGenerationReturn { get; set; }
    public virtual bool ReuseSerieAndDocNumber { get; set; }

    public virtual int SendTimeOut { get; set; }
    public virtual bool ValidateDocumentsBeforeSend { get; set; }
    public virtual IntegrationVO Integration { get; set; }
    public virtual long? IntegrationIdNullable { get; set; }
    /// <summary>
    /// Same 0/null mapping as FormatFieldsId, applied to IntegrationIdNullable.
    /// </summary>
    public virtual long IntegrationId {
      get => IntegrationIdNullable.HasValue ? IntegrationIdNullable.Value : 0;
      set => IntegrationIdNullable = value <= 0 ? default(long?) : value;
    }

    public virtual bool Grouped { get; set; }
    public virtual int FileSize { get; set; }
    public virtual string FileIntegration { get; set; }
    public virtual int ETimeOut { get; set; }
    public virtual int ReturnReceiptTimeout { get; set; }
    public virtual AutomaticFieldsConfigXmlVO AutomaticFieldsConfigXmlObject { get; set; }

    /// <summary>
    /// Text form of AutomaticFieldsConfigXmlObject. Each read serializes the current object again,
    /// and each write deserializes the text and replaces the object, so both properties always
    /// describe one configuration.
    /// </summary>
    public virtual string AutomaticFieldsConfigXml {
      get => SerializeHelper.Serialize(AutomaticFieldsConfigXmlObject, false);
      set => AutomaticFieldsConfigXmlObject =
        (AutomaticFieldsConfigXmlVO)SerializeHelper.Deserialize(value, typeof(AutomaticFieldsConfigXmlVO));
    }

    public virtual short SequentialControl { get; set; }
    public virtual string PjlHeaderData { get; set; }
    public virtual string PjlFooterData { get; set; }
    public virtual short BatchSize { get; set; }
    public virtual EventsExecutorVO EventExecutor { get; set; }

    public virtual long? EventExecutorIdNullable { get; set; }

    /// <summary>
    /// Same 0/null mapping as FormatFieldsId, applied to EventExecutorIdNullable.
    /// </summary>
    public virtual long EventExecutorId {
      get => EventExecutorIdNullable.HasValue ? EventExecutorIdNullable.Value : 0;
      set => EventExecutorIdNullable = value <= 0 ? default(long?) : value;
    }

    public virtual string JobKeyEvents { get; set; }

    public virtual string _certName { get; set; }

    /// <summary>
    /// The setter stores the raw name in _certName. The getter instead returns whatever
    /// JobCertificateCache.GetJobCertificateName yields for this job's Id and that stored name.
    /// </summary>
    public virtual string CertficateName {
      get => JobCertificateCache.GetJobCertificateName(Id, _certName);
      set => _certName = value;
    }

    public virtual IList<FormularyVO> Formularys { get; set; }
    public virtual bool UseErrorIntegration { get; set; }
    public virtual bool SendOtherDocsWithPdf { get; set; }
    public virtual bool SendPdfWithXml { get; set; }
    public virtual string VersionDll { get; set; }
    public virtual string FileFinalTag { get; set; }
    public virtual ClearableFieldsCollectionVO ClearableFields { get; set; }
    public virtual long? ClearableFieldsIdNullable { get; set; }
    public virtual bool BlockPrintFSDA { get; set; }
    public virtual BlockPrintStatusEnum PrintStatus { get; set; }
    public virtual BlockPrintAlertStatusEnum BlockPrintFSDAAlert { get; set; }

    /// <summary>
    /// Same 0/null mapping as FormatFieldsId, applied to ClearableFieldsIdNullable.
    /// </summary>
    public virtual long ClearableFieldsId {
      get => ClearableFieldsIdNullable.HasValue ? ClearableFieldsIdNullable.Value : 0;
      set => ClearableFieldsIdNullable = value <= 0 ? default(long?) : value;
    }
  }
}
