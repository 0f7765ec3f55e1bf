using System;
using System.Linq;

namespace TORRELIO.Space.Base.Domain.TiposDados
{
    /// <summary>
    /// Common part of the 44-character access keys: checks the size, the characters and the
    /// modulo-11 check digit, then lets the concrete key split its fields (SepararValores).
    /// A 43-character key gets its check digit computed and appended.
    /// </summary>
    public abstract class ChaveAcessoBase
    {
        internal string _uf;
        internal string _ano;
        internal string _mes;
        internal CnpjCpf _cnpjCpf;
        internal string _modelo;
        internal string _serie;
        internal string _numero;
        internal string _tipoDeEmissao;
        internal string _aleatorio;
        internal string _digitoVerificador;
        internal string _chaveAcesso;

        protected ChaveAcessoBase(string chaveAcesso)
        {
            if (string.IsNullOrWhiteSpace(chaveAcesso))
                throw new ArgumentException("A chave de acesso deve ser informada.", nameof(chaveAcesso));

            var chave = chaveAcesso.Trim();

            if (!chave.All(char.IsLetterOrDigit))
                throw new ArgumentException($"A chave de acesso {chave} contém caracteres inválidos.", nameof(chaveAcesso));

            if (chave.Length == 43)
                chave += ObterDigitoVerificador(chave);

            if (chave.Length != 44)
                throw new ArgumentException($"A chave de acesso {chave} deve ter 44 caracteres.", nameof(chaveAcesso));

            if (ObterDigitoVerificador(chave.Substring(0, 43)) != chave.Substring(43, 1))
                throw new ArgumentException($"O dígito verificador da chave de acesso {chave} não confere.", nameof(chaveAcesso));

            SepararValores(chave);
        }

        internal abstract void SepararValores(string chave);

        /// <summary>
        /// Modulo 11 over the 43 characters, weights 2 to 9 from the right; a remainder of 0 or 1
        /// gives 0. Each character counts as its code minus '0' (so letters of an alphanumeric
        /// CNPJ count too).
        /// </summary>
        protected static string ObterDigitoVerificador(string chaveSemDigito)
        {
            int soma = 0, peso = 2;

            for (int i = chaveSemDigito.Length - 1; i >= 0; i--)
            {
                soma += (chaveSemDigito[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }

            int resto = soma % 11;
            return (resto < 2 ? 0 : 11 - resto).ToString();
        }

        public Int16 UF => Convert.ToInt16(_uf);
        public Int16 Ano => Convert.ToInt16(_ano);
        public Int16 Mes => Convert.ToInt16(_mes);
        public CnpjCpf CNPJCPF => _cnpjCpf;
        public Int16 Modelo => Convert.ToInt16(_modelo);
        public Int32 Serie => Convert.ToInt32(_serie);
        public Int32 Numero => Convert.ToInt32(_numero);
        public Int16 TipoDeEmissao => Convert.ToInt16(_tipoDeEmissao);
        public long Aleatorio => Convert.ToInt64(_aleatorio);
        public string DigitoVerificador => _digitoVerificador;

        public override string ToString() => _chaveAcesso;
    }
}
