/*
 * Opens an infUnidTransp element and writes the required tpUnidTransp and idUnidTransp from fields
 * 1 and 2, passing field 0 as the record code to AddTag. The element is left open, and the footer
 * command writes qtdRat and the closing tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfUnidTranspHeaderCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private readonly static int id = 0;
        private readonly static int tpUnidTransp = 1;
        private readonly static int idUnidTransp = 2;

        public CTeInfCTeNormInfDocInfUnidTranspHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // This is appended before the split and the try, so the opening tag is written even
            // when fields are missing.
            sb.Append("<infUnidTransp>");
            string[] dttes = Data.Split(Separator);
            try
            {
                AddTag("tpUnidTransp", dttes[tpUnidTransp], sb, dttes[id],
                    "<infUnidTransp>");
                AddTag("idUnidTransp", dttes[idUnidTransp], sb, dttes[id],
                    "<infUnidTransp>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // If field 1 is missing, neither tag is written. If only field 2 is missing,
                // tpUnidTransp is written first.
                Engine.CreateError(new TransformError(NumberLine, dttes[id],
                    "<infUnidTransp>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, dttes[id],
                    "<infUnidTransp>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
