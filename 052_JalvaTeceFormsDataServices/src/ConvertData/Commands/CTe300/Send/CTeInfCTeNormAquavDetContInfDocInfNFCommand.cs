/*
 * Turns one text record into an <infNF> element. The first line of Data is split on Separator;
 * field 1 becomes the required serie tag, field 2 the required nDoc tag and field 3 the optional
 * unidRat tag. Any failure while adding tags is recorded through Engine.CreateError with the
 * current line number instead of being thrown. The finally block still closes the element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAquavDetContInfDocInfNFCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split record; position 0 is never read by this command.
        /// </summary>
        private static readonly int serie = 1;
        private static readonly int nDoc = 2;
        private static readonly int unidRat = 3;


        public CTeInfCTeNormAquavDetContInfDocInfNFCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                sb.Append("<infNF>");
                string[] array = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("serie", array[serie], sb, ConhecimentoAquavDetContInfDocInfNF, "<infNF>");
                    AddTag("nDoc", array[nDoc], sb, ConhecimentoAquavDetContInfDocInfNF, "<infNF>");
                    AddOptionalTag("unidRat", array[unidRat], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: a record with only three fields has indexes 0 to 2. The serie and
                    // nDoc tags are written, then array[3] throws and this 'Falta Campos' error is
                    // logged. The finally block still appends </infNF>.
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAquavDetContInfDocInfNF, "<infNF>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAquavDetContInfDocInfNF, "<infNF>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</infNF>");
                }
            }
        }
    }
}
