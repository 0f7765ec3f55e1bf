using System;
using TORRELIO.CertificadoDigital.Negocio.RNA.BuscarCertificados;
using TORRELIO.MicroServico.Base.Negocio;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    /// <summary>
    /// Certificate PFX by name, by CNPJ or by id.
    /// </summary>
    public interface IBuscarCertificadoX509App :
        IRequisicaoRNAComResposta<string, PesquisaCertificadoDigitalRespostaPfx>,
        IRequisicaoRNAComResposta<long, PesquisaCertificadoDigitalRespostaPfx>,
        IRequisicaoRNAComResposta<Guid, PesquisaCertificadoDigitalRespostaPfx>
    {
    }
}
