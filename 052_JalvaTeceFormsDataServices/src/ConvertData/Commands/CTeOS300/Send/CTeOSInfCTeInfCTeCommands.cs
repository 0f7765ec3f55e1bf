/*
 * Converts delimited records for the complement, annulment and duplicate parts of a CTe-OS 3.00
 * document into XML appended to a StringBuilder passed to each command. Each command reads fixed
 * field positions from index 1 of its Data record and sends field errors caught in its try block
 * to Engine.CreateError rather than rethrowing them.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    /// <summary>
    /// Reads only the first line of Data and maps field 1 to chCTe inside infCteComp. If Data is
    /// empty, ReadLine returns null outside the try and the exception reaches the caller.
    /// </summary>
    public class CTeOSInfCTeInfCTeCompCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int chCTe = 1;

        public CTeOSInfCTeInfCTeCompCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<infCteComp>");
                string[] items = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chCTe", items[chCTe], sb, ConhecimentoInfCteComp, "<infCTeComp>");
                }
                catch (System.IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCteComp, "<infCTeComp>", "", "Falta Campos", ex.Message));
                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCteComp, "<infCTeComp>", "", "Problema não identificado", ex.Message));
                }
                // Runs after the try completes or either catch handles an error, so a one-part
                // record still yields an infCteComp element with no chCTe.
                sb.Append("</infCteComp>");
            }
        }
    }

    /// <summary>
    /// Needs three parts for chCte and dEmi. The closing tag is in finally, so it is appended even
    /// when dEmi is missing and chCte was already written.
    /// </summary>
    public class CTeOSInfCTeInfCTeAnuCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int chCte = 1;
        private static readonly int dEmi = 2;

        public CTeOSInfCTeInfCTeAnuCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<infCteAnu>");
                string[] items = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chCte", items[chCte], sb, ConhecimentoInfCteAnu, "<infCteAnu>");
                    AddTag("dEmi", items[dEmi], sb, ConhecimentoInfCteAnu, "<infCteAnu>");
                }
                catch (System.IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCteAnu, "<infCteAnu>", "", "Falta Campos", ex.Message));
                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCteAnu, "<infCteAnu>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</infCteAnu>");
                }
            }
        }
    }

    /// <summary>
    /// Writes nDup, dVenc and vDup as bare elements; the dup label appears only in error reports,
    /// and this command writes no dup tag. All three values are optional, yet the record must split
    /// into four parts or Falta Campos is logged.
    /// </summary>
    public class CTeOSInfCTeInfCTeNormCobrDupCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        private static readonly int nDup = 1;
        private static readonly int dVenc = 2;
        private static readonly int vDup = 3;

        public CTeOSInfCTeInfCTeNormCobrDupCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] items = Data.Split(Separator);
            try
            {
                AddOptionalTag("nDup", items[nDup], sb);
                AddOptionalTag("dVenc", items[dVenc], sb);
                AddOptionalTag("vDup", items[vDup], sb);
            }
            catch (System.IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormCobrDup, "<dup>", "", "Falta Campos", ex.Message));
            }
            catch (System.Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNormCobrDup, "<dup>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
