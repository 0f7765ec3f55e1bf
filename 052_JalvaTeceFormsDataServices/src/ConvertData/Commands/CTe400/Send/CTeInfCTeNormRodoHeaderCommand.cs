/*
 * Opens a rodo element and writes its RNTRC child from field 1 of the first data line, using
 * AddTag with the ConhecimentoRodo group. There is no finally block and no closing tag.
 * CTeInfCTeNormRodoFooterCommand closes the element, so any other rodo content must be emitted
 * between the two commands.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormRodoHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormRodoHeaderCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Index 0 of the split line is not read.
        /// </summary>
        private static readonly int RNTRC = 1;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // This is appended before the split, so the opening tag is already present if
                // reading or splitting the line fails.
                sb.Append("<rodo>");
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("RNTRC", fields[RNTRC], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoRodo, "<rodo>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // A line without field 1 skips RNTRC but leaves rodo open for the footer, and
                    // the error is logged as "Falta Campos".
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoRodo,
                        "<rodo>", "",
                        "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoRodo,
                        "<rodo>", "",
                        "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
