/*
 * Builds a certificate record from PFX bytes and a password pair through a nested fluent builder.
 * Callers call Criar, then ComPfx and ComSenha, then ConstruirCertificado. That last call opens
 * the PFX with the decrypted password, rejects it when no private key is present, and copies the
 * name, serial number, expiry, alert dates and Cnpj onto the record. The builder converts
 * implicitly to the record it filled.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Domain.TiposDados;
using TORRELIO.Space.Base.Extensions;
using TORRELIO.Certificado.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.Exceptions;

namespace TORRELIO.Certificado.Domain.Features.CertificadoDigital;

[ExcludeFromCodeCoverage]
public class CertificadoVo : Entity
{
    #region Atributos

    /// <summary>
    /// Single source for CnpjStr and the Base, Ordem and DV properties.
    /// </summary>
    private Cnpj? CnpjObj;

    #endregion

    #region Propriedades

    public Guid Id { get; set; }
    public byte[] Certificado { get; set; }
    public string Senha { get; set; }
    /// <summary>
    /// The password used to open and re-export the PFX. It is set only through ComSenha and has no
    /// public getter.
    /// </summary>
    private string SenhaDescriptografada { get; set; }
    public string NomeAmigavel { get; set; }
    public DateTime DataExpiracao { get; set; }
    public DateTime Alerta7Dias { get; set; }
    public DateTime Alerta15Dias { get; set; }
    public DateTime Alerta30Dias { get; set; }
    public DateTime Alerta45Dias { get; set; }
    public DateTime? DataAlteracao { get; set; }
    public bool Ativo { get; set; }

    public string? CnpjStr
    {
        get => CnpjObj?.ToString();
        // A string that fails Cnpj.TryParse clears CnpjObj, so CnpjStr and the part properties
        // then read null.
        set => CnpjObj = Cnpj.TryParse(value, out var cnpj) ? cnpj : null;
    }
    /// <summary>
    /// The setter discards its input, so these values always come from CnpjObj.
    /// </summary>
    public long? CnpjBase { get => CnpjObj?.Base; private set { } }
    public int? CnpjOrdem { get => CnpjObj?.Ordem; private set { } }
    public byte? CnpjDV { get => CnpjObj?.DV; private set { } }
    public string ChaveCertificado { get; set; }
    public string ChaveSenha { get; set; }
    public string NumeroSerie { get; set; }
    public string Nome { get; set; }

    #endregion

    #region Construtor
    private CertificadoVo() { }

    #endregion

    #region Builder

    public class CertificadoBuilder
    {
        #region Atributos
        protected CertificadoVo resultado;
        protected X509Certificate2 x509;

        #endregion

        #region Construtor
        public CertificadoBuilder()
        {
            resultado = new CertificadoVo();
        }

        #endregion

        #region Métodos

        public CertificadoBuilder ComPfx(byte[] certificadoPfx)
        {
            resultado.Certificado = certificadoPfx;
            return this;

        }

        public CertificadoBuilder ComSenha(string senhaCriptografada, string senhaDescriptografada)
        {
            resultado.Senha = senhaCriptografada;
            resultado.SenhaDescriptografada = senhaDescriptografada;
            return this;
        }
        

        /// <summary>
        /// ComPfx and ComSenha must run first, because this reads both the bytes and the decrypted
        /// password from resultado.
        /// </summary>
        public CertificadoBuilder ConstruirCertificado()
        {
            try
            {
                // Exportable is needed so the later Export to PFX can include the private key.
                x509 = new X509Certificate2(resultado.Certificado!, resultado.SenhaDescriptografada, X509KeyStorageFlags.Exportable);

                // ValidarCertificado returns true when there is no certificate or no private key,
                // which raises BadRequest here.
                if (ValidarCertificado())
                    throw new CertificadoException(ErrorCodes.BadRequest, "O certificado informado não possui chave privada.");

                resultado.Nome = x509.GetNameInfo(X509NameType.SimpleName, false);
                resultado.NomeAmigavel = x509.FriendlyName;
                resultado.NumeroSerie = x509.SerialNumber;
                resultado.DataExpiracao = x509.NotAfter;
                // Each alert date subtracts whole days and keeps the time of day, so an expiry on
                // day 31 at 10:00 alerts at 10:00 on day 24.
                resultado.Alerta7Dias = x509.NotAfter.AddDays(-7);
                resultado.Alerta15Dias = x509.NotAfter.AddDays(-15);
                resultado.Alerta30Dias = x509.NotAfter.AddDays(-30);
                resultado.Alerta45Dias = x509.NotAfter.AddDays(-45);
                resultado.Ativo = true;
                resultado.CnpjStr = ObterCnpj();
                // DateTime.Now records local time, not UTC.
                resultado.DataAlteracao = DateTime.Now;

                // Replaces the supplied bytes with a fresh PFX export protected by the same
                // decrypted password.
                resultado.Certificado = x509.Export(X509ContentType.Pfx, resultado.SenhaDescriptografada);
            }
            catch (Exception)
            {
                throw;
            }

            return this;
        }


        #endregion

        #region Conversão

        /// <summary>
        /// Returns the same instance the builder holds, so later builder calls still change it.
        /// </summary>
        public static implicit operator CertificadoVo(CertificadoBuilder b) => b.resultado;

        #endregion

        #region Validações

        private bool ValidarCertificado()
        {
            try
            {
                // A CryptographicException thrown while checking HasPrivateKey is handled below.
                return x509 == null || !x509.HasPrivateKey;
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                // Only the low 16 bits of HResult are compared. One code counts as missing key,
                // another as acceptable, and any other code is rethrown.
                if ((ex.HResult & 0xFFFF) == 0x2009) return true;
                if ((ex.HResult & 0xFFFF) == 0x0056) return false;
                throw;
            }
        }

        private string ObterCnpj() => x509.ObterCnpjDoCerticado();

        #endregion
    }

    public static CertificadoBuilder Criar() => new();

    #endregion
}
