/*
 * Writes an optional vagao element from field 1 of the input line, with no enclosing element of
 * its own.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTranspVagaoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int vagao = 1;

        public NFeTranspVagaoCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {

            var c = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // Field 1 is read before the call, so a line without it throws an
                // IndexOutOfRangeException here. That case is reported to Engine as missing fields
                // rather than silently skipped.
                AddOptionalTag("vagao", c[vagao], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaTranspVagao, "<transp>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaTranspVagao, "<transp>", "", "Erro não identificado", e.Message));
            }
        }
    }
}
