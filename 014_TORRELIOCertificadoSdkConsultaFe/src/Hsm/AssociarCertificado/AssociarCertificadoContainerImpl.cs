/*
 * Binds a certificate to a private key held in a key container, so callers get an X509Certificate2
 * that can sign. Two paths use the HSM CSP. They make sure the named HSM container exists,
 * creating it through TacNdCsp when it cannot be opened, then attach a CRYPT_KEY_PROV_INFO to the
 * certificate context. The store variant first looks the certificate up by serial number in the
 * current user's store and adds it there afterwards. The third path decrypts a PFX, imports its
 * RSA key into a persisted Windows CSP container named from the certificate id, and pairs a
 * key-less copy of the certificate with that container. All three take the same per-instance lock,
 * so calls on one instance never overlap.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.MicroServico.Base.Logs;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Crypt32 = TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.AssociarCertificado.Crypt32;
using TORRELIO.MicroServico.Base.Criptografia;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.AssociarCertificado
{
    /// <summary>
    /// Associar no container.
    /// </summary>
    [ExcludeFromCodeCoverage]
#pragma warning disable S107 // Methods should not have too many parameters
    internal class AssociarCertificadoContainerImpl : IAssociarCertificadoContainer
    {
        private readonly INDDLog _logger;
        private readonly ICriptografiaAES _criptografiaAES;
        /// <summary>
        /// Provider type passed both to CryptAcquireContext and to CspParameters.ProviderType, so
        /// the existence check and the import target the same provider family.
        /// </summary>
        private const int PROV_RSA_AES = 24;
        /// <summary>
        /// Instance field, not static, so it serializes the three public methods of one instance
        /// only; separate instances can still run at the same time.
        /// </summary>
        private readonly object _lockArquivoConfiguracao = new object();

        private const int CRYPT_MACHINE_KEYSET = 0x20;
        /// <summary>
        /// Passed to CryptAcquireContext in the Windows-container check so the provider shows no UI
        /// while probing.
        /// </summary>
        private const int CRYPT_SILENT = 0x40;

        public AssociarCertificadoContainerImpl(
            IGestorLog logger,
            ICriptografiaAES criptografiaAES)
        {
            _logger = logger.GetLogger("SdkConsultaCertificado");
            _criptografiaAES = criptografiaAES;
        }


        /// <summary>
        /// Associe o certificado ao Hsm
        /// </summary>
        public void AssociarCertificadoHsm(CertificadoSdk certificado, string cnpjEmpresa)
        {
            // Holding the lock across the check, the creation and the property set keeps two calls
            // from both seeing a missing container and both creating it.
            lock (_lockArquivoConfiguracao)
            {
                _logger?.Debug("Associando certificado no container do HSM ao cnpj da empresa " + cnpjEmpresa);
                IntPtr provInfoPtr = IntPtr.Zero;
                try
                {                   
                    IntPtr hProv = IntPtr.Zero;
                    // Used only as an existence probe: failure for any reason is taken to mean the
                    // container is absent and leads to creation.
                    if (!Crypt32.CryptAcquireContext(ref hProv, certificado.ChaveCertificado, "Dinamo HSM Cryptographic Provider", 1, 0))
                    {
                        _logger.Debug("Criando container CSP HSM");
                        // The key password is passed as both the signature and the exchange key
                        // argument.
                        TacNdCsp.DCSPAddContainer(certificado.ChaveCertificado, certificado.ChaveSenha, certificado.ChaveSenha);
                    }
                    else
                    {
                        _logger.Debug("Container já existe");
                        // On success the handle is only needed to prove the container exists, so
                        // it is released at once.
                        Crypt32.CryptReleaseContext(hProv, 0);
                    }

                    // Describes where the private key lives: the HSM provider and the container
                    // named by ChaveCertificado. Once attached, Windows crypto APIs on this
                    // certificate resolve the key from the HSM.
                    var provInfo = new Crypt32.CRYPT_KEY_PROV_INFO()
                    {
                        pwszProvName = "Dinamo HSM Cryptographic Provider",
                        pwszContainerName = certificado.ChaveCertificado,
                        dwProvType = 1,
                        dwFlags = 1,
                        cProvParam = 0,
                        rgProvParam = IntPtr.Zero,
                        dwKeySpec = 2,
                    };

                    // The struct must sit in unmanaged memory for the native call. The pointer is
                    // kept outside the try so the finally can free it on every path.
                    provInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Crypt32.CRYPT_KEY_PROV_INFO)));
                    Marshal.StructureToPtr(provInfo, provInfoPtr, false);

                    Crypt32.CertSetCertificateContextProperty(certificado.CertificadoX509.Handle, 0x02, 0, provInfoPtr);
                }
                catch (DllNotFoundException ex)
                {
                    // Raised when the native HSM library cannot be loaded; the caller gets a
                    // generic Exception wrapping it, with the message that the certificate comes
                    // back without a private key.
                    _logger?.Error($"Não foi encontrado o Agent do HSM instalado, neste caso o certificado irá retornar sem a chave privada - {ex}");
                    throw new Exception($"Não foi encontrado o Agent do HSM instalado, neste caso o certificado irá retornar sem a chave privada.", ex);
                }
                catch (Exception ex)
                {
                    // Any other failure is logged with the CNPJ and rethrown unchanged.
                    _logger?.Error("Erro ao associar o certificado no container do HSM ao cnpj da empresa " + cnpjEmpresa + " - " + ex.Message + " - " + ex.StackTrace);
                    throw;
                }
                finally
                {
                    if (provInfoPtr != IntPtr.Zero)
                        Marshal.FreeHGlobal(provInfoPtr);
                }
            }
        }

        /// <summary>
        /// Associe o certificado ao container
        /// </summary>
        public CertificadoSdk AssociarCertificado(CertificadoSdk certificado)
        {
            lock (_lockArquivoConfiguracao)
            {
                // Stays Zero unless CryptAcquireContext succeeds, which lets the finally decide
                // whether a release is due.
                IntPtr hProv = IntPtr.Zero;
                try
                {
                    var pfx = new byte[0];
                    string passwordBase64 = "";
                    // Tries AES decryption first; any exception switches to the legacy
                    // CriptografiaPadrao format. If the legacy path throws too, the outer catch
                    // logs and rethrows.
                    try
                    {
                        _logger.Debug("Descriptografando certificado no modelo AES");
                        pfx = _criptografiaAES.DecryptBytes(Convert.FromBase64String(certificado.CertificadoCriptografado));
                        passwordBase64 = _criptografiaAES.DecryptString(certificado.Senha);
                    }
                    catch (Exception)
                    {
                        _logger.Debug("Descriptografando certificado no modelo Legado");
                        // The legacy routine returns Base64 text, which is decoded to the PFX
                        // bytes, while the password is used as returned.
                        pfx = Convert.FromBase64String(CriptografiaPadrao.Descriptografar(certificado.CertificadoCriptografado));
                        passwordBase64 = CriptografiaPadrao.Descriptografar(certificado.Senha);
                    };
                    
                    _logger.Debug("Verificando se container CSP Windows existe");
                    // The branch runs when the container cannot be opened, so the key is imported
                    // only the first time for a given certificate Id. Later calls skip the PFX and
                    // reuse the stored key.
                    if (!Crypt32.CryptAcquireContext(ref hProv, $"space-certificado-container-{certificado.Id}", "Microsoft Enhanced RSA and AES Cryptographic Provider", PROV_RSA_AES, CRYPT_SILENT) == true)
                    {
                        _logger.Debug("Criando container CSP Windows");
                        // Exportable is required so ExportParameters(true) below can read the
                        // private exponent.
                        certificado.CertificadoX509 = new X509Certificate2(pfx, passwordBase64, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.UserKeySet);
                        _logger.Debug("X509 criado com sucesso");

                        using var privateKey = certificado.CertificadoX509.GetRSAPrivateKey();                       
                        var p = privateKey.ExportParameters(true);

                        var csp = new CspParameters();
                        csp.ProviderType = PROV_RSA_AES;
                        csp.KeyContainerName = $"space-certificado-container-{certificado.Id}";
                        csp.Flags = CspProviderFlags.NoPrompt;
                        // Opening an RSACryptoServiceProvider on a named container creates that
                        // container if it does not exist.
                        using var rsa = new RSACryptoServiceProvider(csp);
                        try
                        {
                            // PersistKeyInCsp must be set before Clear, otherwise clearing would
                            // delete the key from the container instead of just releasing the
                            // handle.
                            rsa.PersistKeyInCsp = true;
                            rsa.ImportParameters(p);
                        }
                        finally
                        {
                            rsa.Clear();
                        }
                    }
                    else
                    {
                        _logger.Debug("Container já existe");
                    }

                    _logger.Debug("Obtendo chave privada do container");
                    // The public certificate comes from a separate field and is decrypted only
                    // with AES, with no legacy fallback.
                    var certificadoPem = _criptografiaAES.DecryptBytes(Convert.FromBase64String(certificado.CertificadoSemChavePrivadaCriptografado));
                    certificado.CertificadoX509 = new X509Certificate2(certificadoPem);

                    // UseExistingKey makes this fail rather than generate a new key when the
                    // container is missing.
                    var cspParams = new CspParameters
                    {
                        ProviderType = PROV_RSA_AES,
                        KeyContainerName = $"space-certificado-container-{certificado.Id}",
                        Flags = CspProviderFlags.NoPrompt | CspProviderFlags.UseExistingKey
                    };
                    certificado.CertificadoX509.PrivateKey = new RSACryptoServiceProvider(cspParams);
                    _logger.Debug("Chave privada obtida com sucesso do container");

                    return certificado;
                }
                catch (Exception ex)
                {
                    _logger.Error("Erro ao associar o certificado no container do Windows - " + ex.Message + " - " + ex.StackTrace);
                    throw;
                }
                finally
                {
                    // Only an opened container leaves a handle here; it is released even when an
                    // exception is thrown.
                    if (hProv != IntPtr.Zero)
                    {
                        Crypt32.CryptReleaseContext(hProv, 0);
                        hProv = IntPtr.Zero;
                    }
                }
            }
        }


        /// <summary>
        /// Associe o certificado ao Hsm
        /// </summary>
        public void AssociarCertificadoHsmComStore(CertificadoSdk certificado, string cnpjEmpresa)
        {
            lock (_lockArquivoConfiguracao)
            {
                _logger?.Debug("Associando certificado no container do HSM ao cnpj da empresa " + cnpjEmpresa);
                IntPtr provInfoPtr = IntPtr.Zero;
                // The constructor that takes only a location opens the current user's personal
                // store. Open runs before the try, so a failure there escapes without the error
                // log.
                X509Store store = new X509Store(StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                try
                {
                    // The last argument true means only certificates that pass validation match,
                    // so an expired or untrusted copy in the store is ignored.
                    X509Certificate2Collection creds = store.Certificates.Find(X509FindType.FindBySerialNumber, certificado.CertificadoX509.SerialNumber, true);
                    if (creds?.Count > 0)
                    {
                        // A stored copy is used as is and all HSM steps are skipped; it carries
                        // whatever key link it was saved with.
                        certificado.CertificadoX509 = creds[0];
                    }
                    else
                    {
                        IntPtr hProv = IntPtr.Zero;
                        if (!Crypt32.CryptAcquireContext(ref hProv, certificado.ChaveCertificado, "Dinamo HSM Cryptographic Provider", 1, 0))
                        {
                            _logger.Debug("Criando container CSP HSM");
                            TacNdCsp.DCSPAddContainer(certificado.ChaveCertificado, certificado.ChaveSenha, certificado.ChaveSenha);
                        }
                        else
                        {
                            _logger.Debug("Container já existe");
                            Crypt32.CryptReleaseContext(hProv, 0);
                        }

                        var provInfo = new Crypt32.CRYPT_KEY_PROV_INFO()
                        {
                            pwszProvName = "Dinamo HSM Cryptographic Provider",
                            pwszContainerName = certificado.ChaveCertificado,
                            dwProvType = 1,
                            dwFlags = 1,
                            cProvParam = 0,
                            rgProvParam = IntPtr.Zero,
                            dwKeySpec = 2,
                        };

                        provInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Crypt32.CRYPT_KEY_PROV_INFO)));
                        Marshal.StructureToPtr(provInfo, provInfoPtr, false);

                        // The property is set on the caller's certificate before it is added to
                        // the store, so the stored copy carries the link to the HSM container.
                        Crypt32.CertSetCertificateContextProperty(certificado.CertificadoX509.Handle, 0x02, 0, provInfoPtr);

                        if (store.StoreHandle != IntPtr.Zero)
                        {
                            // CERT_STORE_ADD_USE_EXISTING keeps an existing matching certificate
                            // instead of adding a duplicate. A failed add is only logged with the
                            // Win32 error, not thrown.
                            if (Crypt32.CertAddCertificateContextToStore(store.StoreHandle, certificado.CertificadoX509.Handle, Crypt32.CERT_STORE_ADD_USE_EXISTING, IntPtr.Zero))
                            {
                                _logger.Debug("Certificado adicionado na store com sucesso.");
                            }
                            else
                            {
                                _logger.Debug($"Ocorreu um erro ao adicionar o certificado na store. {Marshal.GetLastWin32Error()}");
                            }
                        }                        
                    }
                }
                catch (DllNotFoundException ex)
                {
                    _logger?.Error($"Não foi encontrado o Agent do HSM instalado, neste caso o certificado irá retornar sem a chave privada - {ex}");
                    throw new Exception($"Não foi encontrado o Agent do HSM instalado, neste caso o certificado irá retornar sem a chave privada.", ex);
                }
                catch (Exception ex)
                {
                    _logger?.Error("Erro ao associar o certificado no container do HSM ao cnpj da empresa " + cnpjEmpresa + " - " + ex.Message + " - " + ex.StackTrace);
                    throw;
                }
                finally
                {
                    if (provInfoPtr != IntPtr.Zero)
                        Marshal.FreeHGlobal(provInfoPtr);

                    // The store is closed on every path, after the unmanaged struct is freed.
                    store.Close();
                }
            }
        }
    }
}
