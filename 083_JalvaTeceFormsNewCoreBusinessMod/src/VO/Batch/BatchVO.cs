using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Batch
{
    /// <summary>
    /// Classe que representa o objeto batch ou lote.
    /// </summary>
    public class BatchVO : Entity
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public BatchVO()
        {
            // A new batch starts as Sent.
            BatchStatus = BatchStatusEnum.Sent;
        }

        /// <summary>
        /// Job do lote.
        /// </summary>
        public virtual TorrelioJobVO Job { get; set; }

        /// <summary>
        /// Id do job do lote.
        /// </summary>
        public virtual long JobId { get; set; } 

        /// <summary>
        /// Código de Recepção do Lote na SEFAZ.
        /// </summary>
        public virtual string Reception { get; set; } 

        /// <summary>
        /// Estado do lote (Enviado, Processando, Processado, Erro).
        /// </summary>
        public virtual BatchStatusEnum BatchStatus { get; set; } 

        /// <summary>
        /// Conexão do lote.
        /// </summary>
        public virtual OutputConnectionVO Connection { get; set; } 

        /// <summary>
        /// Id conexão do lote.
        /// </summary>
        public virtual long ConnectionId { get; set; } 

        /// <summary>
        /// Data de recepção do lote.
        /// </summary>
        public virtual DateTime BatchDate { get; set; }

        /// <summary>
        /// Lista de documentos que compoé esse lote.
        /// Ela é visível em formato string com (,) pois é feito o parse da lista de longs que é utilizada em meios concretos.
        /// </summary>
        public virtual string ProcessIdList
        {
            // Reading this gives an empty string while ProcessIDListLong is unassigned, because the
            // constructor does not create it. For example, ids 4, 9 and 15 give "(4,9,15)".
            get
            {
                // caso o lote não tenha processes vinculados, é tratado para retornar um *string.Empty* ao invés de *()*
                // pois o banco de dados não aceita um relacionamento vazio desta forma
                if (ProcessIDListLong == null || ProcessIDListLong.Count == 0)
                    return string.Empty;

                string temp = "(";
                foreach (var item in ProcessIDListLong)
                    temp += item + ",";
                // Drops the trailing comma before adding the closing parenthesis.
                return temp.Remove(temp.Length - 1, 1) + ")";
            }
            // Accepts the getter's own output: "(4,9,15)" yields 4, 9 and 15, and an empty string
            // or "()" yields an empty list. Doubled commas leave empty entries that are skipped,
            // and a non-numeric entry throws FormatException. The value must not be null.
            set { ProcessIDListLong = value.Replace("(", string.Empty).Replace(")", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList().ConvertAll(m => long.Parse(m)); }
        }

        /// <summary>
        /// Lista de ids de documento que compoé esse lote.
        /// Ela é acessada internamente por meio de sua representação *string*.
        /// </summary>
        public virtual List<long> ProcessIDListLong { get; set; }

        /// <summary>
        /// Valor que indica se a comunicação sincrona está ligada.
        /// </summary>
        public virtual bool Synchronous { get; set; }

        /// <summary>
        /// LogDocument
        /// </summary>
        public virtual LogDocumentVO LogDocument { get; set; }
    }
}
