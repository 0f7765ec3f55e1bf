/*
 * Requires the vBCFCPSTRet, pFCPSTRet and vFCPSTRet entries to be all filled or all blank, then
 * passes the line to the inherited Verify. Only the instance tagged vBCFCPSTRet runs the group
 * check on the first three entries of line; other tags go straight to Verify. A group error is
 * written to command.Engine and Verify still runs afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class Icms60vBCFCPSTRetpFCPSTRetvFCPSTRetChain : NumericDecimalPlacesChain, IVerifyChain
    {
        public Icms60vBCFCPSTRetpFCPSTRetvFCPSTRetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces) { }

        public Icms60vBCFCPSTRetpFCPSTRetvFCPSTRetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits) { }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                if (Tag == "vBCFCPSTRet" && line.Count > 0)
                {
                    var dadosGrupo = line.Take(3).ToList();

                    // Because line.Count > 0, Count here is 1 or 2, so any line shorter than three
                    // entries is rejected, even a single blank one.
                    if (dadosGrupo.Count > 0 && dadosGrupo.Count < 3)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vBCFCPSTRet", $"Os campos vBCFCPSTRet, pFCPSTRet e vFCPSTRet devem aparecer em conjunto ou não serem informados."));
                    }
                    else if (!dadosGrupo.All(string.IsNullOrWhiteSpace) && dadosGrupo.Any(x => string.IsNullOrWhiteSpace(x)))
                    {
                        // Reached only with exactly three entries: a mix such as 100.00, blank,
                        // 2.00 is rejected, while all blank or all filled passes.
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vBCFCPSTRet", $"Os campos vBCFCPSTRet, pFCPSTRet e vFCPSTRet devem aparecer em conjunto ou não serem informados."));
                    }
                }

                // Runs for every Tag, whether or not a group error was reported.
                Verify(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Exceptions from the check or Verify become errors instead of stopping the
                // conversion; an out-of-range index is reported as a missing field.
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
