using TORRELIO.CertificadoDigital.Negocio.DTO;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using TORRELIO.MicroServico.Base.Repositorios;
using System;
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.Negocio.Repositorios
{
    /// <summary>
    /// Persistence of certificates and their issuer chains.
    /// </summary>
    public interface ICertificadoRepositorio : IRepositorio
    {
        void TestarConexao();

        /// <summary>
        /// Returns true when the certificate already existed and was updated.
        /// </summary>
        bool SalvarCertificado(CertificadoDigitalEntity certificado, long cnpjRequisicao);

        /// <summary>
        /// Método que desativa um certificado utilizando o CNPJ Raiz.
        /// </summary>
        /// <param name="cnpjRaiz"></param>
        /// <returns></returns>
        Guid DesativarCertificado(int cnpjRaiz);

        /// <summary>
        /// Método que retorna um CertificadoDigital por cnpjCompleto.
        /// </summary>
        /// <param name="cnpj"></param>
        /// <returns></returns>
        CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorCnpjCompleto(long cnpj);

        /// <summary>
        /// Método que retorna um CertificadoDigital por cnpjRaiz.
        /// </summary>
        /// <param name="cnpj"></param>
        /// <returns></returns>
        CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorCnpjRaiz(long cnpj);

        /// <summary>
        /// Método que retorna um CertificadoDigital por série.
        /// </summary>
        /// <param name="serie"></param>
        /// <returns></returns>
        CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorSerie(string serie);

        /// <summary>
        /// Método que busca todos os certificados do repositório passando uma lista de CNPJs.
        /// </summary>
        /// <param name="cnpjs"></param>
        /// <param name="nomes"></param>
        /// <returns></returns>
        IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados(List<long> cnpjs, List<string> nomes);

        /// <summary>
        /// Método que busca todos os certificados do repositório com base em um CNPJ.
        /// </summary>
        /// <param name="cnpj"></param>
        /// <returns></returns>
        IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados(long cnpj);

        /// <summary>
        /// Método que busca todos os certificados
        /// </summary>
        /// <returns></returns>
        IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados();

        /// <summary>
        /// Método que retorna um certificado digital com base no nome passado.
        /// </summary>
        /// <param name="nome"></param>
        /// <returns></returns>
        CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorNome(string nome);

        /// <summary>
        /// Método que retorna um certificado digital com base no id passado.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorId(Guid id);

        /// <summary>
        /// Método que salva cadeia certificadora.
        /// </summary>
        /// <param name="certificado"></param>
        /// <param name="cnpj"></param>
        /// <param name="nome"></param>
        /// <param name="nomeAmigavel"></param>
        /// <returns></returns>
        bool SalvarCadeiasCertificadoras(byte[] certificado, long cnpj, string nome, string nomeAmigavel);

        /// <summary>
        /// Método que busca cadeias certificadoras com base no parâmetros informados.
        /// </summary>
        /// <param name="cnpj"></param>
        /// <param name="nome"></param>
        /// <returns></returns>
        List<byte[]> BuscarCadeiasCertificadoras(long cnpj, string nome);

        /// <summary>
        /// Método que apaga as cadeias desatualizadas com base no cnpj e nome informado.
        /// </summary>
        /// <param name="cnpj"></param>
        /// <param name="nome"></param>
        void ApagarCadeiasDesatualizadas(long cnpj, string nome);

        /// <summary>
        /// Records a key pair for later removal.
        /// </summary>
        void InserirChaveRemover(string chaveCertificado, string chaveSenha);

        void RemoverCertificado(string chaveCertificado, string chaveSenha);
    }
}
