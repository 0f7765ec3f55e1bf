using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Sit
{
    /// <summary>
    /// Classe responsável por ler as linhas do SPED e transformar o Conhecimento em XML do Conhecimento
    /// </summary>
    public class CTeSitFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeSitFooterCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Define a ordem da criação do XML
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            // Closes the consulta element opened by the header command. It must run after the
            // middle and key commands, or the XML is not well formed.
            sb.Append("</consulta>");
        }
    }
}
