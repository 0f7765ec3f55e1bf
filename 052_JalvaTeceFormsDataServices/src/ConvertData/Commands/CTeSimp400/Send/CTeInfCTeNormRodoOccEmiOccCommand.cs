/*
 * Builds a complete <emiOcc> element from the first line of Data. CNPJ, IE and UF go through
 * AddTag with ConhecimentoRodoEmiOcc and "<emiOcc>", while cInt and fone go through
 * AddOptionalTag. The closing tag is written in finally, so the element is balanced even when a
 * field is missing and Engine.CreateError has recorded the failure.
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
    public class CTeInfCTeNormRodoOccEmiOccCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Fields 1 to 5 of the split line, in the order the child tags are written.
        /// </summary>
        private static readonly int CNPJ = 1;
        private static readonly int cInt = 2;
        private static readonly int IE = 3;
        private static readonly int UF = 4;
        private static readonly int fone = 5;

        public CTeInfCTeNormRodoOccEmiOccCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<emiOcc>");
                var lineHeader = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("CNPJ", lineHeader[CNPJ], sb, ConhecimentoRodoEmiOcc, "<emiOcc>");
                    // Although cInt and fone are optional, they are indexed here before the call,
                    // so the line still needs all six positions (0 to 5). A line that ends after
                    // UF fails at fone and records "Falta Campos", with the tags before it already
                    // written.
                    AddOptionalTag("cInt", lineHeader[cInt], sb);
                    AddTag("IE", lineHeader[IE], sb, ConhecimentoRodoEmiOcc, "<emiOcc>");
                    AddTag("UF", lineHeader[UF], sb, ConhecimentoRodoEmiOcc, "<emiOcc>");
                    AddOptionalTag("fone", lineHeader[fone], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoEmiOcc, "<emiOcc>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodoEmiOcc, "<emiOcc>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</emiOcc>");
                }
            }
        }
    }
}
