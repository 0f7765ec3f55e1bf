/*
 * Carries one certificate record as returned by the API. AutoMapper fills it by property name from
 * BuscarCertificadoPorCnpjDto or BuscarCertificadoPorCnpjCertificadoDto, as declared in
 * MappingProfile.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Api.Features.Compartilhados.BuscarCertificadoPorCnpj
{
    [ExcludeFromCodeCoverage]
    public class BuscarCertificadoPorCnpjViewModel
    {
        public Guid Id { get; set; }
        public string CertificadoCriptografado { get; set; }
        public string CertificadoSemChavePrivadaCriptografado { get; set; }
        public string Senha { get; set; }
        public string Cnpj { get; set; }
        public string NomeAmigavel { get; set; }
        public string Nome { get; set; }
        public DateTime DataExpiracao { get; set; }
        /// <summary>
        /// This is nullable, so a record with no alteration date comes out as null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DataAlteracao { get; set; }
        public bool Ativo { get; set; }
        public string ChaveCertificado { get; set; }
        public string ChaveSenha { get; set; }
    }
}
