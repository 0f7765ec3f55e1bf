/*
 * Writes an origComb element holding indImport, cUFOrig and pOrig, taken from fields 1 to 3 of the
 * first input line, each through the required-tag helper. The fields are indexed directly, so a
 * line with fewer than four fields raises an IndexOutOfRangeException, which is reported to Engine
 * as missing fields.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Det.Prod
{
    internal class NFeDetProdCombOrigCombCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int indImport = 1;
        private static readonly int cUFOrig = 2;
        private static readonly int pOrig = 3;
        public NFeDetProdCombOrigCombCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<origComb>");
                var c = reader.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    AddTag("indImport", c[indImport], sb, NotaDetCombustivelOrigComb, "<origComb>");
                    AddTag("cUFOrig", c[cUFOrig], sb, NotaDetCombustivelOrigComb, "<origComb>");
                    AddTag("pOrig", c[pOrig], sb, NotaDetCombustivelOrigComb, "<origComb>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetCombustivelOrigComb, "<origComb>", "", "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetCombustivelOrigComb, "<origComb>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    // Closing in finally keeps origComb balanced even when a field is missing, and
                    // any tags written before the failure stay inside it.
                    sb.Append("</origComb>");
                }
            }
        }
    }
}
