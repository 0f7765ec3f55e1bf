/*
 * Validates one numeric field of an ICMS group read from a text line. The instance tagged vBCFCPST
 * also checks that vBCFCPST, pFCPST and vFCPST are given together or all left blank. That group
 * check looks only at the first three entries and reports one error through command.Engine. The
 * line then goes to the inherited Verify whatever the outcome. Exceptions are caught and recorded
 * as TransformError entries instead of propagating.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class Icms90BvBCFCPSTpFCPSTvFCPSTChain : NumericDecimalPlacesChain, IVerifyChain
    {
        public Icms90BvBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {
        }

        public Icms90BvBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {
        }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Instances for the other tags skip straight to Verify.
                if (Tag == "vBCFCPST")
                {
                    if (line.Count > 0)
                    {
                        var linha = line.Take(3).ToList();
                        // Fails when the line has only one or two entries, or when some but not
                        // all of the first three are null or whitespace. For example, ["10.00",
                        // "", "0.20"] fails, while three blanks or three filled values pass.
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
