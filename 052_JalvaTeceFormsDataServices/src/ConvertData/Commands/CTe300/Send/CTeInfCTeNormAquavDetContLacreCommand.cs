/*
 * Writes one <lacre> element whose single nLacre tag comes from field 1 of the first line of Data.
 * A short record, or any other failure, is reported to Engine.CreateError under
 * ConhecimentoAquavDetContLacre. The finally block closes </lacre> in every case.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAquavDetContLacreCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int lacre = 1;

        public CTeInfCTeNormAquavDetContLacreCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                sb.Append("<lacre>");

                string[] array = reader.ReadLine().Split(Separator);
                try
                {
                    // The field constant is named lacre, but the XML tag written is nLacre.
                    AddTag("nLacre", array[lacre], sb, ConhecimentoAquavDetContLacre, "<lacre>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A record holding only index 0 fails before anything is written inside the
                    // element, which leaves an empty <lacre></lacre> plus this logged error.
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAquavDetContLacre, "<lacre>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAquavDetContLacre, "<lacre>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</lacre>");
                }
            }
        }
    }
}
