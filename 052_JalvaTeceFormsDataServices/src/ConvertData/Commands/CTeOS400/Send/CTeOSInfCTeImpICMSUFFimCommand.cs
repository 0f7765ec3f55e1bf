/*
 * Fills an <ICMSUFFim> element with eight values read from positions 1 to 8 of the split record.
 * All of them go through AddTag except pICMSInterPart, which uses AddOptionalTag. No CST is read,
 * so position 1 already holds vBCUFFim. Failures are reported to the engine, and the closing tag
 * is added in the finally block.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
    using System;
    using System.Text;

    public class CTeOSInfCTeImpICMSUFFimCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeImpICMSUFFimCommand(String data) : base(data) { }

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
            // Every position up to 8 is indexed directly, so the record needs at least nine
            // fields. With eight, the first seven tags are written and strList[8] throws before
            // vICMSUFIni.
            String[] strList = Data.Split(Separator);

            try
            {
                sb.Append("<ICMSUFFim>");
                AddTag("vBCUFFim", strList[vBCUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddTag("pFCPUFFim", strList[pFCPUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddTag("pICMSUFFim", strList[pICMSUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddTag("pICMSInter", strList[pICMSInter], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                // Position 5 must still exist in the array; only the helper that receives its
                // value differs from the neighbouring tags.
                AddOptionalTag("pICMSInterPart", strList[pICMSInterPart], sb);
                AddTag("vFCPUFFim", strList[vFCPUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddTag("vICMSUFFim", strList[vICMSUFFim], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
                AddTag("vICMSUFIni", strList[vICMSUFIni], sb, ConhecimentoImpICMSUFFim, "<ICMSUFFim>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSUFFim>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMS90, "<ICMSUFFim>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                // Always runs, so the element is closed even when the record was short.
                sb.Append("</ICMSUFFim>");
            }
        }
    }
}
