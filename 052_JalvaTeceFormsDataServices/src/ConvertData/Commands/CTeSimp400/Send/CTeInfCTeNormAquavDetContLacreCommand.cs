/*
 * Turns one delimited input line into a <lacre> element holding a single nLacre child. Execute
 * opens the element, reads only the first line of Data, splits it on Separator and passes field 1
 * to AddTag. A short line is recorded through Engine.CreateError under
 * ConhecimentoAquavDetContLacre instead of being thrown. The finally block closes the element on
 * every path through the try.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAquavDetContLacreCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the seal number in the split line; position 0 is not read.
        /// </summary>
        private static readonly int lacre = 1;

        public CTeInfCTeNormAquavDetContLacreCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<lacre>");

                var lineHeader = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("nLacre", lineHeader[lacre], sb, ConhecimentoAquavDetContLacre, "<lacre>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetContLacre, "<lacre>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetContLacre, "<lacre>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                sb.Append("</lacre>");
                }
            }
        }
    }
}
