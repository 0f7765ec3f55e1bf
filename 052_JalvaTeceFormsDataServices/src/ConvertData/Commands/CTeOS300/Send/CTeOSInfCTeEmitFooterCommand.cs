/*
 * Finishes the emit element. It may add CRT from field 6 of a record split on Separator, and its
 * finally block appends the end tag that CTeOSInfCTeEmitHeaderCommand leaves open.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSInfCTeEmitFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public static readonly int CRT = 6;

        public CTeOSInfCTeEmitFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var campos = Data.Split(Separator);

            try
            {
                // Unlike the other optional tags, this overload receives the whole array and the
                // index instead of the field value. The field is therefore looked up inside
                // AddOptionalTag, not indexed here.
                AddOptionalTag("CRT", campos, CRT, sb);
            }
            catch (IndexOutOfRangeException err)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "", "Falta Campos",
                    err.Message));
            }
            catch (Exception err)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoEmit, "<emit>", "",
                    "Problema não identificado", err.Message));
            }
            finally
            {
                sb.Append("</emit>");
            }
        }
    }
}
