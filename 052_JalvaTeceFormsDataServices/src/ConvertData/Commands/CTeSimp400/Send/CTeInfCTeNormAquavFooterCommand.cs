/*
 * Writes the optional tpNav field and then closes the <aquav> element that
 * CTeInfCTeNormAquavHeaderCommand opens, so it has to run after that header and after any command
 * that adds children to <aquav>. Only the first line of Data is read, and failures become
 * TransformError entries under ConhecimentoAquav.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp.AbstractTransformToXmlCTeSimp400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAquavFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 7 of the split line; the aquav header and middle commands read positions 1 to 6 of
        /// their lines.
        /// </summary>
        private static readonly int tpNav = 7;

        public CTeInfCTeNormAquavFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                var lineData = reader.ReadLine().Split(Separator);

                try
                {
                    // The array and index are passed instead of lineData[tpNav], so this method
                    // does no indexing of its own.
                    AddOptionalTag("tpNav", lineData, tpNav, sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquav, "<aquav>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquav, "<aquav>", "", "Problema não identificado", e.Message));
                }
            }
            // This is appended after the using block and outside the try, so the closing tag is
            // written whether or not tpNav was added.
            sb.Append("</aquav>");
        }
    }
}
