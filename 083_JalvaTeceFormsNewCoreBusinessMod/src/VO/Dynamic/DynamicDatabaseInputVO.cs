using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Dynamic
{
    /// <summary>
    ///     Classe que define os dados de um documento recebido pela  entrada dinamica em banco de dados
    /// </summary>
    public class DynamicDatabaseInputVO : Entity
    {
        /// <summary>
        ///     Id unico do documento usado pelo usuario. 
        /// </summary>
        public virtual string DocumentUser { get; set; }

        /// <summary>
        ///     Chave do job cofigurado para o documento. 
        /// </summary>
        public virtual string JobKey { get; set; }

        /// <summary>
        ///     Status do documento em relação ao processamento
        /// </summary>
        public virtual short Status { get; set; }

        /// <summary>
        ///     Tipo da conexão
        /// </summary>
        public virtual DataBaseInputConnectionKindEnum Kind { get; set; }

        /// <summary>
        ///     Array de bytes do documento 
        /// </summary>
        public virtual byte[] DocumentData { get; set; }
    }
}
