/*
 * Builds the SDK's response envelopes. Each success method sets Sucesso to true and attaches its
 * payload. Each error method sets Sucesso to false and fills only Erro, leaving the payload null.
 * The single-certificate success copies fields into a new CertificadoSdk, while the list,
 * signature, hash and expiring-certificate responses carry the given object or string as they are.
 * The five response classes at the end share Sucesso and Erro and differ only in their payload
 * property.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Respostas
{
    public class MontarRespostaCertificadoImpl : IMontarRespostaCertificado
    {
        /// <summary>
        /// Copies ten listed properties into a fresh CertificadoSdk, so any other property of the
        /// input is not carried over. The X509 certificate reference is shared with the input, and
        /// a null argument throws NullReferenceException.
        /// </summary>
        public RespostaCertificadoSdk MontarRetornoCertificado(CertificadoSdk certificado)
        {
            return new RespostaCertificadoSdk
            {
                Sucesso = true,
                RespostaSdk = new CertificadoSdk()
                {
                    CertificadoX509 = certificado.CertificadoX509,
                    Ativo = certificado.Ativo,
                    Cnpj = certificado.Cnpj,
                    DataAlteracao = certificado.DataAlteracao,
                    DataExpiracao = certificado.DataExpiracao,
                    Nome = certificado.Nome,
                    NomeAmigavel = certificado.NomeAmigavel,
                    ChaveCertificado = certificado.ChaveCertificado,
                    ChaveSenha = certificado.ChaveSenha,
                    CertificadoOrigem = certificado.CertificadoOrigem
                }
            };
        }

        /// <summary>
        /// RespostaSdk stays null, so callers must check Sucesso before reading it.
        /// </summary>
        public RespostaCertificadoSdk MontarRetornoCertificadoErro(string mensagem)
        {
            return new RespostaCertificadoSdk
            {
                Sucesso = false,
                Erro = mensagem
            };
        }

        /// <summary>
        /// Passes the same CertificadosSdk instance through, so later changes to it are visible in
        /// the response.
        /// </summary>
        public RespostaCertificadosSdk MontarRetornoCertificados(CertificadosSdk certificados)
        {
            return new RespostaCertificadosSdk
            {
                Sucesso = true,
                RespostaSdk = certificados
            };
        }

        public RespostaCertificadosSdk MontarRetornoCertificadosErro(string mensagem)
        {
            return new RespostaCertificadosSdk
            {
                Sucesso = false,
                Erro = mensagem
            };
        }

        /// <summary>
        /// A null or empty document is still reported with Sucesso set to true, because no check is
        /// made.
        /// </summary>
        public RespostaAssinaturaSdk MontarRetornoAssinatura(string documentoAssinado)
        {
            return new RespostaAssinaturaSdk()
            {
                Sucesso = true,
                DocumentoAssinado = documentoAssinado
            };
        }

        public RespostaAssinaturaSdk MontarRetornoAssinaturaErro(string mensagem)
        {
            return new RespostaAssinaturaSdk()
            {
                Sucesso = false,
                Erro = mensagem
            };
        }

        /// <summary>
        /// Like the signature response, the hash value is not checked, so Sucesso is true even for
        /// null.
        /// </summary>
        public RespostaHashSdk MontarRetornoHash(string valor)
        {
            return new RespostaHashSdk()
            {
                Sucesso = true,
                ValorHash = valor
            };
        }

        public RespostaHashSdk MontarRetornoHashErro(string mensagem)
        {
            return new RespostaHashSdk()
            {
                Sucesso = false,
                Erro = mensagem
            };
        }

        /// <summary>
        /// Error variant for the expiring-certificate list, where CertificadosExpirando stays null.
        /// </summary>
        public RespostaCertificadosExpirandoSdk MontarRetornoCertificadosExpiradosErro(string v)
        {
            return new RespostaCertificadosExpirandoSdk()
            {
                Sucesso = false,
                Erro = v
            };
        }

        /// <summary>
        /// The DTO passed in is attached without copying.
        /// </summary>
        public RespostaCertificadosExpirandoSdk MontarRetornoCertificadosExpirados(CertificadoExpiradoDto certificadosApi)
        {
            return new RespostaCertificadosExpirandoSdk()
            {
                Sucesso = true,
                CertificadosExpirando = certificadosApi
            };
        }
    }

    /// <summary>
    /// Sucesso tells which of DocumentoAssinado or Erro the builder filled.
    /// </summary>
    public class RespostaAssinaturaSdk
    {
        public string DocumentoAssinado { get; set; }
        public bool Sucesso { get; set; }        
        public string Erro { get; set; }
    }

    public class RespostaHashSdk
    {
        public string ValorHash { get; set; }
        public bool Sucesso { get; set; }
        public string Erro { get; set; }
    }

    /// <summary>
    /// Wraps a single certificate, which on success is a copy built by MontarRetornoCertificado.
    /// </summary>
    public class RespostaCertificadoSdk
    {
        public CertificadoSdk RespostaSdk { get; set; }
        public bool Sucesso { get; set; }        
        public string Erro { get; set; }
    }

    public class RespostaCertificadosSdk
    {
        public CertificadosSdk RespostaSdk { get; set; }
        public bool Sucesso { get; set; }        
        public string Erro { get; set; }
    }

    /// <summary>
    /// Payload is a CertificadoExpiradoDto whose CertificadosExpirando list holds the entries.
    /// </summary>
    public class RespostaCertificadosExpirandoSdk
    {
        public CertificadoExpiradoDto CertificadosExpirando { get; set; }
        public bool Sucesso { get; set; }
        public string Erro { get; set; }
    }
}
