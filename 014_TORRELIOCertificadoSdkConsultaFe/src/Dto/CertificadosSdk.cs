using System.Collections.Generic;

namespace TORRELIO.Certificado.Sdk.Consulta.Dto
{
    /// <summary>
    /// List answered by BuscarCertificadosAsync.
    /// </summary>
    public class CertificadosSdk
    {
        public List<CertificadoSdk> Certificados { get; set; }
    }
}
