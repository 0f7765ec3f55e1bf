/*
 * Finishes an infUnidTransp element: only the first line of the data is read, field 3 is passed to
 * AddOptionalTag as qtdRat, and </infUnidTransp> is appended in a finally block; the opening tag
 * comes from CTeDetInfUnidTranspNFeHeaderCommand. Errors inside the try are recorded through
 * Engine.CreateError and not rethrown.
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
    public class CTeDetInfUnidTranspNFeFooterCommand
        : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        
        private static readonly int qtdRat = 3;

        public CTeDetInfUnidTranspNFeFooterCommand(string data) : base(data)
        {
        }

        
        public new void Execute(StringBuilder sb)
        {
            
            using (StringReader sr = new StringReader(Data))
            {
                // ReadLine stops at the first line break, so extra lines in the data are ignored;
                // on empty data it returns null and Split throws outside the try, skipping both
                // the error record and the end tag.
                String[] split = sr.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    AddOptionalTag("qtdRat",split[qtdRat], sb);

                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTransp
                                        , "<infUnidTransp>", "", "Falta Campos", e.Message));
                }

                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidTransp
                                        , "<infUnidTransp>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</infUnidTransp>");

                }
            }
        }
    }
}
