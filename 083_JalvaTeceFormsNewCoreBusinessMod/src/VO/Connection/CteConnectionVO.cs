/*
 * CTe output connection settings. Each operation (receipt, events, canceling, consultation and so
 * on) has a plain string property paired with a CabVersion string. Flags and timing values live
 * inside a CteConnectionConfigXmlVO that ConfigXml turns into text and back through
 * SerializeHelper. Each typed wrapper reads ConfigXmlObject.Fields and catches any exception,
 * returning a fixed default instead. That covers both a null config and unparsable text. Each
 * wrapper setter creates the config object first if it is null.
 */
using System;
using JalvaTec.eForms.New.Core.Model.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection
{
    public class CteConnectionVO : EletronicOutputConnectionVO
    {
        public virtual CteConnectionConfigXmlVO ConfigXmlObject { get; set; }

        /// <summary>
        /// The getter serializes ConfigXmlObject on every read. The setter turns null or empty text
        /// into a fresh config and deserializes anything else. Either way it replaces the whole
        /// object and discards values written earlier through the wrappers.
        /// </summary>
        public virtual string ConfigXml
        {
            get { return SerializeHelper.Serialize(ConfigXmlObject); }
            set
            {
                if (string.IsNullOrEmpty(value))
                    ConfigXmlObject = new CteConnectionConfigXmlVO();
                else
                    ConfigXmlObject = (CteConnectionConfigXmlVO)SerializeHelper.Deserialize(value, typeof(CteConnectionConfigXmlVO));
            }
        }

        /// <summary>
        /// Sets ConnectionType to CTe at construction, as the other output connection classes do
        /// for their own kinds.
        /// </summary>
        public CteConnectionVO()
        {
            this.ConnectionType = OutputConnectionType.CTe;
        }

        public virtual string cteReceipt { get; set; }

        public virtual string cteReceiptEvents { get; set; }

        public virtual string CabVersionReceipt { get; set; }

        public virtual string CabVersionEPECReceipt { get; set; }

        public virtual string CteEPECReceipt {get; set;}

        public virtual string CabVersionEvent { get; set; }

        public virtual string cteRegress { get; set; }

        public virtual string CabVersionRegress { get; set; }

        public virtual string cteCanceling { get; set; }

        public virtual string CabVersionCanceling { get; set; }

        public virtual string cteConsultation { get; set; }

        public virtual string CabVersionConsultation { get; set; }

        public virtual string CabVersionEPECConsultation { get; set; }

        public virtual string CteEPECConsultation { get; set; }

        public virtual string cteNullify { get; set; }

        public virtual string CabVersionNullify { get; set; }

        public virtual string cteStatus { get; set; }

        public virtual string CabVersionStatus { get; set; }

        public virtual string cteQrcode { get; set; }

        public virtual string CabVersionQrCode { get; set; }

        public virtual string CteSynchronous { get; set; }

        public virtual string CabVersionSynchronous { get; set; }

        /// <summary>
        /// Stored as the bool's text form, "True" or "False". Missing config or text that
        /// Boolean.Parse rejects reads as false.
        /// </summary>
        public virtual bool UseOnlyDefaultNamespace
        {
            get
            {
                try { return Boolean.Parse(this.ConfigXmlObject.Fields.UseOnlyDefaultNamespace); }
                catch (Exception ex) { return false; }
            }
            set
            {
                if (this.ConfigXmlObject == null) this.ConfigXmlObject = new CteConnectionConfigXmlVO();
                this.ConfigXmlObject.Fields.UseOnlyDefaultNamespace = value.ToString();
            }
        }

        /// <summary>
        /// Same text-backed pattern as UseOnlyDefaultNamespace, also defaulting to false.
        /// </summary>
        public virtual bool ConnectionCte400
        {
            get
            {
                try { return Boolean.Parse(this.ConfigXmlObject.Fields.ConnectionCte400); }
                catch (Exception ex) { return false; }
            }
            set
            {
                if (this.ConfigXmlObject == null) this.ConfigXmlObject = new CteConnectionConfigXmlVO();
                this.ConfigXmlObject.Fields.ConnectionCte400 = value.ToString();
            }
        }

        /// <summary>
        /// Same text-backed pattern, defaulting to false.
        /// </summary>
        public virtual bool UseHyphen
        {
            get
            {
                try { return Boolean.Parse(this.ConfigXmlObject.Fields.UseHyphen); }
                catch (Exception ex) { return false; }
            }
            set
            {
                if (this.ConfigXmlObject == null) this.ConfigXmlObject = new CteConnectionConfigXmlVO();
                this.ConfigXmlObject.Fields.UseHyphen = value.ToString();
            }
        }

        /// <summary>
        /// The setter stores the int as is rather than as text. The getter returns 0 on any
        /// exception, including a null config.
        /// </summary>
        public virtual int TimeZone
        {
            get
            {
                try { return Convert.ToInt32(this.ConfigXmlObject.Fields.TimeZone); }
                catch (Exception ex) { return 0; }
            }
            set
            {
                if (this.ConfigXmlObject == null) this.ConfigXmlObject = new CteConnectionConfigXmlVO();
                this.ConfigXmlObject.Fields.TimeZone = value;
            }
        }

        /// <summary>
        /// Falls back to Offline whenever reading the config throws, for example when
        /// ConfigXmlObject is null.
        /// </summary>
        public virtual ConnectionStatusEnum CurrentStatus
        {
            get
            {
                try { return this.ConfigXmlObject.Fields.CurrentStatus; }
                catch (Exception ex) { return ConnectionStatusEnum.Offline; }
            }
            set
            {
                if (this.ConfigXmlObject == null) this.ConfigXmlObject = new CteConnectionConfigXmlVO();
                this.ConfigXmlObject.Fields.CurrentStatus = value;
            }
        }

        /// <summary>
        /// Same pattern as TimeZone, for the EPEC value.
        /// </summary>
        public virtual int TimeZoneEpec
        {
            get
            {
                try { return Convert.ToInt32(this.ConfigXmlObject.Fields.TimeZoneEpec); }
                catch (Exception ex) { return 0; }
            }
            set
            {
                if (this.ConfigXmlObject == null) this.ConfigXmlObject = new CteConnectionConfigXmlVO();
                this.ConfigXmlObject.Fields.TimeZoneEpec = value;
            }
        }

        /// <summary>
        /// Kept as text. Missing config or text that cannot convert reads as 1440, the same number
        /// FieldsCTeConfigXml uses as its initial text.
        /// </summary>
        public virtual int TimeLimitCanc
        {
            get
            {
                try { return Convert.ToInt32(this.ConfigXmlObject.Fields.TimeLimitCanc); }
                catch (Exception ex) { return 1440; }
            }
            set
            {
                if (this.ConfigXmlObject == null) this.ConfigXmlObject = new CteConnectionConfigXmlVO();
                this.ConfigXmlObject.Fields.TimeLimitCanc = value.ToString();
            }
        }

        /// <summary>
        /// Uses Convert.ToBoolean, which returns false for a null string instead of throwing.
        /// Unrecognized text still throws and is caught as false.
        /// </summary>
        public virtual bool ControlCancelTime
        {
            get
            {
                try { return Convert.ToBoolean(this.ConfigXmlObject.Fields.ControlCancelTime); }
                catch (Exception ex) { return false; }
            }
            set
            {
                if (this.ConfigXmlObject == null) this.ConfigXmlObject = new CteConnectionConfigXmlVO();
                this.ConfigXmlObject.Fields.ControlCancelTime = value.ToString();
            }
        }

        public virtual string CteSimpReceipt { get; set; }

        public virtual string CabVersionReceiptCTeSimp { get; set; }
    }
}
