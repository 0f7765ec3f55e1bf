/*
 * Wraps the expiring certificates returned by the API. MappingProfile maps each
 * CertificadoExpirandoDto to one CertificadoExpirandoViewModel by property name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Api.Features.Compartilhados.BuscarCertificadosExpirando
{
    [ExcludeFromCodeCoverage]
    public class BuscarCertificadosExpirandoViewModel
    {
        public List<CertificadoExpirandoViewModel> CertificadosExpirando { get; set; }
    }


    [ExcludeFromCodeCoverage]
    public class CertificadoExpirandoViewModel
    {
        public string NomeAmigavel { get; set; }
        public DateTime DataExpiracao { get; set; }
        public DateTime? DataAlteracao { get; set; }
        public bool Ativo { get; set; }
        /// <summary>
        /// This is a list of strings built by the name-based mapping from the DTO.
        /// </summary>
        public List<string> EmpresasVinculadas { get; set; }
    }
}
