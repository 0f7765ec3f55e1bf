/*
 * Continues the open <aquav> element with nViag (optional) and with direc and irin (required),
 * taken from columns 4, 5 and 6 of the first line of Data. It appends no opening or closing tag of
 * its own. It therefore belongs after CTeInfCTeNormAquavHeaderCommand opens <aquav> and before
 * CTeInfCTeNormAquavFooterCommand closes it. Errors use the same ConhecimentoAquav context.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormAquavMiddleCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int nViag = 4;
        private static readonly int direc = 5;
        private static readonly int irin = 6;

        public CTeInfCTeNormAquavMiddleCommand(string data) : base(data)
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
                    // nViag is optional, but its column must still exist. A line with fewer than
                    // five fields fails on this indexing before direc and irin are reached.
                    AddOptionalTag("nViag", readLine[nViag], sb);
                    AddTag("direc", readLine[direc], sb, ConhecimentoAquav, "<aquav>");
                    AddTag("irin", readLine[irin], sb, ConhecimentoAquav, "<aquav>");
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
