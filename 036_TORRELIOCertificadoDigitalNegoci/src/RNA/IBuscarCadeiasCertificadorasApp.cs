using System.Collections.Generic;
using TORRELIO.CertificadoDigital.Negocio.RNA.BuscarCadeiasCertificadoras;
using TORRELIO.MicroServico.Base.Negocio;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    /// <summary>
    /// Certificate chains of a certificate, by CNPJ and name.
    /// </summary>
    public interface IBuscarCadeiasCertificadorasApp :
        IRequisicaoRNAComResposta<BuscaCadeiasCertificadorasRequisicao, List<byte[]>>
    {
    }
}
