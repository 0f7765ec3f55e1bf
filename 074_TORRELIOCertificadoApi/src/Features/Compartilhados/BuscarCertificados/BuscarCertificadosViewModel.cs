/*
 * Wraps a list of certificate summaries. MappingProfile maps it from BuscarCertificadosDto, and
 * each CertificadoDto becomes one CertificadoViewModel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Api.Features.Compartilhados.BuscarCertificados
{
    [ExcludeFromCodeCoverage]
    public class BuscarCertificadosViewModel
    {
        public List<CertificadoViewModel> Certificados { get; set; }
    }

    public class CertificadoViewModel
    {
        public string Cnpj { get; set; }
        public string NomeAmigavel { get; set; }
        public string Nome { get; set; }
        public DateTime DataExpiracao { get; set; }
        public DateTime? DataAlteracao { get; set; }
        public bool Ativo { get; set; }
        /// <summary>
        /// AutoMapper copies this from CertificadoDto by name, so it stays null if the source list
        /// is null.
        /// </summary>
        public List<string> EmpresasVinculadas { get; set; }
    }
}
