/*
 * Finishes an infUnidCarga element: it reads only the first line of the data, passes the split
 * fields and index 3 for qtdRat to AddOptionalTag, and appends </infUnidCarga> in a finally block.
 * The opening tag comes from an infUnidCarga header command, which does not close it. Errors
 * inside the try are recorded through Engine.CreateError and not rethrown.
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
    public class CTeDetInfInfUnidCargaNFeFooterCommand
        : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int qtdRat = 3;

        public CTeDetInfInfUnidCargaNFeFooterCommand(string data) : base(data)
        {
        }

        
        public new void Execute(StringBuilder sb)
        {
            
            using (StringReader sr = new StringReader(Data))
            {
                // On empty data ReadLine returns null and Split throws NullReferenceException
                // here, outside the try, so no error is recorded and the end tag is not appended.
                String[] split = sr.ReadLine().Split(AbstractTransformToXml.Separator);
                try
                {
                    AddOptionalTag("qtdRat",split, qtdRat, sb);

                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCarga
                                        , "<infUnidCarga>", "", "Falta Campos", e.Message));
                }

                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetInfNFeInfUnidCarga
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
