/*
 * Writes the tpAmb tag from field 1 of the line into the query body. A missing field is recorded
 * through Engine.CreateError under the NotaDataSitTpAmb context, not thrown, so conversion of the
 * remaining lines goes on.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Sit
{
    public class SitMiddleCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 0 of the split line is never read. Only field 1 becomes output.
        /// </summary>
        private int _tpAmb = 1;
        public SitMiddleCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            string[] data = this.Data.Split(Separator);

            try
            {
                // A line that splits into one field throws here, and it is reported as a "missing
                // fields" error. No tag is written for that line.
                AddTag("tpAmb", data[_tpAmb], sb, AbstractTransformToXmlNFe400.NotaDataSitTpAmb, "<consulta>");
            }
            catch (IndexOutOfRangeException error)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDataSitTpAmb, "<consulta>", "", "Faltou campos necessários", error.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDataSitTpAmb, "<consulta>", "", "Erro não identificado", e.Message));
            }
        }
    }
}
