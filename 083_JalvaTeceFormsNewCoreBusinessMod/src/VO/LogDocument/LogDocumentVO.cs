/*
 * Log entry for one fiscal document. The document key is the source of the serie, number, model,
 * emission type and CNPJ parts. Setting DocumentKey stores the key, reads it back through the
 * getter and splits it with HelperXml, which overwrites Serie, DocumentNumber, Model, EmissionType
 * and all four CNPJEmit fields. AccessKey and DocumentKey both read the private _accessKey, and
 * DocumentKey gives priority to a separate NullifyDocumentKey.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.VO;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument
{
    public class LogDocumentVO : Entity
    {
        private string _accessKey;

        /// <summary>
        /// The two document dates start at MinValue as "not set", and LastInteraction starts at the
        /// time of construction.
        /// </summary>
        public LogDocumentVO()
        {
            EmissionDate = DateTime.MinValue;
            DocumentDate = DateTime.MinValue;
            LastInteraction = DateTime.Now;
            ErpControl = null;
        }

        public virtual string CNPJEmit { get; set; } // Deprecado

        #region CNPJ Alfa Num
        public virtual string CNPJEmitStr { get; set; }
        public virtual long? CNPJEmitBase { get; set; }
        public virtual int? CNPJEmitOrdem { get; set; }
        public virtual int? CNPJEmitDV { get; set; }
        #endregion

        /// <summary>
        /// Blank keys read as null, not empty; any other key comes back after
        /// RemoveDocumentKeyPrefix. Writes store the value unchanged.
        /// </summary>
        public virtual string AccessKey
        {
            get
            {
                return string.IsNullOrWhiteSpace(_accessKey) ? null : _accessKey.RemoveDocumentKeyPrefix();
            }
            set
            {
                _accessKey = value;
            }
        }
        public virtual short? EmissionType { get; set; }
        public virtual short? Model { get; set; }
        public virtual short Serie { get; set; }
        public virtual bool AllowDelete { get; set; }
        public virtual bool Hidden { get; set; }
        public virtual int DocumentNumber{ get; set; }
        private string NullifyDocumentKey { get; set; }
        /// <summary>
        /// Reads in priority order: a non-empty NullifyDocumentKey, then the prefix-stripped
        /// _accessKey, otherwise an empty string, never null.
        /// </summary>
        public virtual string DocumentKey
        {
            get
            {
                if (!String.IsNullOrEmpty(NullifyDocumentKey))
                    return NullifyDocumentKey;

                if (!string.IsNullOrWhiteSpace(_accessKey))
                    return _accessKey.RemoveDocumentKeyPrefix();

                return string.Empty;
            }
            set
            {
                // Null or blank input becomes an empty string; any other input has its prefix
                // removed and is trimmed before its length is checked.
                string docKey = string.IsNullOrWhiteSpace(value) ? string.Empty : value.RemoveDocumentKeyPrefix().Trim();

                // A key whose length matches IsIn(39, 41) goes to NullifyDocumentKey, and any
                // other length goes to _accessKey. The other field keeps its value.
                if (docKey.Length.IsIn(39, 41))
                {
                    NullifyDocumentKey = docKey;
                }
                else
                {
                    _accessKey = docKey;
                }


                string cnpj, model, serie, docNumber, tpEmis;

                // Cuidado ao alterar o retorno do DocKey, precisa ser 100% compativel com o NDDefault!
                HelperXml.GetDocumentNumberFields(DocumentKey, out cnpj, out model, out serie, out docNumber, out tpEmis);
                var cnpjInfo = HelperXml.GetParamsCNPJAlfa(cnpj);

                // Each Convert call throws on text that is not numeric, so a key whose parts do
                // not parse stops the setter after the key has already been stored.
                Serie = Convert.ToInt16(serie);
                DocumentNumber = Convert.ToInt32(docNumber);
                Model = Convert.ToInt16(model);
                // A blank emission-type part becomes 0 rather than going through Convert.
                EmissionType = string.IsNullOrWhiteSpace(tpEmis) ? (short)0 : Convert.ToInt16(tpEmis);

                // The null-conditional reads set all four CNPJ fields to null when
                // GetParamsCNPJAlfa returns null.
                CNPJEmitStr = cnpjInfo?.CnpjStr;
                CNPJEmitBase = cnpjInfo?.CnpjBase;
                CNPJEmitOrdem = cnpjInfo?.CnpjOrdem;
                CNPJEmitDV = cnpjInfo?.CnpjDv;
            }
        }
        public virtual string TpEmis
        {
            // Takes the single character at index 34 (the 35th). It reads the stripped _accessKey
            // when that field is set, and DocumentKey otherwise.
            get { return string.IsNullOrWhiteSpace(_accessKey) ? DocumentKey.Substring(34, 1) : _accessKey.RemoveDocumentKeyPrefix().Substring(34, 1); }
        }
        public virtual DateTime DocumentDate { get; set; }
        public virtual DateTime EmissionDate { get; set; }
        public virtual TorrelioJobVO Job { get; set; }
        public virtual long JobId { get; set; }
        public virtual int DocumentStatus { get; set; }
        public virtual DateTime LastInteraction { get; set; }
        public virtual string ErpControl { get; set; }
        public virtual string DestName { get; set; }
        public virtual string Dest { get; set; }
        public virtual double? TotalValueDFe { get; set; }
    }
}
