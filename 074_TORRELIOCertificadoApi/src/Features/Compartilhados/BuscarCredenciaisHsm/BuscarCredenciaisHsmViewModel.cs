/*
 * Carries the address and two user and password pairs mapped from ObterCredenciasHsmDto.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Api.Features.Compartilhados.BuscarCredenciaisHsm
{
    [ExcludeFromCodeCoverage]
    public class BuscarCredenciaisHsmViewModel
    {
        public string Endereco { get; set; }
        public string UsuarioPersistencia { get; set; }
        public string SenhaPersistencia { get; set; }
        public string UsuarioLeitura { get; set; }
        public string SenhaLeitura { get; set; }
    }
}
