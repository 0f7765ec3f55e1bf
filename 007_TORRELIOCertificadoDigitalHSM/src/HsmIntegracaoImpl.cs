/*
 * Wraps a Dinamo HSM client to read, import, list and sign with certificates held in the HSM,
 * using one configuration entity for the server address and two user/password pairs. The
 * constructor fills any blank address or pair from the Windows credential manager, so the entity
 * is complete before the public methods run. Each operation opens its own connection and
 * disconnects in a finally block, so no connection is kept between calls and the methods need no
 * particular order. Only importing uses the persistence pair; every other operation uses the read
 * pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Dinamo.Hsm;
using TORRELIO.CertificadoDigital.Negocio.DTO;
using TORRELIO.CertificadoDigital.Negocio.HSM;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using TORRELIO.MicroServico.Base.GerenciadorCredenciaisWindows;
using TORRELIO.MicroServico.Base.Logs;

namespace TORRELIO.CertificadoDigital.HSM
{
    internal class HsmIntegracaoImpl : IHsmIntegracao
    {
        /// <summary>
        /// Not readonly because the Configuracao property can replace it; the constructor also
        /// writes credentials into this same instance, so the caller's entity is changed in place
        /// and shared with anyone else holding it.
        /// </summary>
        private ConfiguracaoHsmEntity _configuracao;
        private readonly IGerenciadorCredenciaisWindows _gerenciadorCredenciaisWindows;
        private readonly INDDLog _log;

        public HsmIntegracaoImpl(ConfiguracaoHsmEntity configuracao,
            IGerenciadorCredenciaisWindows gerenciadorCredenciaisWindows, IGestorLog log)
        {
            _configuracao = configuracao;
            _gerenciadorCredenciaisWindows = gerenciadorCredenciaisWindows;
            _log = log.GetLogger("CertificadosController");
            // Runs last so that the configuration, credential manager and logger it reads are
            // already assigned.
            ObterCredenciaisWindows();
        }

        /// <summary>
        /// Fills three groups in order: address, persistence pair, read pair. Each group is looked
        /// up only when one of its values is null or empty, and a found credential overwrites both
        /// fields of its pair.
        /// </summary>
        private void ObterCredenciaisWindows()
        {
            if (string.IsNullOrEmpty(_configuracao.Endereco))
            {
                var credencial = _gerenciadorCredenciaisWindows.ObterCredencial("TORRELIOWebApi_EnderecoHsm");
                if (credencial == null)
                {
                    _log.DebugFormat(
                        "Não foi possível localizar no Gerenciador de Credenciais do Windows a credencial 'TORRELIOWebApi_EnderecoHsm'");
                    // Returning here also skips the persistence and read lookups below, so a
                    // missing address credential leaves any blank user names and passwords as they
                    // were.
                    return;
                }
                _configuracao.Endereco = credencial.Username;
                _log.DebugFormat("Credencial HSM - Servidor: {0}", credencial.Username);
            }
            if (string.IsNullOrEmpty(_configuracao.UsuarioPersistencia) ||
                string.IsNullOrEmpty(_configuracao.SenhaPersistencia))
            {
                var credencial = _gerenciadorCredenciaisWindows.ObterCredencial("TORRELIOWebApi_DadosPersistencia");
                if (credencial == null)
                {
                    // A missing persistence credential does not end the method, so the read pair
                    // is still checked afterwards.
                    _log.DebugFormat(
                        "Não foi possível localizar no Gerenciador de Credenciais do Windows a credencial 'TORRELIOWebApi_DadosPersistencia'");
                }
                else
                {
                    _configuracao.UsuarioPersistencia = credencial.Username;
                    _configuracao.SenhaPersistencia = credencial.Password;
                    _log.DebugFormat("Credencial HSM - Usuario Persistencia: {0}", credencial.Username);
                }
            }
            if (string.IsNullOrEmpty(_configuracao.UsuarioLeitura) || string.IsNullOrEmpty(_configuracao.SenhaLeitura))
            {
                var credencial = _gerenciadorCredenciaisWindows.ObterCredencial("TORRELIOWebApi_DadosLeituraHsm");
                if (credencial == null)
                {
                    _log.DebugFormat(
                        "Não foi possível localizar no Gerenciador de Credenciais do Windows a credencial 'TORRELIOWebApi_DadosLeituraHsm'");
                    return;
                }
                _configuracao.UsuarioLeitura = credencial.Username;
                _configuracao.SenhaLeitura = credencial.Password;
                _log.DebugFormat("Credencial HSM - Usuario Leitura: {0}", credencial.Username);
            }
        }

        /// <summary>
        /// An entity assigned here does not go through the credential-manager fill-in done in the
        /// constructor, so it must already carry the address and both pairs.
        /// </summary>
        public ConfiguracaoHsmEntity Configuracao
        {
            get => _configuracao;
            set => _configuracao = value;
        }

        /// <summary>
        /// Returns the raw file stored under the key, or null when the key does not exist or when
        /// connecting or reading throws; the caller cannot tell these cases apart.
        /// </summary>
        public byte[] BuscarCertificado(string chaveCertificado)
        {
            var dinamoClient = new DinamoClient();
            byte[] dados = null;
            try
            {
                dinamoClient.Connect(_configuracao.Endereco, _configuracao.UsuarioLeitura, _configuracao.SenhaLeitura);

                if (dinamoClient.IsKeyExist(chaveCertificado))
                {
                    dados = dinamoClient.ReadFile(chaveCertificado);
                }
                return dados;
            }
            catch (Exception)
            {
                return dados;
            }
            finally
            {
                dinamoClient.Disconnect();
            }
        }

        public void RemoverCertificado(string chaveCertificado, string chaveSenhaCertificado)
        {
        }

        /// <summary>
        /// ImportPKCS12 takes a file path, so the blob is first written to a .pfx file under
        /// DiretorioTemporario and the password unlocks that file during import.
        /// </summary>
        public void SalvarCertificado(byte[] certificado, string senha, string chaveCertificado,
            string chaveSenhaCertificado)
        {
            // A new GUID per call keeps concurrent imports from writing to the same file.
            var tempFilePath = Path.Combine(_configuracao.DiretorioTemporario, Guid.NewGuid() + ".pfx");
            using (var fs = new FileStream(tempFilePath, FileMode.Create))
            {
                fs.Write(certificado, 0, certificado.Length);
            }

            var dinamoClient = new DinamoClient();
            try
            {
                // This is the only method that connects with the persistence pair rather than the
                // read pair.
                dinamoClient.Connect(_configuracao.Endereco, _configuracao.UsuarioPersistencia,
                    _configuracao.SenhaPersistencia);
                dinamoClient.ImportPKCS12(tempFilePath, senha, chaveSenhaCertificado, chaveCertificado, false);
            }
            finally
            {
                // Deleting in the finally block removes the written PFX from disk whether the
                // import succeeds or throws.
                File.Delete(tempFilePath);
                dinamoClient.Disconnect();
            }
        }

        /// <summary>
        /// Signs the XML with the given key and certificate names, asking the HSM for a SHA-1
        /// digest, and decodes the returned bytes as UTF-8; any error propagates after the
        /// connection is closed.
        /// </summary>
        public string AssinarDocumento(string chaveCertificado, string chaveSenhaCertificado, string xml,
            string filtro)
        {
            var dinamoClient = new DinamoClient();
            try
            {
                dinamoClient.Connect(_configuracao.Endereco, _configuracao.UsuarioLeitura, _configuracao.SenhaLeitura);
                var dados = dinamoClient.SignXML(chaveSenhaCertificado, DinamoClient.HASH_ALG.ALG_SHA1,
                    chaveCertificado,
                    xml, filtro);
                return Encoding.UTF8.GetString(dados);
            }
            finally
            {
                dinamoClient.Disconnect();
            }
        }

        /// <summary>
        /// Builds one entry per certificate association the HSM reports. An entry whose file cannot
        /// be read or parsed as X.509 is skipped without logging, while a failure to connect or
        /// list propagates after disconnect.
        /// </summary>
        public List<HsmCertificado> BuscarTodosCertificadosHSM()
        {
            var certificados = new List<HsmCertificado>();
            var dinamoClient = new DinamoClient();
            try
            {
                dinamoClient.Connect(_configuracao.Endereco, _configuracao.UsuarioLeitura, _configuracao.SenhaLeitura);
                var associations = dinamoClient.ListCertAssociations(false);
                foreach (var certAssociation in associations)
                {
                    try
                    {
                        var certificado =
                            new X509Certificate2(dinamoClient.ReadFile(certAssociation.CertificateName));

                        // ChavePrivada reuses the prefix before the first '/' of the certificate
                        // name, e.g. certificate 'acct/cert01' with private key 'key01' gives
                        // 'acct/key01'; a name without '/' uses the whole name as the prefix. A
                        // blank friendly name, simple name or serial becomes an empty string.
                        certificados.Add(new HsmCertificado
                        {
                            NomeAmigavel =
                                !string.IsNullOrWhiteSpace(certificado.FriendlyName)
                                    ? certificado.FriendlyName
                                    : "",
                            DataExpiracao = certificado.NotAfter,
                            Nome =
                                !string.IsNullOrWhiteSpace(certificado.GetNameInfo(X509NameType.SimpleName, false))
                                    ? certificado.GetNameInfo(X509NameType.SimpleName, false)
                                    : "",
                            ChavePublica = certAssociation.CertificateName,
                            ChavePrivada =
                                certAssociation.CertificateName.Split('/')[0] + "/" + certAssociation.PrivateKeyName,
                            Serial =
                                !string.IsNullOrWhiteSpace(certificado.SerialNumber)
                                    ? certificado.SerialNumber
                                    : "",
                            Certificado = certificado
                        });
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                dinamoClient.Disconnect();
            }
            return certificados;
        }

        /// <summary>
        /// Completes without a value when Connect succeeds with the read pair; any connection
        /// exception reaches the caller after Disconnect.
        /// </summary>
        public void TestarConexao()
        {
            var dinamoClient = new DinamoClient();
            try
            {
                dinamoClient.Connect(_configuracao.Endereco, _configuracao.UsuarioLeitura, _configuracao.SenhaLeitura);
            }
            finally
            {
                dinamoClient.Disconnect();
            }
        }
    }
}
