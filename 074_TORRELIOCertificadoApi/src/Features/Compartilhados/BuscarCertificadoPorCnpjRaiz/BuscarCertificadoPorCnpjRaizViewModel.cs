/*
 * Holds the same twelve properties as BuscarCertificadoPorCnpjViewModel. MappingProfile fills it
 * from BuscarCertificadoPorCnpjDto, the same DTO that feeds that class, so renaming a property
 * here breaks the name-based mapping.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Api.Features.Compartilhados.BuscarCertificadoPorCnpjRaiz
{
    [ExcludeFromCodeCoverage]
    public class BuscarCertificadoPorCnpjRaizViewModel
    {
        public Guid Id { get; set; }
        public string CertificadoCriptografado { get; set; }
        public string CertificadoSemChavePrivadaCriptografado { get; set; }
        public string Senha { get; set; }
        public string Cnpj { get; set; }
        public string NomeAmigavel { get; set; }
        public string Nome { get; set; }
        public DateTime DataExpiracao { get; set; }
        public DateTime? DataAlteracao { get; set; }
        public bool Ativo { get; set; }
        public string ChaveCertificado { get; set; }
        public string ChaveSenha { get; set; }
    }
}
