/*
 * Checks a numeric field of an ICMS group from a parsed text line. The vBCFCPST instance adds a
 * rule that vBCFCPST, pFCPST and vFCPST are either all supplied or all blank. The rule is tested
 * on the first three entries and yields at most one error per call. The inherited Verify runs
 * afterwards in all cases, and caught exceptions are stored as TransformError entries on
 * command.Engine.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class IcmsSN202vBCFCPSTpFCPSTvFCPSTChain : NumericDecimalPlacesChain, IVerifyChain
    {
        public IcmsSN202vBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {
        }

        public IcmsSN202vBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {
        }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // The group rule applies only when this instance's tag is vBCFCPST.
                if (Tag == "vBCFCPST")
                {
                    if (line.Count > 0)
                    {
                        var linha = line.Take(3).ToList();
                        // Raises the error for a line of one or two entries, or when the first
                        // three mix null or whitespace with values. For example, ["3.00", "2.00",
                        // ""] fails.
                        if ((linha.Count > 0 && linha.Count < 3) 
                            || ((!linha.All(string.IsNullOrWhiteSpace) && linha.Any(string.IsNullOrWhiteSpace))))
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vBCFCPST", "Os campos vBCFCPST, pFCPST e vFCPST devem aparecer em conjunto ou não serem informados."));
                        }
                    }
                }

                Verify(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), ex.Message));
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
