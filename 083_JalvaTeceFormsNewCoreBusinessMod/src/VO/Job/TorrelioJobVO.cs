/*
 * Base job entity with name, kind, key, input connection, link component, executor references, and
 * configuration held both as objects and as serialized text. ConfigXml and AdditionalData are XML
 * string views over JobConfigXmlObject and AdditionalDataObject. PowerBIConfigObject is a JSON
 * view over the PowerBIConfig string. Each view converts on every access, and identity rests on Id
 * alone.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    public class TorrelioJobVO : Core.VO.Entity
    {
        public virtual string JobName { get; set; }

        public virtual TorrelioJobTypeEnum Kind { get; set; }

        public virtual string JobKey { get; set; }

        public virtual JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection.InputConnectionVO InputConnection { get; set; }

        public virtual long InputConnectionId { get; set; }

        public virtual JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent.TorrelioLinkComponentVO TorrelioLinkComponent { get; set; }
        public virtual long TorrelioLinkComponentId { get; set; }

        public virtual JobConfigXmlVO JobConfigXmlObject { get; set; }

        public virtual string ConfigXml
        {
            // Serializes JobConfigXmlObject on every read and replaces it on every write. The
            // object is therefore the working copy, and the string is a snapshot of it.
            get { return Core.Model.Util.SerializeHelper.Serialize(this.JobConfigXmlObject, false); }
            set { this.JobConfigXmlObject = (JobConfigXmlVO)Core.Model.Util.SerializeHelper.Deserialize(value, typeof(JobConfigXmlVO)); }
        }

        public virtual JobEncodeTypeEnum EncodeType { get; set; }

        [JsonIgnore]
        public virtual JobExecutorVO Executor { get; set; }
        
        [JsonIgnore]
        public virtual EventsExecutorVO EventExecutor { get; set; }

        public virtual long? ExecutorIdNullable { get; set; }
        /// <summary>
        /// Null reads as 0, and setting 0 or a negative value stores null.
        /// </summary>
        public virtual long ExecutorId
        {
            get { return ExecutorIdNullable.HasValue ? ExecutorIdNullable.Value : 0; }
            set { this.ExecutorIdNullable = value <= 0 ? (long?)null : value; }
        }

        public virtual string AdditionalData
        {
            // Reading has a side effect: a null AdditionalDataObject is replaced by a new default
            // one before serializing, so the string is never built from null.
            get
            {
                if (this.AdditionalDataObject == null)
                    AdditionalDataObject = new AdditionalDataVO();

                return Core.Model.Util.SerializeHelper.Serialize(this.AdditionalDataObject, false);
            }
            set
            {
                AdditionalDataObject = (AdditionalDataVO)Core.Model.Util.SerializeHelper.Deserialize(value, typeof(AdditionalDataVO));
            }
        }
        public virtual AdditionalDataVO AdditionalDataObject { get; set; }

        /// <summary>
        /// Splits JobName on underscores and returns the first piece whose length after
        /// RemoveDocumentKeyPrefix is 14, or null if no piece matches. The piece is returned
        /// without the prefix removed; for example, "JOB_11111111111111_A" gives "11111111111111".
        /// JobName must not be null.
        /// </summary>
        public virtual string GetCnpjFromJobName { get { return this.JobName.Split('_').Where(x => x.RemoveDocumentKeyPrefix().Length == 14).FirstOrDefault(); } }
        public virtual string PowerBIConfig { get; set; }
        /// <summary>
        /// A blank string yields null, and assigning null clears the string. Each read deserializes
        /// a new instance, so changing its ClientId or ClientSecret has no effect until the object
        /// is assigned back.
        /// </summary>
        public virtual PowerBIConfig PowerBIConfigObject { get { return String.IsNullOrWhiteSpace(this.PowerBIConfig) ? null : JsonConvert.DeserializeObject<PowerBIConfig>(this.PowerBIConfig); } set { this.PowerBIConfig = value == null ? null : JsonConvert.SerializeObject(value); } }

        public override bool Equals(object obj)
        {
            // Accepts any TorrelioJobVO, subclasses included, and compares Id alone. A CTe job and
            // an NFe job with the same Id are therefore equal.
            if (obj == null) return false;

            TorrelioJobVO other = obj as TorrelioJobVO;
            if (other == null) return false;

            return this.Id == other.Id;
        }

        /// <summary>
        /// Hashes Id only, consistent with Equals. Changing Id while the job is a key in a hash set
        /// or dictionary moves it to a different bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

    }
}
