/*
 * Adds CTe-specific settings to TorrelioEletronicJobVO: formulary settings, a formulary XML
 * configuration, an SVC connection, automation and printing flags, and an e-mail account with a
 * body subject. Each referenced entity has a nullable id and a plain long id that converts between
 * them, so 0 on the long side means null on the nullable side. The formulary configuration is held
 * as an object and exposed as an XML string that is built or parsed on every access.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using System.Xml.Serialization;
using JalvaTec.eForms.New.Core.Model.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.Mail;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    public class TorrelioCteJobVO : TorrelioEletronicJobVO
    {
        #region Membros

        public virtual CTeFormularySettingsVO CteFormularySettings { get; set; }

        public virtual long? CteFormularySettingsIdNullable { get; set; }

        /// <summary>
        /// Null reads as 0, and any value at or below 0 is stored as null. Setting -5 or 0 leaves
        /// CteFormularySettingsIdNullable null and the getter returns 0; setting 12 stores 12.
        /// </summary>
        public virtual long CteFormularySettingsId
        {
            get { return CteFormularySettingsIdNullable.HasValue ? CteFormularySettingsIdNullable.Value : 0; }
            set { this.CteFormularySettingsIdNullable = value <= 0 ? (long?)null : value; }
        }

        public virtual CTeFormularyConfigXmlVO CteFormularyConfigXmlObject { get; set; }

        /// <summary>
        /// Each read serializes the current object without namespace declarations. Each write
        /// parses the string and replaces the object, so a reference held to the previous object no
        /// longer affects this job.
        /// </summary>
        public virtual string CteFormularyConfigXml
        {
            get { return Core.Model.Util.SerializeHelper.SerializeWithoutNamespace(this.CteFormularyConfigXmlObject); }
            set { CteFormularyConfigXmlObject = (CTeFormularyConfigXmlVO)Core.Model.Util.SerializeHelper.Deserialize(value, typeof(CTeFormularyConfigXmlVO)); }
        }

        public virtual CteConnectionVO SVCConnection { get; set; }

        public virtual long? SVCConnectionIdNullable { get; set; }

        /// <summary>
        /// Uses the same mapping as CteFormularySettingsId: null for values at or below 0, and 0
        /// when null.
        /// </summary>
        public virtual long SVCConnectionId
        {
            get { return SVCConnectionIdNullable.HasValue ? SVCConnectionIdNullable.Value : 0; }
            set { this.SVCConnectionIdNullable = value <= 0 ? (long?)null : value; }
        }

        public virtual bool AutomateNullify { get; set; }

        public virtual bool AutomateCanInu { get; set; }

        public virtual bool NotPrintDetVag { get; set; }

        public virtual bool HideRemDocuments { get; set; }

        public virtual EmailAccountVO EmailAccount { get; set; }

        public virtual long? EmailAccountIdNullable { get; set; }

        /// <summary>
        /// Uses the same mapping, as does EmailBodySubjectId below.
        /// </summary>
        public virtual long EmailAccountId
        {
            get { return EmailAccountIdNullable.HasValue ? EmailAccountIdNullable.Value : 0; }
            set { this.EmailAccountIdNullable = value <= 0 ? (long?)null : value; }
        }

        public virtual BodySubjectVO EmailBodySubject { get; set; }

        public virtual long? EmailBodySubjectIdNullable { get; set; }

        public virtual long EmailBodySubjectId
        {
            get { return EmailBodySubjectIdNullable.HasValue ? EmailBodySubjectIdNullable.Value : 0; }
            set { this.EmailBodySubjectIdNullable = value <= 0 ? (long?)null : value; }
        }

        #endregion
    }
}
