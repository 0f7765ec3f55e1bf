/*
 * Adds an optional pBio element for a fuel item from field 10 of the first line of its input. It
 * neither opens nor closes any enclosing element itself.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Det.Prod
{
    internal class NFeDetProdCombMiddleCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int pBio = 10;

        public NFeDetProdCombMiddleCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            // Only the first line of Data is read, and any further lines in the input are ignored.
            using (var reader = new StringReader(Data))
            {
                var c = reader.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    AddOptionalTag("pBio", c, pBio, sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // Failures are reported to Engine under the comb group, with the line number,
                    // instead of being thrown, so the caller's Execute call returns normally.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetCombustivel, "<comb>", "", "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetCombustivel, "<comb>", "", "Erro não identificado", e.Message));
                }
            }
        }
    }
}
