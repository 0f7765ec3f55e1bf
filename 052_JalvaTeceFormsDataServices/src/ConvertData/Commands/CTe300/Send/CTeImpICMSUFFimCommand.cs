/*
 * Converts one separator-delimited text line into an <ICMSUFFim> XML element and appends it to the
 * caller's StringBuilder. Execute reads only the first line of Data and splits it on the inherited
 * Separator. Fields 1 to 8 become child tags in a fixed order: AddTag for the required values and
 * AddOptionalTag for pICMSInterPart. A short line or any other exception inside the try is passed
 * to Engine as a TransformError carrying NumberLine. The closing tag sits in a finally block, so
 * the element is closed after success or either catch.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpICMSUFFimCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpICMSUFFimCommand(string data) : base(data) { }

        /// <summary>
        /// Positions of each value in the split line; field 0 is not read by this command, so
        /// values start at index 1.
        /// </summary>
        private static readonly int vBCUFFim = 1;
        private static readonly int pFCPUFFim = 2;
        private static readonly int pICMSUFFim = 3;
        private static readonly int pICMSInter = 4;
        private static readonly int pICMSInterPart = 5;
        private static readonly int vFCPUFFim = 6;
        private static readonly int vICMSUFFim = 7;
        private static readonly int vICMSUFIni = 8;
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                string[] campos = reader.ReadLine().Split(Separator);
                sb.Append("<ICMSUFFim>");
                try
                {
                    AddTag("vBCUFFim", campos[vBCUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddTag("pFCPUFFim", campos[pFCPUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddTag("pICMSUFFim", campos[pICMSUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddTag("pICMSInter", campos[pICMSInter], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddOptionalTag("pICMSInterPart", campos[pICMSInterPart], sb);
                    AddTag("vFCPUFFim", campos[vFCPUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddTag("vICMSUFFim", campos[vICMSUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddTag("vICMSUFIni", campos[vICMSUFIni], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: a line that splits into 8 parts has indices 0 to 7, so campos[8]
                    // throws after the first seven tags were appended; those tags stay in sb
                    // inside the element.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSUFFim, "<ICMSUFFim>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSUFFim, "<ICMSUFFim>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</ICMSUFFim>");
                }
            }
        }

    }
}
