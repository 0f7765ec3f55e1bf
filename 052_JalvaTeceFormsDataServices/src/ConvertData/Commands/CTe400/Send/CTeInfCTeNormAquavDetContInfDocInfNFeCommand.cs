/*
 * Emits one <infNFe> element from the first line of Data, with column 1 as a required chave tag
 * and column 2 as an optional unidRat tag. A missing column, or any other exception while the tags
 * are added, is passed to Engine.CreateError with NumberLine and the <infNFe> context. The finally
 * block closes the element either way, so a bad record leaves a balanced, possibly empty element
 * in the builder.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class
        CTeInfCTeNormAquavDetContInfDocInfNFeCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column positions in the split line; index 0 is not read here.
        /// </summary>
        private static readonly int chave = 1;
        private static readonly int unidRat = 2;

        public CTeInfCTeNormAquavDetContInfDocInfNFeCommand(string data) : base(data)
        {
        }

        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                sb.Append("<infNFe>");
                // Only the first line of Data is split, and this runs before the try, so an
                // exception on this line is not turned into a TransformError.
                var readLine = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chave", readLine[chave], sb, ConhecimentoAquavDetContInfDocInfNFe, "<infNFe>");
                    AddOptionalTag("unidRat", readLine[unidRat], sb);
                }
                catch (IndexOutOfRangeException exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetContInfDocInfNFe, "<infNFe>",
                        "", "Falta Campos", exception.Message));
                }
                catch (Exception exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAquavDetContInfDocInfNFe, "<infNFe>",
                        "", "Problema não identificado", exception.Message));
                }
                finally
                {
                    sb.Append("</infNFe>");
                }
            }
        }
    }
}
