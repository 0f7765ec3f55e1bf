/*
 * Writes the uTrib and qTrib elements of the IS group from one delimited text line into the XML
 * being built. It opens and closes no element itself, so these tags land inside whatever element
 * is already open in sb.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoISTribCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is never read here.
        /// </summary>
        private static readonly int uTrib = 1;
        private static readonly int qTrib = 2;

        public NFeDetImpostoISTribCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                var fields = sr.ReadLine().Split(Separator);
                try
                {
                    AddTag("uTrib", fields[uTrib], sb, NotaDetImpostoISTrib, "<IS>");
                    AddTag("qTrib", fields[qTrib], sb, NotaDetImpostoISTrib, "<IS>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // A line with fewer than three fields throws at fields[qTrib] or earlier. The
                    // error is recorded and swallowed, and any tag already written stays in sb.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoISTrib, "<IS>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, NotaDetImpostoISTrib, "<IS>", "",
                        "Erro não identificado", e.Message));
                }
            }
        }
    }
}
