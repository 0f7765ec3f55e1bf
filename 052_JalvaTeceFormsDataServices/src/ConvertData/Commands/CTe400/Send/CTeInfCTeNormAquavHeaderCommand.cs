/*
 * Opens <aquav> and writes the required vPrest, vAFRMM and xNavio tags from columns 1 to 3 of the
 * first line of Data. The element is not closed here. CTeInfCTeNormAquavMiddleCommand adds tags
 * for columns 4 to 6, and CTeInfCTeNormAquavFooterCommand appends </aquav>, so this command has to
 * run before both for the output to nest correctly.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAquavHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int vPrest = 1;
        private static readonly int vAFRMM = 2;
        private static readonly int xNavio = 3;

        public CTeInfCTeNormAquavHeaderCommand(string data) : base(data)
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
                // This is appended before the try, so even a failed record leaves <aquav> open for
                // the footer command to close.
                sb.Append("<aquav>");
                var readLine = stringReader.ReadLine().Split(Separator);
                try
                {
                    // Tags are written in column order. If column 2 or 3 is missing, the tags
                    // before it stay in sb, the rest are skipped, and the failure is reported as
                    // 'Falta Campos'.
                    AddTag("vPrest", readLine[vPrest], sb, ConhecimentoAquav, "<aquav>");
                    AddTag("vAFRMM", readLine[vAFRMM], sb, ConhecimentoAquav, "<aquav>");
                    AddTag("xNavio", readLine[xNavio], sb, ConhecimentoAquav, "<aquav>");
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
        }
    }
}
