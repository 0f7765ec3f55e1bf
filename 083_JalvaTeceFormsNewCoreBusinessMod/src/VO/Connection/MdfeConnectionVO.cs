using System;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
  /// <summary>
  /// MDFe electronic output connection; the constructor fixes the type to MDFe.
  /// </summary>
  public class MdfeConnectionVO : EletronicOutputConnectionVO
  {
    #region Constructors
    /// <summary>
    /// Constructor Method.
    /// </summary>
    public MdfeConnectionVO()
    {
        ConnectionType = JalvaTec.eForms.New.Core.Business.Model.Enum.OutputConnectionType.MDFe;
    }
    #endregion


    #region Public Properties
    /// <summary>
    /// Get, Set ConfigXml.
    /// </summary>
    public virtual string ConfigXml
    {
        // Serializes ConfigXmlObject on every read, so edits made to the object show up in the
        // next read.
        get
        {
            return JalvaTec.eForms.New.Core.Model.Util.SerializeHelper.Serialize(ConfigXmlObject, false);
        }
        set
        {
            // Null or empty gives a fresh default config, so ConfigXmlObject is never null after a
            // set. A cast failure throws.
            if (String.IsNullOrEmpty(value))
                ConfigXmlObject = new MdfeConnectionConfigXmlVO();
            else
                ConfigXmlObject = (MdfeConnectionConfigXmlVO)JalvaTec.eForms.New.Core.Model.Util.SerializeHelper.Deserialize(value, typeof(MdfeConnectionConfigXmlVO));
        }
    }

    /// <summary>
    /// Get, Set ConfigXml.
    /// </summary>
    public virtual MdfeConnectionConfigXmlVO ConfigXmlObject { get; set; }

    /// <summary>
    /// Get, Set MdfeReceipt.
    /// </summary>
    public virtual string MdfeReceipt { get; set; }

    /// <summary>
    /// Get, Set CabVersionReceipt.
    /// </summary>
    public virtual string CabVersionReceipt { get; set; }

    /// <summary>
    /// Get, Set MdfeEvent.
    /// </summary>
    public virtual string MdfeEvent { get; set; }

    /// <summary>
    /// Get, Set CabVersionEvent.
    /// </summary>
    public virtual string CabVersionEvent { get; set; }

    /// <summary>
    /// Get, Set MdfeRegress.
    /// </summary>
    public virtual string MdfeRegress { get; set; }

    /// <summary>
    /// Get, Set CabVersionRegress.
    /// </summary>
    public virtual string CabVersionRegress { get; set; }

    /// <summary>
    /// Get, Set MdfeConsultation.
    /// </summary>
    public virtual string MdfeConsultation { get; set; }

    /// <summary>
    /// Get, Set CabVersionConsultation.
    /// </summary>
    public virtual string CabVersionConsultation { get; set; }

    /// <summary>
    /// Get, Set MdfeStatus.
    /// </summary>
    public virtual string MdfeStatus { get; set; }

    /// <summary>
    /// Get, Set CabVersionStatus.
    /// </summary>
    public virtual string CabVersionStatus { get; set; }

    #endregion
  }
}
