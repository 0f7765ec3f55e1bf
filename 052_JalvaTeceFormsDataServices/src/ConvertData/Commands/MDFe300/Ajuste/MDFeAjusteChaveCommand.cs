/*
 * Checks the key field of an adjustment data line and appends it as a chave tag inside ajustar. A
 * line whose field 1 is not exactly 44 characters, which has no field 1, or which fails in some
 * other way produces a TransformError tied to the line number rather than an exception. No tag is
 * written in those cases.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Ajuste
{
    public class MDFeAjusteChaveCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int _chave = 1;

        public MDFeAjusteChaveCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var split = Data.Split(Separator);

            try
            {
                // Example: a 43-character key skips AddTag and records an invalid-value error that
                // names the chave field.
                if (split[_chave].Length == 44)
                    AddTag("chave", split[_chave], sb, ManifestoAjusteChave, "<ajustar>");
                else
                    Engine.CreateError(new TransformError(NumberLine, ManifestoAjusteChave, "<ajustar>", "chave",
                        "Campo com valor inválido"));
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoAjusteChave, "<ajustar>", "",
                    "Faltou campos necessários",
                    ioore.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoAjusteChave, "<ajustar>", "",
                    "Erro não identificado",
                    e.Message));
            }
        }
    }
}
