/*
 * Reads certificates from the personal stores of the local machine and current user, getting an
 * empty set on Linux. It turns those whose CNPJ can be read into CertificadoSdk or CertificadoDto
 * entries marked with origin STORE. Three public operations build on this: picking the
 * latest-expiring certificate for one CNPJ, appending store certificates to a list from the API
 * unless an API entry already has that CNPJ, and appending certificates that expire within a
 * chosen number of days. Certificates whose CNPJ extraction fails or is empty are skipped in every
 * path.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.MicroServico.Base.Extensoes;
using TORRELIO.MicroServico.Base.Logs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using TORRELIO.Certificado.Sdk.Consulta.Configuracoes;
using TORRELIO.Certificado.Sdk.Consulta.Compartilhados;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Store.BuscarCertificadoStore
{
    public class BuscarCertificadoStoreImpl : IBuscarCertificadoStore
    {
        private readonly INDDLog _logger;

        public BuscarCertificadoStoreImpl(IGestorLog logger)
        {
            _logger = logger.GetLogger("SdkConsultaCertificadoStore");
        }

        /// <summary>
        /// Returns null when no store certificate matches. When several match, the one with the
        /// latest NotAfter wins. This is the only path that attaches the X509 object itself to the
        /// result.
        /// </summary>
        public CertificadoSdk BuscarCertificadoPorCnpj(string cnpj)
        {
            try
            {
                // Only the length is checked (11 to 14 characters). A formatted 18-character CNPJ
                // with punctuation is rejected here.
                if (VerificaCnpjCompleto(cnpj))
                {
                    var certificadosEncontrados = BuscaCertificadosNaStorePeloCnpjCompleto(cnpj);

                    if (certificadosEncontrados.Any())
                    {
                        _logger.Debug($"Certificado com cnpj: {cnpj}, encontrado na Store.");
                        return certificadosEncontrados.OrderByDescending(cert => cert.DataExpiracao).First();
                    }
                    _logger.Debug($"Nenhum certificado com cnpj: {cnpj}, foi encontrado na Store.");
                }
                else
                {
                    // Thrown inside the try, so the catch rewraps it and the final message holds
                    // both texts.
                    throw new Exception($"O CNPJ informado: {cnpj}, não tem um tamanho válido.");
                }
                return null;
            }
            catch (Exception ex)
            {
                // Only the inner message is kept, and the inner exception and its stack trace are
                // dropped.
                throw new Exception($"Erro ao tentar obter o certificado na store do windows utilizando o cnpj {cnpj} como filtro. {ex.Message}");
            }
        }

        /// <summary>
        /// A null Certificados list is replaced with an empty one first, because the merge calls
        /// Add on it. The same instance is mutated and returned.
        /// </summary>
        public CertificadosSdk AdicionarCertificadosStore(CertificadosSdk certificadosApi)
        {
            if(certificadosApi != null && certificadosApi.Certificados == null)
            {
                certificadosApi.Certificados = new List<CertificadoSdk>();
            }

            try
            {
                var certificadosStore = BuscaCertificadosNaStore();

                var certificadosContatenados = new List<CertificadoSdk>();

                foreach (var certificado in certificadosStore)
                {
                    var cnpj = ObterCnpjDoCertificado(certificado);
                    if (!string.IsNullOrEmpty(cnpj))
                    {
                        // Store entries from this path carry metadata only, with no
                        // CertificadoX509. Nome and NomeAmigavel both get the same derived name.
                        var certificadoContatenado = new CertificadoSdk()
                        {
                            Cnpj = cnpj,
                            Nome = ObterNomeCertificado(certificado),
                            NomeAmigavel = ObterNomeCertificado(certificado),
                            DataExpiracao = certificado.NotAfter,
                            DataAlteracao = certificado.NotBefore,
                            Ativo = true,
                            CertificadoOrigem = CertificadoOrigemEnum.STORE.ToString()
                        };
                        certificadosContatenados.Add(certificadoContatenado);
                    }
                }

                _logger.Debug(string.Format($"Foi encontrado {certificadosContatenados.Count()} certificados na Store."));

                // With no API list, the result holds only the store certificates.
                if (certificadosApi == null)
                {
                    return new CertificadosSdk()
                    {
                        Certificados = certificadosContatenados
                    };
                }

                return MesclarCertificadosApiComStore(certificadosApi, certificadosContatenados);

            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao tentar obter o certificado na store do windows. {ex.Message}");
            }
        }


        /// <summary>
        /// Runs outside any try, so store errors propagate unwrapped, and a null
        /// certificadosExpirados throws at the list check. The CNPJ acts only as a filter, since
        /// the DTOs built here do not store it. The list passed in is extended and returned.
        /// </summary>
        public CertificadoExpiradoDto AdicionarCertificadosExpiradosStore (CertificadoExpiradoDto certificadosExpirados, EnumTempoExpirar filtroExpirar, bool incluirExpirados)
        {
            var certificadosStore = BuscaCertificadosNaStore();

            if (certificadosExpirados.CertificadosExpirando == null)
            {
                certificadosExpirados.CertificadosExpirando = new List<CertificadoDto>();
            }

            foreach (var certificado in certificadosStore)
            {
                var cnpj = ObterCnpjDoCertificado(certificado);
                // The enum value is used as a day count from today's midnight: a value of 30 gives
                // a limit of midnight 30 days ahead, so expirations later on that day fall
                // outside.
                var dataExpirar = DateTime.Now.Date.AddDays((int)filtroExpirar);

                if (incluirExpirados)
                {
                    // Including expired ones means there is no lower bound, so any certificate
                    // that expired in the past also qualifies.
                    if (!string.IsNullOrEmpty(cnpj) && certificado.PegarDataExpiracao() <= (dataExpirar))
                    {
                        var certificadoContatenado = new CertificadoDto()
                        {
                            NomeAmigavel = ObterNomeCertificado(certificado),
                            DataExpiracao = certificado.NotAfter,
                            DataAlteracao = certificado.NotBefore,
                            Ativo = true,
                            EmpresasVinculadas = null,
                            CertificadoOrigem = CertificadoOrigemEnum.STORE.ToString()
                        };
                        certificadosExpirados.CertificadosExpirando.Add(certificadoContatenado);
                    }
                }
                else
                {
                    // Without expired ones, the window runs from the current time, not from
                    // midnight, up to the limit.
                    if (!string.IsNullOrEmpty(cnpj) && certificado.PegarDataExpiracao() >= DateTime.Now && certificado.PegarDataExpiracao() <= (dataExpirar))
                    {
                        var certificadoContatenado = new CertificadoDto()
                        {
                            NomeAmigavel = ObterNomeCertificado(certificado),
                            DataExpiracao = certificado.NotAfter,
                            DataAlteracao = certificado.NotBefore,
                            Ativo = true,
                            EmpresasVinculadas = null,
                            CertificadoOrigem = CertificadoOrigemEnum.STORE.ToString()
                        };
                        certificadosExpirados.CertificadosExpirando.Add(certificadoContatenado);
                    }
                }
            }
            _logger.Debug(string.Format($"Certificados expirados da Store adicionados a lista de certificados expirados."));
            return certificadosExpirados;
        }

        /// <summary>
        /// A store certificate is skipped only when an entry with the same CNPJ and origin API
        /// exists. Entries of other origins don't block it, and store duplicates, such as one
        /// present in both stores, are all added.
        /// </summary>
        private CertificadosSdk MesclarCertificadosApiComStore(CertificadosSdk certificadosApi, List<CertificadoSdk> certificadosStore)
        {
            try
            {
                foreach (var storeCertificado in certificadosStore)
                {
                    if(certificadosApi.Certificados.Where(x => x.Cnpj == storeCertificado.Cnpj && x.CertificadoOrigem == CertificadoOrigemEnum.API.ToString()).ToList().Count() == 0)
                    {
                        certificadosApi.Certificados.Add(storeCertificado);
                    }
                }
                _logger.Debug(string.Format($"Certificados da Store adicionados a lista de certificados."));
                return certificadosApi;

            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao tentar adicionar o certificado da store do windows a lista de certificados. {ex.Message}");
            }
        }

        /// <summary>
        /// Both bounds are inclusive, so lengths 11 and 14 pass while 10 and 15 fail.
        /// </summary>
        private static bool VerificaCnpjCompleto(string cnpj)
        {
            if (string.IsNullOrEmpty(cnpj) || cnpj.Length < 11 || cnpj.Length > 14)
            {
                return false;
            }

            return true;
        }

        #region métodos private

        /// <summary>
        /// Matching is exact string equality with the CNPJ read from the certificate, so the input
        /// must use the same formatting.
        /// </summary>
        private List<CertificadoSdk> BuscaCertificadosNaStorePeloCnpjCompleto(string cnpjCompleto)
        {
            var certificadosStore = BuscaCertificadosNaStore();

            var certificadosEncontrados = new List<CertificadoSdk>();

            foreach (var x509Certificate2 in certificadosStore)
            {
                if (VerificaCnpjCompletoCertificado(x509Certificate2, cnpjCompleto))
                {
                    var cnpj = ObterCnpjDoCertificado(x509Certificate2);
                    var certificado = new CertificadoSdk()
                    {
                        CertificadoX509 = x509Certificate2,
                        Cnpj = cnpj,
                        Nome = ObterNomeCertificado(x509Certificate2),
                        NomeAmigavel = ObterNomeCertificado(x509Certificate2),
                        DataExpiracao = x509Certificate2.NotAfter,
                        DataAlteracao = x509Certificate2.NotBefore,
                        Ativo = true,
                        CertificadoOrigem = CertificadoOrigemEnum.STORE.ToString()
                    };
                    certificadosEncontrados.Add(certificado);
                }
            }

            return certificadosEncontrados;
        }

        /// <summary>
        /// Only Linux is short-circuited; any other platform opens the stores.
        /// </summary>
        private X509Certificate2Collection BuscaCertificadosNaStore()
        {
            _logger.Debug($"Buscando certificados na Store do Windows.");

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                _logger.Debug($"Sistema operacional é Linux, por isso, não será buscado na store.");
                return new X509Certificate2Collection();
            }

            // The single-argument X509Store constructor opens the personal ("My") store of each
            // location, read-only.
            var storeLocalMachine = new X509Store(StoreLocation.LocalMachine);
            var storeCurrentUser = new X509Store(StoreLocation.CurrentUser);

            storeLocalMachine.Open(OpenFlags.ReadOnly);
            storeCurrentUser.Open(OpenFlags.ReadOnly);

            X509Certificate2Collection certificados = storeLocalMachine.Certificates;
            // The current user's certificates are appended to the machine collection, so a
            // certificate installed in both appears twice.
            certificados.AddRange(storeCurrentUser.Certificates);
            return certificados;
        }

        private static bool VerificaCnpjCompletoCertificado(X509Certificate2 certificado, string cnpj)
        {
            string cnpjCertificado = ObterCnpjDoCertificado(certificado);

            if (!string.IsNullOrEmpty(cnpjCertificado))
            {
                if (cnpjCertificado.Equals(cnpj))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The friendly name is preferred. Otherwise the CN is taken from the subject, and null
        /// results when neither exists.
        /// </summary>
        private static string ObterNomeCertificado(X509Certificate2 certificado)
        {
            if (!string.IsNullOrEmpty(certificado.FriendlyName))
            {
                return certificado.FriendlyName;
            }

            if (!string.IsNullOrEmpty(certificado.SubjectName?.Name))
            {
                return ExtrairNomeDoSubject(certificado.SubjectName.Name.ToString());
            }

            return null;
        }

        /// <summary>
        /// Splits on commas and returns the text after the first part that starts with "CN=" in any
        /// case: "CN=Empresa X, O=Y" yields "Empresa X".
        /// </summary>
        private static string ExtrairNomeDoSubject(string subjectName)
        {
            if (!string.IsNullOrWhiteSpace(subjectName))
            {
                var partes = subjectName.Split(new[] { ',' } );
                foreach (var parte in partes)
                {
                    if (parte.StartsWith("CN=", StringComparison.OrdinalIgnoreCase))
                    {
                        return parte.Substring(3);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Any exception from the extraction becomes null, so callers treat unreadable certificates
        /// as having no CNPJ.
        /// </summary>
        private static string ObterCnpjDoCertificado(X509Certificate2 certificado)
        {
            try
            {
                return certificado.PegarCnpj();
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
