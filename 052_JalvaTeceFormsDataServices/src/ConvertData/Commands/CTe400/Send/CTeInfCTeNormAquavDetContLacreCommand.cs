/*
 * Emits one <lacre> element whose nLacre child comes from column 1 of the first line of Data.
 * Failures while reading the column or adding the tag go to Engine.CreateError under the
 * ConhecimentoAquavDetContLacre context. The finally block still appends </lacre>, so an error
 * leaves an empty element rather than an unclosed one.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAquavDetContLacreCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int lacre = 1;

        public CTeInfCTeNormAquavDetContLacreCommand(string data) : base(data)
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
                sb.Append("<lacre>");
                var readLine = stringReader.ReadLine().Split(Separator);
                try
                {
                    // readLine[lacre] is evaluated before AddTag is called, so a line with a
                    // single field throws IndexOutOfRangeException here and is reported as 'Falta
                    // Campos', with nothing written between the tags.
                    AddTag("nLacre", readLine[lacre], sb, ConhecimentoAquavDetContLacre, "<lacre>");
                }
                catch (IndexOutOfRangeException exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetContLacre, "<lacre>", "",
                        "Falta Campos", exception.Message));
                }
                catch (Exception exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetContLacre, "<lacre>", "",
                        "Problema não identificado", exception.Message));
                }
                finally
                {
                    sb.Append("</lacre>");
                }
            }
        }
    }
}
