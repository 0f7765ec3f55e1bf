using System.Collections.Generic;
using TORRELIO.CertificadoDigital.Cliente.VO;

namespace TORRELIO.CertificadoDigital.AcessoApi.VO
{
    /// <summary>
    /// Answer of the certificate API's BuscarCertificadosAsync: the list comes inside Certificados.
    /// </summary>
    internal class CertificadosGetResposta
    {
        public List<CertificadoVO> Certificados { get; set; }
    }
}
