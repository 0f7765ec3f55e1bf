/*
 * Wraps one certificate, built either from PFX bytes plus a password or from an already loaded
 * X509Certificate2, and derives its name, serial number, expiry, CNPJs and alert state from it.
 * The X509Certificate2 is loaded lazily through the injected IX509 on the first read of
 * CertificadoX509. Every derived member reads through that property, so a wrong password or bad
 * bytes surface as a CryptographicException at first use. SenhaIncorreta and CadeiaDeBytesInvalida
 * catch that exception and map selected error codes to true or false.
 */
using TORRELIO.CertificadoDigital.Negocio.DTO;
using TORRELIO.CertificadoDigital.Negocio.X509;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Negocio.RNE
{
    public class CertificadoDigitalEntity
    {
        /// <summary>
        /// Positions of the 7, 15, 30 and 45 day alerts in the list CriaListaDeAlertaDeExpiracao
        /// builds. CalcularEstadoAtual relies on this order.
        /// </summary>
        public static readonly int Indice7Dias = 0;
        public static readonly int Indice15Dias = 1;
        public static readonly int Indice30Dias = 2;
        public static readonly int Indice45Dias = 3;

        public string NomeAmigavel => CertificadoX509.FriendlyName;
        public string NumeroSerie => CertificadoX509.SerialNumber;
        public string Nome => CertificadoX509.GetNameInfo(X509NameType.SimpleName, false);

        public byte[] CadeiaBytesDoCertificado => _PFX;
        public DateTime DataExpiracaoCertificado => CertificadoX509.NotAfter;
        /// <summary>
        /// Each read builds a new list of four alerts from NotAfter, so each read also forces the
        /// certificate to load.
        /// </summary>
        public List<AlertaDeExpiracao> AlertaDeExpiracao => CriaListaDeAlertaDeExpiracao();
        public string Senha => _senha;
        public int? EstadoAtual { get; private set; }
        public X509Certificate2 CertificadoX509
        {
            get
            {
                // A failed load leaves the field null, so the next read tries again with the same
                // bytes and password.
                if (_certificadoX509 == null)
                {
                    _certificadoX509 = _x509.RetornarCertificado(_PFX, _senha);
                }

                return _certificadoX509;
            }
        }
        private string _senha;
        private byte[] _PFX;
        private X509Certificate2 _certificadoX509;
        private IX509 _x509;

        private CertificadoDigitalEntity()
        {
        }

        public static CertificadoDigitalEntity CriarCertificadoDigitalAPartirDoPfx(byte[] pfx, string senha, IX509 x509)
            => new CertificadoDigitalEntity
            {
                _PFX = pfx,
                _senha = senha,
                _x509 = x509
            };

        public static CertificadoDigitalEntity CriarCertificadoDigitalAPartirDoX509(X509Certificate2 certificado, IX509 x509)
            => new CertificadoDigitalEntity
            {
                _certificadoX509 = certificado,
                _x509 = x509,
                _PFX = null,
                _senha = ""
            };

        private List<AlertaDeExpiracao> CriaListaDeAlertaDeExpiracao()
        {
            return new List<AlertaDeExpiracao>
            {
                new AlertaDeExpiracao
                {
                    Dias = 7,
                    Data = CertificadoX509.NotAfter.AddDays(-7)
                },
                new AlertaDeExpiracao
                {
                    Dias = 15,
                    Data = CertificadoX509.NotAfter.AddDays(-15)
                },
                new AlertaDeExpiracao
                {
                    Dias = 30,
                    Data = CertificadoX509.NotAfter.AddDays(-30)
                },
                new AlertaDeExpiracao
                {
                    Dias = 45,
                    Data = CertificadoX509.NotAfter.AddDays(-45)
                }
            };
        }

        public bool SenhaIncorreta()
        {
            try
            {
                return CertificadoX509 == null;
            }
            catch (System.Security.Cryptography.CryptographicException e)
            {
                // Only this code counts as a wrong password. Other cryptographic failures
                // propagate to the caller.
                if ((e.HResult & 0xFFFF) == 86)
                    return true;

                throw e;
            }
        }
        
        public void CarregarCertificado()
        {
            var _ = CertificadoX509; // to set up certification outer field needed can be psf or x509;
        }

        public bool CadeiaDeBytesInvalida()
        {
            try
            {
                // A certificate that loads but has no private key also counts as invalid.
                return (CertificadoX509 == null || !CertificadoX509.HasPrivateKey);
            }
            catch (System.Security.Cryptography.CryptographicException e)
            {
                // Code 8201 returns true and code 86 returns false, so the code that
                // SenhaIncorreta treats as a wrong password is not reported here as well. Other
                // codes are rethrown.
                if ((e.HResult & 0xFFFF) == 8201)
                    return true;

                if ((e.HResult & 0xFFFF) == 86)
                    return false;

                throw e;
            }
        }

        /// <summary>
        /// The root is the first 8 characters of the CNPJ read through IX509. Converting to long
        /// drops leading zeros: 01234567000189 gives a root of 1234567 and a full value of
        /// 1234567000189.
        /// </summary>
        public long CapturarCNPJRaiz()
            => Convert.ToInt64(_x509.CapturarCNPJRaizDeCerticado(CertificadoX509));

        public long CapturarCNPJ()
            => Convert.ToInt64(_x509.CapturarCNPJDeCerticado(CertificadoX509));

        public bool CertificadoExpirado(DateTime dataComparacao)
        {
            var validity = CertificadoX509.NotAfter;
            // The comparison is strict, so a comparison instant equal to NotAfter is not expired.
            return dataComparacao > validity;
        }

        public void CalcularEstadoAtual(DateTime dataComparacao)
        {
            // The alert dates are passed in 45, 30, 15, 7 order to match CriarEntidade's
            // parameters. CriarEntidade stores them back in 7, 15, 30, 45 order, so the resulting
            // index lines up with the Indice constants.
            var certificadoDigitalExpiracaoEntity
                = CertificadoDigitalExpiracaoEntity.CriarEntidade(
                    Guid.NewGuid(),
                    AlertaDeExpiracao[Indice45Dias].Data,
                    AlertaDeExpiracao[Indice30Dias].Data,
                    AlertaDeExpiracao[Indice15Dias].Data,
                    AlertaDeExpiracao[Indice7Dias].Data);

            certificadoDigitalExpiracaoEntity.CalcularEstadoAtual(dataComparacao);
            // A result of -1 (no alert falls on today) becomes null. A result of 999 (comparison
            // date before today) and indices 0 to 3 are kept as they are.
            this.EstadoAtual = certificadoDigitalExpiracaoEntity.EstadoAtual != -1 ? certificadoDigitalExpiracaoEntity.EstadoAtual : (int?)null;
        }

        public string ChaveCertificado { get; set; }

        public string ChaveSenha { get; set; }
    }
}
