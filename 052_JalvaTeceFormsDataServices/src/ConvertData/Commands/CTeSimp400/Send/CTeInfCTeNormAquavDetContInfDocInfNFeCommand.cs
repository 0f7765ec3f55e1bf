/*
 * Writes a complete <infNFe> element from the first line of the record data, with a required chave
 * followed by an optional unidRat. Index and other exceptions are reported to the engine rather
 * than thrown. A finally writes the closing tag, so the element stays balanced after an error.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class
        CTeInfCTeNormAquavDetContInfDocInfNFeCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line, and index 0 is not read.
        /// </summary>
        private static readonly Int32 chave = 1;

        private static readonly Int32 unidRat = 2;

        public CTeInfCTeNormAquavDetContInfDocInfNFeCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var strReader = new StringReader(Data))
            {
                sb.Append("<infNFe>");
                String[] fields = strReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chave", fields[chave], sb, ConhecimentoAquavDetContInfDocInfNFe, "<infNFe>");
                    // The optional value still needs its position in the array. A line with two
                    // fields writes chave, then fields[2] throws and "Falta Campos" is recorded.
                    AddOptionalTag("unidRat", fields[unidRat], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAquavDetContInfDocInfNFe, "<infNFe>", "",
                            "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAquavDetContInfDocInfNFe, "<infNFe>", "",
                            "Problema não identificado", e.Message));
                }
                finally
                {
                    // Appended after success or after either catch, so the element is always
                    // closed once the try is entered.
                    sb.Append("</infNFe>");
                }
            }
        }

        #endregion
    }
}
