/*
 * Writes one complete <lacUnidTransp> seal element with its nLacre number from position 1 of the
 * record. Both tags are written here, so the command stands alone and belongs inside an open
 * <infUnidTransp> element, between that group's header and footer commands.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int nLacre = 1;

        public CTeInfCTeNormInfDocInfUnidTranspLacUnidTranspCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // The opening tag precedes the try and the closing tag is in finally, so the pair is
            // balanced on success and after every caught error.
            sb.Append("<lacUnidTransp>");
            string[] fields = this.Data.Split(new char[] { Separator });
            try
            {
                AddTag("nLacre", fields[nLacre], sb, fields[id], "<lacUnidTransp>");
            }
            catch (IndexOutOfRangeException e)
            {
                // A record holding only field 0 lands here; fields[id] still exists because Split
                // returns at least one element.
                Engine.CreateError(new TransformError(base.NumberLine, fields[id], "<lacUnidTransp>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, fields[id], "<lacUnidTransp>", "", "Problema não identificado", e.Message));
            }
            finally
            {
                sb.Append("</lacUnidTransp>");
            }
        }

    }
}
