/*
 * Finishes an infUnidCarga element by reading only the first line of the data, passing field 3 as
 * qtdRat to AddOptionalTag and appending </infUnidCarga> in a finally block. Fields 0 to 2 of that
 * line are not read. Errors inside the try are recorded through Engine.CreateError against
 * ConhecimentoDetInfNFeInfUnidTranspInfUnidCarga and are not rethrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetInfUnidTranspInfUnidCargaNFeFooterCommand
        : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {

        private static readonly int qtdRat = 3;

        public CTeDetInfUnidTranspInfUnidCargaNFeFooterCommand(string data) : base(data)
        {
        }

        
        public new void Execute(StringBuilder sb)
        {
            
            using (StringReader sr = new StringReader(Data))
            {
                // Empty data makes ReadLine return null, so Split throws NullReferenceException
                // outside the try: nothing is recorded and the end tag is not appended.
                String[] split = sr.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    // The field is indexed here, so a three-field line throws
                    // IndexOutOfRangeException before AddOptionalTag runs; the error is recorded
                    // and the end tag still follows.
                    AddOptionalTag("qtdRat",split[qtdRat], sb);

                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTranspInfUnidCarga
                                        , "<infUnidCarga>", "", "Falta Campos", e.Message));
                }

                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTranspInfUnidCarga
                                        , "<infUnidCarga>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</infUnidCarga>");

                }
            }
        }
    }
}
