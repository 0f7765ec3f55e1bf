/*
 * Ends the <aquav> element that CTeInfCTeNormAquavHeaderCommand opens, first adding an optional
 * tpNav tag from column 7 of the first line of Data. Errors are reported under the same <aquav>
 * context that the header and middle commands use. The closing tag is appended after the using
 * block and outside any try, so it is written whether the tag succeeded or failed.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAquavFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int tpNav = 7;

        public CTeInfCTeNormAquavFooterCommand(string data) : base(data)
        {
        }
        
        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                var readLine = stringReader.ReadLine().Split(Separator);
                try
                {
                    // The whole array and the index are passed instead of readLine[tpNav], so no
                    // indexing happens on this line. How a line shorter than eight fields is
                    // handled is decided inside that AddOptionalTag overload.
                    AddOptionalTag("tpNav", readLine, tpNav, sb);                    
                }
                catch (IndexOutOfRangeException exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquav, "<aquav>", "",
                        "Falta Campos", exception.Message));
                }
                catch (Exception exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquav, "<aquav>", "",
                        "Problema não identificado", exception.Message));
                }
            }
            sb.Append("</aquav>");
        }
    }
}
