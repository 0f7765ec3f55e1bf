using System;
using System.Security.Cryptography.X509Certificates;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.MicroServico.Base.Criptografia;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;

namespace TORRELIO.Certificado.Sdk.Consulta.Compartilhados
{
    public class GerenciadorCertificadoImpl : IGerenciadorCertificado
    {
        private readonly ICriptografiaAES _criptografiaAES;

        public GerenciadorCertificadoImpl(ICriptografiaAES criptografiaAES)
        {
            _criptografiaAES = criptografiaAES;
        }

        /// <summary>
        /// The API sends no PFX for a certificate kept in the HSM, only the names of its keys there.
        /// </summary>
        public bool UtilizaHsm(CertificadoSdk certificado)
        {
            return string.IsNullOrEmpty(certificado.CertificadoCriptografado) && !string.IsNullOrEmpty(certificado.ChaveCertificado);
        }

        /// <summary>
        /// Builds the X509 from the encrypted PFX and password of the API answer: AES first, the
        /// legacy format when that fails. False when it can't be built or has no private key. An
        /// HSM certificate has nothing to build here: it signs in the HSM by its key names.
        /// </summary>
        public bool ConstruirCertificado(CertificadoSdk certificado)
        {
            if (UtilizaHsm(certificado))
            {
                return true;
            }

            try
            {
                byte[] pfx;
                string senha;
                try
                {
                    pfx = SemPreenchimento(_criptografiaAES.DecryptBytes(Convert.FromBase64String(certificado.CertificadoCriptografado)));
                    senha = _criptografiaAES.DecryptString(certificado.Senha);
                    certificado.CertificadoX509 = new X509Certificate2(pfx, senha, X509KeyStorageFlags.Exportable);
                }
                catch (Exception)
                {
                    pfx = Convert.FromBase64String(CriptografiaPadrao.Descriptografar(certificado.CertificadoCriptografado));
                    senha = CriptografiaPadrao.Descriptografar(certificado.Senha);
                    certificado.CertificadoX509 = new X509Certificate2(pfx, senha, X509KeyStorageFlags.Exportable);
                }

                certificado.CertificadoOrigem = CertificadoOrigemEnum.API.ToString();
                return certificado.CertificadoX509.HasPrivateKey;
            }
            catch (Exception)
            {
                certificado.CertificadoX509 = null;
                return false;
            }
        }

        /// <summary>
        /// The PFX without the zeros the AES padding leaves after it (Mono reads no PFX with bytes after its DER
        /// sequence): the length its outer SEQUENCE gives, in short or long form; one of indefinite length (BER 0x80)
        /// stays as it is.
        /// </summary>
        private static byte[] SemPreenchimento(byte[] pfx)
        {
            if (pfx[1] == 0x80)
                return pfx;
            int tamanho = pfx[1] & 0x7F, inicio = 2;
            if (pfx[1] > 0x80)
            {
                inicio += tamanho;
                tamanho = 0;
                for (int i = 2; i < inicio; i++)
                    tamanho = tamanho << 8 | pfx[i];
            }
            return inicio + tamanho < pfx.Length ? pfx.AsSpan(0, inicio + tamanho).ToArray() : pfx;
        }

        /// <summary>
        /// HSM certificate: the public certificate read from the HSM; its private key stays there.
        /// </summary>
        public bool ConstruirCertificado(CertificadoSdk certificado, byte[] bytesCertificado)
        {
            if (bytesCertificado == null || bytesCertificado.Length == 0)
            {
                return false;
            }

            try
            {
                certificado.CertificadoX509 = new X509Certificate2(bytesCertificado);
                certificado.CertificadoOrigem = CertificadoOrigemEnum.API.ToString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
