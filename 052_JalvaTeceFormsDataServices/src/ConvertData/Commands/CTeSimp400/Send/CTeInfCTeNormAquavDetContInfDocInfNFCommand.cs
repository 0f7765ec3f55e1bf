/*
 * Writes a complete <infNF> element from the first line of the record data. It holds two required
 * tags, serie and nDoc, followed by an optional unidRat. Failures are reported to the engine
 * rather than thrown. The finally closes the element either way.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAquavDetContInfDocInfNFCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line, and index 0 is not read.
        /// </summary>
        private static readonly Int32 serie = 1;

        private static readonly Int32 nDoc = 2;

        private static readonly Int32 unidRat = 3;

        public CTeInfCTeNormAquavDetContInfDocInfNFCommand(String data) : base(data)
        {
        }


        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var strReader = new StringReader(Data))
            {
                sb.Append("<infNF>");
                String[] fields = strReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("serie", fields[serie], sb, ConhecimentoAquavDetContInfDocInfNF, "<infNF>");
                    AddTag("nDoc", fields[nDoc], sb, ConhecimentoAquavDetContInfDocInfNF, "<infNF>");
                    // unidRat is optional, but its index must still exist. With three fields,
                    // serie and nDoc are written and fields[3] then throws, so "Falta Campos" is
                    // reported even though only the optional value is absent.
                    AddOptionalTag("unidRat", fields[unidRat], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAquavDetContInfDocInfNF, "<infNF>", "",
                            "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAquavDetContInfDocInfNF, "<infNF>", "",
                            "Problema não identificado", e.Message));
                }
                finally
                {
                    // This runs after success or after either catch, so </infNF> is written even
                    // when the line was short.
                    sb.Append("</infNF>");
                }
            }
        }

        #endregion
    }
}
