/*
 * Passes the vTotTrib field to AddOptionalTag, inside the enclosing imposto group. It writes no
 * wrapping element of its own.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoVTotTribCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int vTotTrib = 1;

        public NFeDetImpostoVTotTribCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // Unlike the other commands, this splits all of Data rather than only its first line,
            // so a line break in Data stays inside a field.
            var fields = Data.Split(Separator);
            try
            {
                // The whole array and the index are handed over, so picking the field happens
                // inside AddOptionalTag rather than here.
                AddOptionalTag("vTotTrib", fields, vTotTrib, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoVTotTrib, "<imposto>", "",
                    "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoVTotTrib, "<imposto>", "",
                    "Erro não identificado", e.Message));
            }
        }
    }
}
