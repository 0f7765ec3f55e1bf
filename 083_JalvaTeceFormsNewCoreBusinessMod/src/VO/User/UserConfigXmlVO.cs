/*
 * Defines the XML shape of a user's configuration: a version attribute and a "fields" element
 * holding permission flags and nested groups for allowed IPs, CNPJ filters, fixable cstats and
 * allowed integration processes. The System.Xml.Serialization attributes steer XmlSerializer's
 * element names. The bool flags serialize under their property names. Every nested object and list
 * is created when its owner is constructed, so a fresh configuration already has a complete tree.
 * On deserialization, absent elements keep those constructed defaults.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.User {
  /// <summary>
  /// Serialized as a &lt;UserConfig&gt; root with a "version" attribute and a &lt;fields&gt; child
  /// holding the FieldsVO instance.
  /// </summary>
  [XmlRoot(ElementName = "UserConfig")]
  public class UserConfigXmlVO {
    [XmlAttribute(AttributeName = "version")]
    public string Version { get; set; }

    [XmlElement(ElementName = "fields")]
    public FieldsVO Fields = new FieldsVO();
  }

  /// <summary>
  /// Per-user permission switches, mostly plain bools that default to false when missing from the
  /// XML, plus four nested groups that start out non-null.
  /// </summary>
  public class FieldsVO {
    public AllowAccessVO AllowAccess { get; set; } = new AllowAccessVO();
    public bool AllowPrint { get; set; }
    public bool AllowAbort { get; set; }
    public bool AllowReprocess { get; set; }
    public bool AllowDownload { get; set; }
    public bool AllowRejections { get; set; }

    /// <summary>
    /// Written and read under the element name AllowedIntegration, not Processes, so existing XML
    /// must use that name.
    /// </summary>
    [XmlElement(ElementName = "AllowedIntegration")]
    public ProcessesVO Processes { get; set; } = new ProcessesVO();

    public bool AllowExportCSV { get; set; }
    public bool AllowReprintLog { get; set; }
    public bool AllowWaitingCanceling { get; set; }
    public ConnectFilterCNPJVO ConnectFilterCNPJ { get; set; } = new ConnectFilterCNPJVO();
    public bool AllowReprocessEntry { get; set; }
    public bool AllowSearchEvent { get; set; }
    public bool AllowDownloadEntry { get; set; }
    public bool AllowOperationKnowledge { get; set; }
    public bool AllowOperationConfirm { get; set; }
    public bool AllowServiceInDisagreement { get; set; }
    public bool AllowExportCSVEntry { get; set; }
    public bool AllowMonitorRequestsEntry { get; set; }
    public bool AllowOperationNotConfirmed { get; set; }
    public bool AllowOperationUnknown { get; set; }
    public bool AllowSearchDestEvents { get; set; }
    public bool AllowMonitorRequests { get; set; }
    public bool AllowPreVisualizeDownloadCold { get; set; }
    public bool BlockPwdChange { get; set; }
    public bool AllowBiDestinationFiles { get; set; }
    public bool AllowDownloadCold { get; set; }
    public bool AllowRequests { get; set; }
    public bool AllowMail { get; set; }
    public bool AllowCSV { get; set; }
    public UserFixableCstatsVO AllowedFrontEndCstats { get; set; } = new UserFixableCstatsVO();
    public bool AllowSearchThroughERPIdentifierField { get; set; }
    public bool AllowDisplayColumnFilterDest { get; set; }
    public bool AllowDisplayColumnLastRejectionOfTheDocument { get; set; }
    public bool AllowDisplayErpControlColumn { get; set; }
    public bool AllowDisplayEmitCNPJColumn { get; set; }
    public bool HiddenNullifyCold { get; set; }
    public bool AllowCancel { get; set; }
    public bool AllowCCe { get; set; }
    public bool AllowNullify { get; set; }
    public bool AllowRequestExtension { get; set; }
    public bool AllowReports { get; set; }
    public bool AllowIntegration { get; set; }
    public bool AllowInterestedActor { get; set; }
    public bool AllowDisplayScreenForProcessedDocuments { get; set; }
    public bool AllowDisplayScreenForInvalidDocuments { get; set; }
    public bool AllowDisplayScreenForRelatedDocuments { get; set; }
    public bool AllowDisplayScreenForControlledPrint { get; set; }
    public bool AllowDisplayScreenForEntryDocuments { get; set; }
    public bool AllowDisplayScreenForInvalidEntryDocuments { get; set; }
    public bool AllowDisplayScreenForProcessManager { get; set; }
    public bool AllowRegisterConsult { get; set; }
    public bool AllowDisplayScreenForUnauthorizedEvents { get; set; }
    public bool AllowDisplayScreenForRecopi { get; set; }
    public bool AllowDisplayScreenForNumberFailure { get; set; }
    public bool AllowDisplayScreenForCorrectionsOfDocument { get; set; }
    public bool AllowEditAllFieldsForCorrectionsOfDocument { get; set; }
    public bool AllowDisplayScreenForCertificates { get; set; }
    public bool AllowVisualizeEntry { get; set; }
    public bool AllowDisplayPrinterOnlyLinkedUser { get; set; }
    public bool AllowMailEdition { get; set; }
  }

  /// <summary>
  /// Because XmlElement is placed on the list, each entry becomes its own &lt;ip&gt; element
  /// directly inside &lt;AllowAccess&gt;, with no wrapper element. For example, two entries give
  /// two sibling &lt;ip&gt; elements.
  /// </summary>
  public class AllowAccessVO {
    [XmlElement(ElementName = "ip")]
    public List<string> IP = new List<string>();
  }

  /// <summary>
  /// Holds CNPJ strings, each serialized as a repeated &lt;CNPJ&gt; element. The constructor
  /// guarantees a non-null list.
  /// </summary>
  public class ConnectFilterCNPJVO {
    public ConnectFilterCNPJVO() {
      CNPJ = new List<string>();
    }

    [XmlElement(ElementName = "CNPJ")]
    public List<String> CNPJ { get; set; }
  }

  /// <summary>
  /// Holds cstat codes as strings, each serialized as a repeated &lt;cstat&gt; element.
  /// </summary>
  public class UserFixableCstatsVO {
    public UserFixableCstatsVO() {
      FixableCstat = new List<string>();
    }

    [XmlElement(ElementName = "cstat")]
    public List<string> FixableCstat { get; set; }
  }

  /// <summary>
  /// The constructor turns ReprocessLastRejectedEvent and CreateAdjustProcess on and leaves
  /// ReprocessB2B and the others off. XmlSerializer runs this constructor before reading elements,
  /// so XML that omits ReprocessLastRejectedEvent still yields true. Only an explicit false element
  /// turns it off.
  /// </summary>
  public class ProcessesVO {
    public ProcessesVO() {
      ReprocessLastRejectedEvent = true;
      CreateAdjustProcess = true;
      ReprocessB2B = false;
    }

    public bool Authorization { get; set; }
    public bool Cancel { get; set; }
    public bool Nullify { get; set; }
    public bool Rejections { get; set; }
    public bool Events { get; set; }
    public bool ReprocessLastRejectedEvent { get; set; }
    public bool CreateAdjustProcess { get; set; }
    public bool ReprocessB2B { get; set; }
  }
}
