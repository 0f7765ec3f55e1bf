/*
 * Checks that the vBCFCP, pFCP and vFCP entries are all present and filled or all blank, then
 * delegates to the inherited Verify. Only the instance tagged vBCFCP does the group check, over
 * the first three entries of line; the rest go straight to Verify. Group errors are written to
 * command.Engine and Verify runs regardless.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class Icms70vBCFCPpFCPvFCPChain : NumericDecimalPlacesChain, IVerifyChain
    {
        public Icms70vBCFCPpFCPvFCPChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces) { }

        public Icms70vBCFCPpFCPvFCPChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits) { }


        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                if (Tag == "vBCFCP" && line.Count > 0)
                {
                    var dadosGrupo = line.Take(3).ToList();

                    // A non-empty line gives Count 1 or 2 here, so any line shorter than three
                    // entries is reported.
                    if (dadosGrupo.Count > 0 && dadosGrupo.Count < 3)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vBCFCP", $"Os campos vBCFCP, pFCP e vFCP devem aparecer em conjunto ou não serem informados."));
                    }
                    else if (!dadosGrupo.All(string.IsNullOrWhiteSpace) && dadosGrupo.Any(x => string.IsNullOrWhiteSpace(x)))
                    {
                        // With three entries, a partial fill such as 30.00, blank, 0.60 is
                        // reported; all blank or all filled pass.
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vBCFCP", $"Os campos vBCFCP, pFCP e vFCP devem aparecer em conjunto ou não serem informados."));
                    }
                }

                // Runs for every Tag, after any group error.
                Verify(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Missing entries surface as ArgumentOutOfRangeException and are reported as a
                // missing field with the exception message.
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
