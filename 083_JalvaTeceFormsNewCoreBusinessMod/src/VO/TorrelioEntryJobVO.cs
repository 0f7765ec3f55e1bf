/*
 * Settings for an entry job, extending TorrelioJobVO with an entry configuration, entry executor,
 * certificate name, mail account and body/subject, integration, formularies and key-change
 * handling. Unlike the electronic job, CertficateName here is a plain stored property.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Entry;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;
using JalvaTec.eForms.New.Core.Model.Util;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model.VO {
  public class TorrelioEntryJobVO : TorrelioJobVO {
    /// <summary>
    /// Obtém ou define as configurações de entrada do job
    /// </summary>
    public virtual EntryConfigXmlVO EntryConfigXml { get; set; }

    /// <summary>
    /// XML text view of EntryConfigXml through SerializeHelper. Reading serializes the current
    /// object, and writing replaces the object with the deserialized text.
    /// </summary>
    public virtual string EntryXml {
      get { return SerializeHelper.Serialize(EntryConfigXml, false); }
      set { EntryConfigXml = (EntryConfigXmlVO)SerializeHelper.Deserialize(value, typeof(EntryConfigXmlVO)); }
    }

    public virtual EntryExecutorVO EntryExecutor { get; set; }
    public virtual string CertficateName { get; set; }
    public virtual EmailAccountVO EmailAccount { get; set; }
    public virtual BodySubjectVO EmailBodySubject { get; set; }
    public virtual bool SendPdfWithXml { get; set; }
    public virtual IntegrationVO Integration { get; set; }
    public virtual string FileIntegration { get; set; }
    public virtual List<FormularyVO> Formularys { get; set; }
    public virtual bool IgnoreKeyChanges { get; set; }
  }
}
