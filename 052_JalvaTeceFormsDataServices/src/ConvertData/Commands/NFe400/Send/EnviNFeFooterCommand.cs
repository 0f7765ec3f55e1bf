/*
 * Closes the enviNFe root element by appending its end tag; the record data is never read. It must
 * run after EnviNFeHeaderCommand and after everything nested inside the root.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class EnviNFeFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public EnviNFeFooterCommand(string data) : base(data)
        {
        }
        #endregion

        public void Execute(StringBuilder sb)
        {
            sb.Append("</enviNFe>");      
        }
    }
}
