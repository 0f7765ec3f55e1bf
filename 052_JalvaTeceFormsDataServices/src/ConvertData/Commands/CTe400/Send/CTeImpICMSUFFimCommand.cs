/*
 * Turns one separated text record into an <ICMSUFFim> XML element and appends it to the caller's
 * StringBuilder. Execute splits the first line of Data on the inherited Separator. It writes seven
 * fields through AddTag and pICMSInterPart through AddOptionalTag, in a fixed order. A short
 * record, or any other failure inside the try, is reported to Engine as a TransformError carrying
 * NumberLine and ConhecimentoImpICMSUFFim; it is not thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpICMSUFFimCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of each field in the split record. Position 0 is never read, so the XML fields
        /// start at index 1.
        /// </summary>
        private static readonly int vBCUFFim = 1;
        private static readonly int pFCPUFFim = 2;
        private static readonly int pICMSUFFim = 3;
        private static readonly int pICMSInter = 4;
        private static readonly int pICMSInterPart = 5;
        private static readonly int vFCPUFFim = 6;
        private static readonly int vICMSUFFim = 7;

        /// <summary>
        /// This is the highest index used, so a record needs at least nine fields for every tag to
        /// be written.
        /// </summary>
        private static readonly int vICMSUFIni = 8;

        public CTeImpICMSUFFimCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Only the first line of Data is read. This runs before the try, so an exception
                // here is not turned into a TransformError, and no opening tag has been written
                // yet.
                var values = reader.ReadLine().Split(Separator);
                sb.Append("<ICMSUFFim>");

                try
                {
                    AddTag("vBCUFFim", values[vBCUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddTag("pFCPUFFim", values[pFCPUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddTag("pICMSUFFim", values[pICMSUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddTag("pICMSInter", values[pICMSInter], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    // pICMSInterPart is the only field here given to AddOptionalTag, which
                    // receives no error context.
                    AddOptionalTag("pICMSInterPart", values[pICMSInterPart], sb);
                    AddTag("vFCPUFFim", values[vFCPUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddTag("vICMSUFFim", values[vICMSUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                    AddTag("vICMSUFIni", values[vICMSUFIni], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Whatever earlier calls appended stays in sb. With six fields (indices 0 to
                    // 5), the calls for indices 1 to 5 run, then values[6] throws and is recorded
                    // here.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSUFFim, "<ICMSUFFim>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    // Catches anything else the helpers throw. It must follow the
                    // IndexOutOfRangeException handler, because C# rejects a specific catch placed
                    // after a general one.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSUFFim, "<ICMSUFFim>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // Once the opening tag is written, the finally block adds its closing tag,
                    // even if reporting the error throws.
                    sb.Append("</ICMSUFFim>");
                }

            }
        }
    }
}
