/*
 * Opens <infOutros> and fills it from the first line of Data, split on Separator. tpDoc is
 * required through AddTag, and descOutros, nDoc, dEmi, vDocFisc and dPrev go through
 * AddOptionalTag with only their name and value. The element is not closed here, so nested content
 * can follow inside it. A missing column stops at the first absent index: the fields before it
 * stay in the output and the failure is logged through Engine.CreateError.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfDocInfOutrosHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Fields
        /// <summary>
        /// Field positions 1 to 6 in the split line; a line needs at least seven parts, counting
        /// column 0, to avoid an index error.
        /// </summary>
        private static readonly int tpDoc = 1;
        private static readonly int descOutros = 2;
        private static readonly int nDoc = 3;
        private static readonly int dEmi = 4;
        private static readonly int vDocFisc = 5;
        private static readonly int dPrev = 6;
        #endregion
        public CTeInfCTeNormInfDocInfOutrosHeaderCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                var linha1 = stringReader.ReadLine().Split(Separator);
                try
                {
                    // The opening tag is the first statement in the try and runs before any
                    // indexing, so it is written even for a one-column line. Example: with five
                    // columns, tpDoc through dEmi are written, then linha1[5] throws and vDocFisc
                    // and dPrev are absent.
                    sb.Append("<infOutros>");
                    AddTag("tpDoc", linha1[tpDoc], sb, ConhecimentoInfDocInfOutros, "<infOutros>");
                    AddOptionalTag("descOutros",  linha1[descOutros], sb);
                    AddOptionalTag("nDoc",  linha1[nDoc], sb);
                    AddOptionalTag("dEmi",  linha1[dEmi], sb);
                    AddOptionalTag("vDocFisc",  linha1[vDocFisc], sb);
                    AddOptionalTag("dPrev",  linha1[dPrev], sb);
               }
                //Verificação de erro por falta de campos
                catch (IndexOutOfRangeException ie)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfDocInfOutros, "<infOutros>", "", "Falta Campos", ie.Message));
                }
                //Verificação de erro caso não caia em nenhum dos erros anteriores
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfDocInfOutros, "<infOutros>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
