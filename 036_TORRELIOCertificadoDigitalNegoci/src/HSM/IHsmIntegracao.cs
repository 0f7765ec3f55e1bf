using TORRELIO.CertificadoDigital.Negocio.DTO;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.Negocio.HSM
{
    /// <summary>
    /// Stores, reads, removes and signs with certificates kept in an HSM.
    /// </summary>
    public interface IHsmIntegracao
    {
        /// <summary>
        /// UtilizarHsm here decides whether saves also go to the HSM.
        /// </summary>
        ConfiguracaoHsmEntity Configuracao { get; set; }

        void TestarConexao();

        /// <summary>
        /// Método que retorna o um certificado da persistência do HSM
        /// </summary>
        /// <param name="chaveCertificado"></param>
        /// <returns></returns>
        byte[] BuscarCertificado(string chaveCertificado);

        /// <summary>
        /// Método que salva um certificado na persistência do HSM
        /// </summary>
        /// <param name="certificado"></param>
        /// <param name="senha"></param>
        /// <param name="chaveCertificado"></param>
        /// <param name="chaveSenhaCertificado"></param>
        void SalvarCertificado(byte[] certificado, string senha, string chaveCertificado, string chaveSenhaCertificado);

        /// <summary>
        /// Método que remove um certificado no hsm
        /// </summary>
        /// <param name="chaveCertificado"></param>
        /// <param name="chaveSenhaCertificado"></param>
        void RemoverCertificado(string chaveCertificado, string chaveSenhaCertificado);

        /// <summary>
        /// Método que recebe um texto e uma chave privada do certificado para assinar um documento.
        /// </summary>
        /// <param name="chaveCertificado"></param>
        /// <param name="chaveSenhaCertificado"></param>
        /// <param name="xml"></param>
        /// <param name="filtro"></param>
        /// <returns></returns>
        string AssinarDocumento(string chaveCertificado, string chaveSenhaCertificado, string xml, string filtro);

        /// <summary>
        /// Método que mostra todos os certificados do HSM
        /// </summary>
        /// <returns></returns>
        List<HsmCertificado> BuscarTodosCertificadosHSM();
    }
}
