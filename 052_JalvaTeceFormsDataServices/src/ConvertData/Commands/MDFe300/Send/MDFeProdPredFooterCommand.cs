/*
 * Closes a prodPred element, first closing infLotacao when its opening tag already appears
 * anywhere in the output.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Creates the Footer of the Document prodPred
    /// </summary>
    public class MDFeProdPredFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeProdPredFooterCommand(string data) : base(data)
        {
            
        }

        public void Execute(StringBuilder sb)
        {
            // Searches everything built so far, copying the whole buffer into a string on each
            // call. </infLotacao> must come before </prodPred> to keep the nesting.
            if (sb.ToString().Contains("<infLotacao>"))
                sb.Append("</infLotacao>");

            sb.Append("</prodPred>");
        }

    }
}
