/*
 * Closes the documento element that CTeDocumentoHeaderCommand opens, without reading the record
 * data. Any formulario, campo or codigobarra output written between the two commands ends up
 * inside documento.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDocumentoFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeDocumentoFooterCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            sb.Append("</documento>");
        }
        #endregion
    }
}
