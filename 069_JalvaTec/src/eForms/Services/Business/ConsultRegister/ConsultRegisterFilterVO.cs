using System;
using System.Collections.Generic;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.eForms.Services.Business.ConsultRegister
{
    /// <summary>
    /// Classe com os dados da consulta Cadastro
    /// </summary>
    public class ConsultRegisterFilterVO
    {
        /// <summary>
        /// CNPJ a ser consultado.
        /// </summary>
        public string ConsultCNPJ { get; set; }
        /// <summary>
        /// CPF a ser consultado
        /// </summary>
        public string ConsultCPF { get; set; }
        /// <summary>
        /// IE  a ser consultado
        /// </summary>
        public string ConsultIE { get; set; }
        /// <summary>
        /// UF
        /// </summary>
        public int ConsultUF { get; set; }
        /// <summary>
        /// Job da integração
        /// </summary>
        public TorrelioJobVO Job { get; set; }
        /// <summary>
        /// User logado no momento
        /// </summary>
        public UserEntityDTO User { get; set; }
        /// <summary>
        /// Campo de Filtragem
        /// </summary>
        public string CNPJDest { get; set; }
        /// <summary>
        /// Campo de Filtragem
        /// </summary>
        public string CPFDest { get; set; }
        /// <summary>
        /// Campo de Filtragem
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Campo de Filtragem
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Campo de Filtragem
        /// </summary>
        public int Situation { get; set; }
        /// <summary>
        /// Campo de paginação
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// campo de paginação
        /// </summary>
        public int CurrentPage { get; set; }

        /// <summary>
        /// Campo de ordenação
        /// </summary>
        public Dictionary<string, string> ListSorting { get; set; }

    }
}
