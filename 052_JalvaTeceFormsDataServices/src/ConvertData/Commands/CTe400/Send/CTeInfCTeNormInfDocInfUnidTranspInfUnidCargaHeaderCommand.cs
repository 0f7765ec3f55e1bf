/*
 * Opens an infUnidCarga element and writes the required tpUnidCarga and idUnidCarga from fields 1
 * and 2, passing field 0 as the record code to AddTag. The element is left open, and the footer
 * command writes qtdRat and the closing tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private readonly static int id = 0;
        private readonly static int tpUnidCarga = 1;
        private readonly static int idUnidCarga = 2;

        public CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // This is appended before the split and the try, so the opening tag is written even
            // when fields are missing.
            sb.Append("<infUnidCarga>");
            string[] dttes = Data.Split(Separator);
            try
            {
                AddTag("tpUnidCarga", dttes[tpUnidCarga], sb, dttes[id],
                    "<infUnidCarga>");
                AddTag("idUnidCarga", dttes[idUnidCarga], sb, dttes[id],
                    "<infUnidCarga>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // If field 1 is missing, neither tag is written. If only field 2 is missing,
                // tpUnidCarga is written first.
                Engine.CreateError(new TransformError(NumberLine, dttes[id],
                    "<infUnidCarga>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, dttes[id],
                    "<infUnidCarga>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
