/*
 * Adds the optional VTotTrib and InfAdFisco values from one text record to the shared
 * StringBuilder. It opens no group of its own, so the values land inside whatever element the
 * preceding commands left open. Errors are reported to Engine under the record name, with
 * NumberLine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpInfAdFiscoCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is not read.
        /// </summary>
        private static readonly int vTotTrib = 1;
        private static readonly int infAdFisco = 2;

        public CTeImpInfAdFiscoCommand(string data)
                   : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var line = string.Empty;
            using (var sr = new StringReader(Data))
            {
                line = sr.ReadLine();
                var items = line.Split(Separator);
                try
                {
                    // Both calls pass the array and an index rather than items[i]. Any
                    // out-of-range check is therefore done by the helper, not by an indexer here.
                    AddOptionalTag(Tag.VTotTrib, items, vTotTrib, sb);
                    AddOptionalTag(Tag.InfAdFisco, items, infAdFisco, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // The error names the InfAdFisco tag as context, although this command never
                    // writes that tag itself.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImp, OpenTag.ConhecimentoInfAdFiscoTag, "", "Falta Campos",
                            ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImp, OpenTag.ConhecimentoInfAdFiscoTag, "", "Problema não identificado",
                            ex.Message));
                }
            }
        }
    }
}
