/*
 * Data shapes for certificates close to expiry: a wrapper holding the list and the fields of each
 * certificate.
 */
using System;
using System.Collections.Generic;

namespace TORRELIO.Certificado.Sdk.Consulta.Dto
{
    /// <summary>
    /// List answered by BuscarCertificadoExpirandoAsync.
    /// </summary>
    public class CertificadoExpiradoDto
    {
        public List<CertificadoDto> CertificadosExpirando { get; set; }
    }

    public class CertificadoDto
    {
        public string NomeAmigavel { get; set; }
        public DateTime DataExpiracao { get; set; }
        public DateTime? DataAlteracao { get; set; }
        public bool Ativo { get; set; }
        public List<string> EmpresasVinculadas { get; set; }
        /// <summary>
        /// Kept as text, not an enum; GerenciadorCertificadoImpl writes
        /// CertificadoOrigemEnum.API.ToString() into CertificadoSdk's field of the same name.
        /// </summary>
        public string CertificadoOrigem { get; set; }
    }
}
