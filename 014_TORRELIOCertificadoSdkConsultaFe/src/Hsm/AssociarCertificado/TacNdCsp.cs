/*
 * Declares the native tacndcsp entry that creates an HSM container, called with ANSI strings and
 * the StdCall convention.
 */
using System.Runtime.InteropServices;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.AssociarCertificado
{
    internal  class TacNdCsp
    {
        [DllImport("tacndcsp", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern bool DCSPAddContainer(string container_name, string sig_key_id, string exc_key_id);
    }
}
