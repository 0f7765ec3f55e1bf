using CredentialManagement;

namespace TORRELIO.MicroServico.Base.GerenciadorCredenciaisWindows
{
    /// <summary>Reads an entry of the Windows Credential Manager by its target name; null when absent.</summary>
    public interface IGerenciadorCredenciaisWindows
    {
        Credential ObterCredencial(string nomeCredencial);
    }
}
