using System;
using JalvaTec.Util;


namespace JalvaTec.eForms.Services.Business.ConsultRegister
{
   /// <summary>
    /// Classe Consulta de Cadastro
    /// </summary>
   public class ConsultRegisterVO
    {
        /// <summary>
        /// ID do registro
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Nome
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// CNPJ
        /// </summary>
        public string CNPJ { get; set; }
        /// <summary>
        /// CPF
        /// </summary>
        public string CPF { get; set; }
        /// <summary>
        /// IE
        /// </summary>
        public string IE { get; set; }
        /// <summary>
        /// Retorno do WS
        /// </summary>
        public string DocumentData { get; set; }
        /// <summary>
        /// Status do Cadastro
        /// </summary>
        public ConsultRegisterStatusEnum Status { get; set; }
        /// <summary>
        /// Data de Consulta
        /// </summary>
        public DateTime ConsultDate { get; set; }
        /// <summary>
        /// Usuário Logado
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Dominio do Usuario
        /// </summary>
        public string Domain { get; set; }
    }
}
