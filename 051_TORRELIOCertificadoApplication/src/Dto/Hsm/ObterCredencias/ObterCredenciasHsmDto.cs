/*
 * Holds the HSM address and two credential pairs, one for persisting and one for reading, each a
 * user and a password.
 */
using System.Diagnostics.CodeAnalysis;

namespace TORRELIO.Certificado.Application.Dto.Hsm.ObterCredencias;

[ExcludeFromCodeCoverage]
public class ObterCredenciasHsmDto
{
    public string Endereco { get; set; }
    public string UsuarioPersistencia { get; set; }
    public string SenhaPersistencia { get; set; }
    public string UsuarioLeitura { get; set; }
    public string SenhaLeitura { get; set; }
}
