/*
 * Enforces that the vBCFCPST, pFCPST and vFCPST entries appear together or not at all, then hands
 * the line to the inherited Verify. The check runs only in the instance whose Tag is vBCFCPST and
 * reads the first three entries of line; other tags skip to Verify. A group error goes to
 * command.Engine without stopping Verify.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class Icms70vBCFCPSTpFCPSTvFCPSTChain : NumericDecimalPlacesChain, IVerifyChain
    {
        public Icms70vBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces) { }

        public Icms70vBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits) { }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                if (Tag == "vBCFCPST" && line.Count > 0)
                {
                    var dadosGrupo = line.Take(3).ToList();

                    // With a non-empty line Count is 1 or 2 here, so a line of one or two entries,
                    // blank or not, is reported.
                    if (dadosGrupo.Count > 0 && dadosGrupo.Count < 3)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vBCFCPST", $"Os campos vBCFCPST, pFCPST e vFCPST devem aparecer em conjunto ou não serem informados."));
                    }
                    else if (!dadosGrupo.All(string.IsNullOrWhiteSpace) && dadosGrupo.Any(x => string.IsNullOrWhiteSpace(x)))
                    {
                        // Exactly three entries with some blank and some filled, such as 50.00,
                        // blank, 1.00, are reported; all blank or all filled pass.
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vBCFCPST", $"Os campos vBCFCPST, pFCPST e vFCPST devem aparecer em conjunto ou não serem informados."));
                    }
                }

                // Reached after the group check for every Tag, so field errors are still
                // collected.
                Verify(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // An index past the end of line is reported as a missing field; any other
                // exception becomes an unidentified problem.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                    string.Format(ChainsConstants.msgFieldMissed), ex.Message));
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                    string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
