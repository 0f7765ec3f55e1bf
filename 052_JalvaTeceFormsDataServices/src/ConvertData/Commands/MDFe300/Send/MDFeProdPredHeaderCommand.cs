/*
 * Opens a <prodPred> element and writes tpCarga and xProd from the first line of the command data.
 * cEAN and NCM are added only when the line is long enough to hold them. Errors are labelled with
 * the inherited ManifestoProdPred value rather than a field of the line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeProdPredHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int tpCarga = 1;

        private static readonly int xProd = 2;

        private static readonly int cEAN = 3;

        private static readonly int NCM = 4;


        public MDFeProdPredHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<prodPred>");
            using (StringReader stringReader = new StringReader(Data))
            {
                // Only the first line of Data is split; any later lines are ignored.
                string[] array = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("tpCarga", array[tpCarga], sb, ManifestoProdPred, "<prodPred>");
                    AddTag("xProd", array[xProd], sb, ManifestoProdPred, "<prodPred>");
                    // Count() > 3 means index 3 exists. A three-field line writes just tpCarga and
                    // xProd without raising a missing-fields error, and a four-field line adds
                    // cEAN but not NCM.
                    if (array.Count() > 3)
                    {
                        AddOptionalTag("cEAN", array[cEAN], sb);
                    }

                    if (array.Count() > 4)
                    {
                        AddOptionalTag("NCM", array[NCM], sb);
                    }
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoProdPred, "<prodPred>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex2)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoProdPred, "<prodPred>", "", "Problema não identificado", ex2.Message));
                }
            }
        }
    }
}
