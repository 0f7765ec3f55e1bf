using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar o fechamento do grupo Compl
    /// </summary>
    public class CTeComplFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeComplFooterCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            // Closes compl. Body, fluxo and observation commands must be written before this one.
            sb.Append("</compl>");
        }
    }
}
