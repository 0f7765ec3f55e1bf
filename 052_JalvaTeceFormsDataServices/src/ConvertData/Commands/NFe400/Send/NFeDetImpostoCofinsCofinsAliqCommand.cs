/*
 * Builds a COFINSAliq element from fields 1 to 4 of the first line of Data: CST, vBC, pCOFINS and
 * vCOFINS, each passed to AddTag with NotaDetImpostoCOFINSAliq and the "<COFINSAliq>" label. The
 * wrapper tags are appended before the try and in finally, so the element is always closed, though
 * it may hold only some of the four children when the record is short.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoCofinsCofinsAliqCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        /// <summary>
        /// Indices 1 to 4 fix the field order of the record; index 0 is not read.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int vBC = 2;
        private static readonly int pCOFINS = 3;
        private static readonly int vCOFINS = 4;

        public NFeDetImpostoCofinsCofinsAliqCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append(@"<COFINSAliq>");

                string line = reader.ReadLine();

                var values = line.Split(Separator);

                try
                {
                    // Tags are written in order and the first failure stops the rest: a
                    // three-field line writes CST and vBC, then values[pCOFINS] throws and vCOFINS
                    // is skipped.
                    AddTag("CST", values[CST], sb, NotaDetImpostoCOFINSAliq, "<COFINSAliq>");

                    AddTag("vBC", values[vBC], sb, NotaDetImpostoCOFINSAliq, "<COFINSAliq>");

                    AddTag("pCOFINS", values[pCOFINS], sb, NotaDetImpostoCOFINSAliq, "<COFINSAliq>");

                    AddTag("vCOFINS", values[vCOFINS], sb, NotaDetImpostoCOFINSAliq, "<COFINSAliq>");
                }
                catch (IndexOutOfRangeException iore)
                {
                    // Reported as missing required fields; C# requires this catch to precede the
                    // catch for Exception.
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSAliq,
                                "<COFINSAliq>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSAliq,
                                "<COFINSAliq>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
                finally
                {
                    // Closes the element on every path through the try.
                    sb.Append(@"</COFINSAliq>");
                }
            }
        }

    }
}
