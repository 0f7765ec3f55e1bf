namespace TORRELIO.CertificadoDigital.Cliente
{
    using System;
    using System.Collections.Generic;
    using VO;

    /// <summary>
    /// Single facade combining lookup, listing, saving, deactivation, signing and hashing; each
    /// operation has overloads that select the certificate by tax number, name or id.
    /// </summary>
    public interface IGestorCertificadosCliente
    {
        /// <summary>
        ///     Busca um certificado digital X509 pelo seu CNPJ
        /// </summary>
        CertificadoCache BuscarCertificadoPorCnpj(long cnpj);

        /// <summary>
        ///     Busca um certificado digital X509 pelo seu CNPJ com MemoryCache desabilitado
        /// </summary>
        CertificadoCache BuscarCertificadoPorCnpjNoStore(long cnpj);

        /// <summary>
        ///     Busca um certificado digital X509 pelo seu Nome
        /// </summary>
        CertificadoCache BuscarCertificadoPorNome(string nome);

        /// <summary>
        ///     Busca um certificado digital X509 por seu ID
        /// </summary>
        CertificadoCache BuscarCertificadoPorId(Guid id);

        /// <summary>
        ///     Busca um certificado digital X509 pelo seu ID ou CNPJ ou NOME
        /// </summary>
        CertificadoCache BuscarCertificadoPorIdOuCnpjOuNome(string identificadorCertificado);


        /// <summary>
        ///     Buscar cadeias de certificados de um certificado pelo seu CNPJ e nome
        /// </summary>
        List<byte[]> BuscarCadeiasCertificadoras(long cnpj, string nome);

        /// <summary>
        ///     Busca informações sobre todos os certificados cadastrados com determinados CNPJs e Nomes.
        /// </summary>
        IEnumerable<CertificadoVO> BuscarTodosCertificados(List<long> cnpjs, List<string> nomes);

        /// <summary>
        ///     Busca informações sobre todos os certificados cadastrados em nosso armazenador de certificados
        /// </summary>
        IEnumerable<CertificadoVO> BuscarTodosCertificados();

        /// <summary>
        ///     Busca informações sobre todos os certificados cadastrados com determinados CNPJ
        /// </summary>
        IEnumerable<CertificadoVO> BuscarTodosCertificados(long cnpj);

        /// <summary>
        ///     Salva um certificado digital no repositório.
        ///     Retorna do serviço um SalvarCertificadoResposta.
        /// </summary>
        SalvarCertificadoResposta SalvarCertificado(byte[] arquivoPfx, string senha, bool cnpjCompleto);

        /// <summary>
        /// Like SalvarCertificado, but also stores the certificate's chain; cnpjCompleto is passed
        /// through to the save.
        /// </summary>
        SalvarCertificadoResposta SalvarCertificadoECadeiasCertificadoras(byte[] arquivoPfx, string senha,
            bool cnpjCompleto);

        /// <summary>
        ///     Desativa o certificado permanentemente
        /// </summary>
        void DesativarCertificadoPorCnpj(long cnpj);

        /// <summary>
        ///     Desativa o certificado permanentemente
        /// </summary>
        void DesativarCertificadoPorNome(string nome);

        /// <summary>
        ///     Realiza a validação de conexão com a API CertificadoDigital
        /// </summary>
        bool ValidarConexaoApi();


        /// <summary>
        /// depoisDaTag defaults to null, leaving placement of the signature to the implementation.
        /// </summary>
        string AssinarDocumento(long cnpj, string xmlDocumento, string tagParaAssinar, string atributoReferencia,
            string depoisDaTag = null);

        string AssinarDocumento(string nome, string xmlDocumento, string tagParaAssinar, string atributoReferencia,
            string depoisDaTag = null);

        string AssinarDocumento(Guid id, string xmlDocumento, string tagParaAssinar, string atributoReferencia,
            string depoisDaTag = null);

        /// <summary>
        /// Takes one string that may hold an id, a tax number or a name, for callers that don't
        /// know which kind they have.
        /// </summary>
        string AssinarDocumentoPorIdOuCnpjOuNome(string identificadorCertificado, string xmlDocumento,
            string tagParaAssinar, string atributoReferencia, string depoisDaTag = null);

        /// <summary>
        /// Hash overloads differ only in how the certificate is chosen; the value is hashed the
        /// same way.
        /// </summary>
        string GerarHash(string nome, string valor);

        string GerarHash(long cnpj, string valor);

        string GerarHash(Guid id, string valor);

        /// <summary>
        /// Accepts an id, tax number or name in a single string, as the other PorIdOuCnpjOuNome
        /// methods do.
        /// </summary>
        string GerarHashPorIdOuCnpjOuNome(string identificadorCertificado, string valor);

        /// <summary>
        /// Signs a SOAP message with the certificate found by name.
        /// </summary>
        string AssinarSoap(string nome, string mensagemXml);

        string AssinarSoap(long cnpj, string mensagemXml);

        string AssinarSoap(Guid id, string mensagemXml);

        /// <summary>
        /// Single-string selector variant for SOAP signing.
        /// </summary>
        string AssinarSoapPorIdOuCnpjOuNome(string identificadorCertificado, string mensagemXml);
    }
}
