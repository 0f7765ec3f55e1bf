namespace TORRELIO.Space.Base.Domain.TiposDados
{
    /// <summary>
    /// Access key of NF-e, CT-e and MDF-e: 2 UF, 2 year, 2 month, 14 CNPJ/CPF, 2 model, 3 series,
    /// 9 number, 1 emission type, 8 random code and the check digit.
    /// </summary>
    public class ChaveAcesso : ChaveAcessoBase
    {
        public ChaveAcesso(string chaveAcesso) : base(chaveAcesso)
        {
        }

        internal override void SepararValores(string chave)
        {
            _uf = chave.Substring(0, 2);
            _ano = chave.Substring(2, 2);
            _mes = chave.Substring(4, 2);
            _cnpjCpf = (CnpjCpf)chave.Substring(6, 14);
            _modelo = chave.Substring(20, 2);
            _serie = chave.Substring(22, 3);
            _numero = chave.Substring(25, 9);
            _tipoDeEmissao = chave.Substring(34, 1);
            _aleatorio = chave.Substring(35, 8);
            _digitoVerificador = chave.Substring(43, 1);
            _chaveAcesso = chave;
        }

        public static explicit operator ChaveAcesso(string chaveAcesso) => new ChaveAcesso(chaveAcesso);

        public static implicit operator string(ChaveAcesso chaveAcesso) => chaveAcesso.ToString();
    }
}
