namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System.Collections.Generic;
    /// <summary>
    /// Classe de verificação para campos que podem não ser informados.
    /// </summary>
    public class EmptyChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="EmptyChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        public EmptyChain(IVerifyChain next)
            : base(next, string.Empty, string.Empty, string.Empty, true)
        {
        }

        /// <summary>
        /// Método utilizado para verificar um campo com a regra.
        /// </summary>
        /// <param name="line">Valores de uma linha que serão inseridos em um node do xml.</param>
        /// <param name="command">Objeto <see cref="ITransformToXmlCommand"/> comando para a execução dos chains.</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            // Accepts any value and only passes the line on, for fields that have no rule of their
            // own.
            ExecuteNextChain(line, command);
        }
    }
}
