/*
 * Closes the documentos element that CTeDocumentosHeaderCommand opens, without reading its record.
 * Any documento element written between the two commands ends up nested inside documentos.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDocumentosFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeDocumentosFooterCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            sb.Append("</documentos>");
        }
        #endregion
    }
}
