/*
 * Reads a credential from the Windows Credential Manager by its target name, and returns the
 * loaded Credential or null when loading fails.
 */
using CredentialManagement;
using TORRELIO.MicroServico.Base.GerenciadorCredenciaisWindows;

namespace TORRELIO.MicroServico.Base.CredentialManagement
{
    public class GerenciadorCredenciaisWindowsImpl : IGerenciadorCredenciaisWindows
    {
        public Credential ObterCredencial(string nomeCredencial)
        {
            Credential credential = new Credential()
            {
                Target = nomeCredencial
            };

            if (credential.Load() == false)
            {
                // A failed load gives null instead of a half-filled object, so callers must check
                // for null.
                return null;
            }

            return credential;
        }
    }
}
