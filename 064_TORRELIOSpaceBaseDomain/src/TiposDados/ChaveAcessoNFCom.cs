using System;

namespace TORRELIO.Space.Base.Domain.TiposDados
{
    /// <summary>
    /// Access key for the telecom invoice: 44 digits, the last being the check digit, split into
    /// fixed-width fields by SepararValores.
    /// </summary>
    public class ChaveAcessoNFCom : ChaveAcessoBase
    {
        private string _numeroSiteAutorizador;

        /// <summary>
        /// Número do site autorizador.
        /// </summary>
        /// <value>
        /// Retorna o número do site autorizador convertido para Int16.
        /// Levanta exceção em caso de falha na conversão.
        /// </value>        
        public Int16 NumeroSiteAutorizador
        {
            // Parsed on every read from the one-character field at offset 35, so a non-numeric
            // character there throws here and not at construction.
            get { return Convert.ToInt16(_numeroSiteAutorizador); }
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ChaveAcessoNFCom"/>
        /// a partir de uma chave de acesso completa (44 dígitos).
        /// </summary>     
        /// <param name="chaveAcesso">Chave de acesso contendo 44 dígitos numéricos.</param>        
        /// <exception cref="ArgumentException">Lançada se a chave contém caracteres inválidos, tamanho incorreto ou o dígito verificador não confere.</exception>
        public ChaveAcessoNFCom(string chaveAcesso)
            : base(chaveAcesso)
        {

        }


        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="ChaveAcessoNFCom"/>.
        /// </summary>        
        /// <param name="uf">Codigo da UF.</param>        
        /// <param name="ano">Ano de emissao.</param>        
        /// <param name="mes">Mes de emissao.</param>        
        /// <param name="cnpjCpf">CNPJ.</param>        
        /// <param name="modelo">Modelo.</param>        
        /// <param name="serie">Serie.</param>        
        /// <param name="numero">Numero.</param>        
        /// <param name="tipoEmissao">Tipo de Emissao.</param>        
        /// <param name="siteAutorizador">Site autorizador (opcional, padrão = 0).</param>        
        /// <param name="numeroAleatorio">Número aleatório (opcional, gerado se não informado).</param> 
        public ChaveAcessoNFCom(Int16 uf, Int16 ano, Int16 mes, CnpjCpf cnpjCpf,
                             Int16 modelo, Int32 serie, Int32 numero, Int16 tipoEmissao,
                             Int16? siteAutorizador = 0, long? numeroAleatorio = default)
            : base(GerarChaveCompleta(uf, ano, mes, cnpjCpf, modelo, serie, numero, tipoEmissao, siteAutorizador, numeroAleatorio))
        {

        }



        /// <summary>
        /// Gera a chave de acesso sem o dígito verificador.
        /// </summary>
        /// <returns>
        /// Chave de acesso como string, com os 43 dígitos que antecedem o dígito verificador.
        /// </returns>
        /// <remarks>
        /// Os campos são formatados com zeros à esquerda conforme o layout oficial da chave.
        /// Se o <paramref name="numeroAleatorio"/> for nulo, é gerado um número aleatório entre 1.000.000 e 9.999.999.
        /// </remarks>
        private static string GerarChaveCompleta(Int16 uf, Int16 ano, Int16 mes, CnpjCpf cnpjCpf,
                                                    Int16 modelo, Int32 serie, Int32 numero, Int16? tipoEmissao,
                                                    Int16? siteAutorizador = 0, long? numeroAleatorio = default)
        {

            // Random.Next excludes its upper bound, so a generated value runs from 1000000 to
            // 9999998 and always fills the 7-digit field.
            long numeroAleatorioPeloUsuario = numeroAleatorio ?? new Random().Next(1000000, 9999999);


            // Layout of the 43 digits before the check digit: 2 UF, 2 year, 2 month, 14 CNPJ/CPF,
            // 2 model, 3 series, 9 number, 1 emission type, 1 site, 7 random. D widths only pad on
            // the left, so a value longer than its width widens the key and shifts every later
            // field.
            return string.Format("{0:D2}{1:D2}{2:D2}{3:D14}{4:D2}{5:D3}{6:D9}{7:D1}{8:D1}{9:D7}",
                                   uf, ano, mes, cnpjCpf, modelo, serie, numero,
                                   tipoEmissao, siteAutorizador, numeroAleatorioPeloUsuario);
        }

        /// <summary>
        /// Inicializa os campos da chave de acesso a partir de uma chave válida.
        /// </summary>
        /// <param name="chave">Chave de acesso completa (44 dígitos) incluindo o dígito verificador.</param>
        /// <remarks>
        /// Os campos são internos e o dígito verificador fica separado do restante da chave.
        /// Esta operação não valida o dígito verificador; isso deve ser feito antes da chamada.
        /// </remarks>
        internal override void SepararValores(string chave)
        {
            // Offsets must match the widths used in GerarChaveCompleta and MudarContingencia;
            // changing one field's width means changing all three places.
            _uf = chave.Substring(0, 2);
            _ano = chave.Substring(2, 2);
            _mes = chave.Substring(4, 2);
            // The 14-digit slice goes through the CnpjCpf string conversion, so an invalid
            // CNPJ/CPF inside the key throws here.
            _cnpjCpf = (CnpjCpf)chave.Substring(6, 14);
            _modelo = chave.Substring(20, 2);
            _serie = chave.Substring(22, 3);
            _numero = chave.Substring(25, 9);
            _tipoDeEmissao = chave.Substring(34, 1);
            _numeroSiteAutorizador = chave.Substring(35, 1);
            _aleatorio = chave.Substring(36, 7);
            _digitoVerificador = chave.Substring(43, 1);
            _chaveAcesso = chave;
        }

        /// <summary>
        /// Conversão implícita de string para <see cref="ChaveAcessoNFCom"/>.
        /// </summary>
        /// <param name="chaveAcesso">Chave de acesso como string de 44 dígitos.</param>
        /// <returns>Instância do tipo <see cref="ChaveAcessoNFCom"/>.</returns>
        /// <exception cref="ArgumentException">Se a chave for inválida.</exception>
        public static implicit operator ChaveAcessoNFCom(string chaveAcesso)
        {
            return new ChaveAcessoNFCom(chaveAcesso);
        }

        /// <summary>
        /// Conversão implícita de <see cref="ChaveAcessoNFCom"/> para string.
        /// </summary>
        /// <param name="chaveAcesso">Instância de <see cref="ChaveAcessoNFCom"/>.</param>
        /// <returns>Chave de acesso completa como string de 44 dígitos.</returns>
        public static implicit operator string(ChaveAcessoNFCom chaveAcesso)
        {
            // A null instance throws here, because ToString is called on it.
            return chaveAcesso.ToString();
        }

        /// <summary>
        /// Swaps the emission-type digit and recomputes the check digit, keeping every other field,
        /// including the random part. tipoEmissao must be a single digit 0-9, or the key grows past
        /// 44 characters.
        /// </summary>
        public void MudarContingencia(int tipoEmissao)
        {
            _tipoDeEmissao = tipoEmissao.ToString();            
            // Rebuilds only the 43-digit body; the new check digit is appended below, so the order
            // of these steps must stay.
            _chaveAcesso = string.Format("{0:D2}{1:D2}{2:D2}{3:D14}{4:D2}{5:D3}{6:D9}{7}{8}{9:D7}",
                                       UF, Ano, Mes, CNPJCPF, Modelo, Serie, Numero,
                                       TipoDeEmissao, NumeroSiteAutorizador, Aleatorio);
            
            string chaveAcessoDigitoVerificador = ObterDigitoVerificador(_chaveAcesso);
            _chaveAcesso += chaveAcessoDigitoVerificador;
            _digitoVerificador = chaveAcessoDigitoVerificador;            
        }

        /// <summary>
        /// Tenta converter string para <see cref="ChaveAcessoNFCom"/>, retornando false se inválida.
        /// </summary>
        /// <param name="input">String da chave de acesso.</param>
        /// <param name="result">Saída com a instância válida ou null.</param>
        /// <returns>True se conversão bem-sucedida; caso contrário, false.</returns>
        public static bool TryParse(string input, out ChaveAcessoNFCom result)
        {
            result = null;

            // Accepts only 43 or 44 characters; the constructor does the remaining checks and any
            // exception it throws becomes false.
            if (string.IsNullOrWhiteSpace(input) || input.Length > 44 || input.Length < 43)
                return false;

            try
            {
                result = new ChaveAcessoNFCom(input);
                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
