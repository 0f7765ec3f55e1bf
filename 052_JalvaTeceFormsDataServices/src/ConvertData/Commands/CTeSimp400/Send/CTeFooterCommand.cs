using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar o comando fim do CTeSimp
    /// </summary>
    public class CTeFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeFooterCommand(string data)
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
            // The signature is inserted only for internal signing; otherwise the document is
            // closed without one.
            if (Engine.Parans.Signature == SignatureState.InsertAssign)
            {
                sb.Append(DataServiceHelper.AssinarNFe());
            }
            // Closes the CTeSimp root opened by the header command, after any signature.
            sb.Append("</CTeSimp>");
        }
    }
}
