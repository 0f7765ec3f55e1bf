/*
 * Carries one document record toward the integration tables. The constructors fill the document
 * text, status and a numeric kind, and callers set the keys, protocol and legacy-query fields
 * before passing the object to the integration service. CNPJ and IsContingency are computed from
 * other properties and hold no state of their own.
 */
using System;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.Business.DatabaseIntegration
{
    public class DatabaseIntegrationDataVO
    {

        /// <summary>
        /// Entry variant: Kind stores the EntryKind value's GetHashCode result, so entry and output
        /// records share one int property. CStat starts from InitField.iNumberOpt instead of null.
        /// </summary>
        public DatabaseIntegrationDataVO(
            string document
            , int status
            , EntryKind entryKind)
        {
            this.CStat = InitField.iNumberOpt;
            this.DocumentData = document;
            this.Status = status;
            this.Kind = entryKind.GetHashCode();
        }

        /// <summary>
        /// Same as the entry constructor, except that Kind comes from an OutputKind.
        /// </summary>
        public DatabaseIntegrationDataVO(
            string document
            , int status
            , OutputKind outputKind)
        {
            this.CStat = InitField.iNumberOpt;
            this.DocumentData = document;
            this.Status = status;
            this.Kind = outputKind.GetHashCode();
        }

        /// <summary>
        /// CNPJ do Emitente do Documento.
        /// </summary>
        public long CNPJ
        {
            // Reads 0 when nothing is stored. Setting 0 or a negative number clears CNPJNullable,
            // so CNPJ = -5 later reads back as 0, while CNPJ = 123 reads back as 123.
            get { return this.CNPJNullable.HasValue ? this.CNPJNullable.Value : 0; }
            set { this.CNPJNullable = value > 0 ? new Nullable<long>(value) : null; }
        }

        /// <summary>
        /// CNPJ do Emitente do Documento.
        /// </summary>
        public long? CNPJNullable
        {
            get;
            set;
        }

        public int? CStat
        {
            get;
            set;
        }

        public string NProt
        {
            get;
            set;
        }

        public string DocumentData
        {
            get;
            set;
        }

        public int? Status
        {
            get;
            set;
        }

        public int Kind
        {
            get;
            set;
        }

        /// <summary>
        /// Chave Chave do Documento
        /// </summary>
        public string DocumentKey
        {
            get;
            set;
        }

        public long DiplomataRecordId { get; set; }

        public string MsgDescripton
        {
            get;
            set;
        }

        public bool IsContingency
        {
            get
            {
                // True only for a 44-character key whose emission type, as returned by
                // DocKeyHelper, is anything but "1". A null DocumentKey throws on .Length and any
                // helper exception is caught, so both yield false.
                try
                {
                    return
                        this.DocumentKey.Length == 44 &&
                        DocKeyHelper.GetEmissionTypeFromDocumentKey(this.DocumentKey) != "1"
                    ;
                }
                catch
                {
                    return false;
                }
            }
        }

        public string FileName
        {
            get;
            set;
        }

        #region Adicionados para consulta versão antiga do AVANT
        public long? idInput
        {
            get; set;
        }
        public DateTime? EmissionDate { get; set; }
        public long? CNPJDest { get; set; }
        public int? serie { get; set; }
        public long? documentNumber { get; set; }
        public long? nRec { get; set; }
        public string EventType { get; set; }
        #endregion
    }
}
