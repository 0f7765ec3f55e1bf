/*
 * Holds the settings shared by every integration target: an id, name, integration type, a
 * time-zone flag, one flag per return kind that says whether that return is integrated, a
 * schema-error handling mode and a token. Subclasses add the settings for their own target and set
 * Type in their constructors. Clone returns a shallow copy of the whole object.
 */
using System;
using Newtonsoft.Json;



namespace JalvaTec.Services.Business.Integration
{
    public abstract class AbstractIntegrationVO : ICloneable
    {
        public long Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// DatabaseIntegrationVO sets this to Database and DefaultIntegrationVO sets it to Default,
        /// so the value follows the concrete class unless a caller overwrites it.
        /// </summary>
        public IntegrationType Type { get; set; }
        public bool RemoveTimeZone { get; set; }
        public bool IntegrateReturnSend { get; set; }
        public bool IntegrateReturnNullify { get; set; }
        public bool IntegrateReturnDPEC { get; set; }
        public bool IntegrateReturnError { get; set; }
        public bool IntegrateReturnProcEvent { get; set; }
        public bool IntegrateReturnCancCut { get; set; }
        public bool IntegrateReturnConsDest { get; set; }
        public bool IntegrateReturnCancel { get; set; }
        public bool IntegrateReturnPrint { get; set; }
        public bool IntegrateReturnRelated { get; set; }
        public bool IntegrateReturnEvent { get; set; }
        public bool IntegrateReturnADe { get; set; }
        public bool IntegrateReturnEPEC { get; set; }
        public bool IntegrateReturnAuditorNFe { get; set; }
        public bool IntegrateReturnDFe { get; set; }
        public bool IntegrateReturnConsNaoEnc { get; set; }
        public bool IntegrateReturnBol { get; set; }
        public bool IntegrateReturnRecopi { get; set; }
        public bool IntegrateReturnPix { get; set; }
        public SchemaErrorIntegrationType SchemaErrorIntegrationType { get; set; }
        public long Token { get; set; }

        /// <summary>
        /// Every IntegrateReturn flag except IntegrateReturnPix starts as true, so a new
        /// configuration integrates nearly every return kind until a flag is cleared.
        /// IntegrateReturnPix and RemoveTimeZone keep the bool default of false.
        /// </summary>
        public AbstractIntegrationVO()
        {
            this.IntegrateReturnSend = true;
            this.IntegrateReturnNullify = true;
            this.IntegrateReturnDPEC = true;
            this.IntegrateReturnError = true;
            this.IntegrateReturnProcEvent = true;
            this.IntegrateReturnCancCut = true;
            this.IntegrateReturnConsDest = true;
            this.IntegrateReturnCancel = true;
            this.IntegrateReturnPrint = true;
            this.IntegrateReturnRelated = true;
            this.IntegrateReturnEvent = true;
            this.IntegrateReturnADe = true;
            this.IntegrateReturnEPEC = true;
            this.IntegrateReturnAuditorNFe = true;
            this.IntegrateReturnDFe = true;
            this.IntegrateReturnConsNaoEnc = true;
            this.IntegrateReturnBol = true;
            this.IntegrateReturnRecopi = true;
        }

        /// <summary>
        /// MemberwiseClone copies the object's runtime type, so calling this through a base
        /// reference still returns a full copy of the subclass. The copy is shallow: value fields
        /// are duplicated and reference members are shared.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
