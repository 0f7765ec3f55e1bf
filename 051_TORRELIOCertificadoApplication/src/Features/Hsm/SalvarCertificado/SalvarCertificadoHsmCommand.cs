/*
 * MediatR request to import a PFX certificate into the HSM. It carries the certificate bytes and
 * password, the two object names to store them under, and the HSM address and persistence login.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using MediatR;
using TORRELIO.Certificado.Application.Dto.Hsm.SalvarCertificado;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;

namespace TORRELIO.Certificado.Application.Features.Hsm.SalvarCertificado
{
    public class SalvarCertificadoHsmCommand : IRequest<Result<Exception, SalvarCertificadoHsmDto>>
    {
        /// <summary>
        /// The raw PFX content, which the handler writes to a temporary file before importing it as
        /// PKCS#12.
        /// </summary>
        [Required]
        public byte[] Certificado { get; set; }

        [Required]
        public string SenhaCertificado { get; set; }

        /// <summary>
        /// HSM object name for the certificate; any existing object with this name is removed
        /// before the import.
        /// </summary>
        [Required]
        public string ChaveCertificado { get; set; }

        [Required]
        public string ChaveSenhaCertificado { get; set; }

        [Required]
        public string Endereco { get; set; }

        [Required]
        public string UsuarioPersistencia { get; set; }

        [Required]
        public string SenhaPersistencia { get; set; }
    }
}
