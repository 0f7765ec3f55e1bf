/*
 * Opens the rodo element and writes its RNTRC child from field 1 of the first data line, reporting
 * a short line or any other failure through Engine instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormRodoHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int RNTRC = 1;

        public CTeInfCTeNormRodoHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // The start tag is appended before parsing and no end tag is written here; the
                // separate rodo footer command supplies </rodo> after the nested content.
                sb.Append("<rodo>");
                var linha = reader.ReadLine().Split(Separator);
                try
                {
                    // Field 0 of the line is not read by this command.
                    AddTag("RNTRC", linha[RNTRC], sb, ConhecimentoRodo, "<rodo>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodo, "<rodo>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRodo, "<rodo>", "", "Problema não identificado", ex.Message));
                }

            }
        }
    }
}
