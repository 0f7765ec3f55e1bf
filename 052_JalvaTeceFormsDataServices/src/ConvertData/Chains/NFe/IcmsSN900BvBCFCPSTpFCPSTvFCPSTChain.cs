/*
 * Checks one numeric field of an ICMS group taken from a text line. The instance tagged vBCFCPST
 * also insists that the three related entries at the start of the line are either all filled or
 * all blank. One error is recorded through command.Engine when that rule is broken. The line is
 * then handed to the inherited Verify in every case, and exceptions are turned into TransformError
 * entries.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class IcmsSN900BvBCFCPSTpFCPSTvFCPSTChain : NumericDecimalPlacesChain, IVerifyChain
    {
        public IcmsSN900BvBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {
        }

        public IcmsSN900BvBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {
        }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Only the vBCFCPST instance performs the group test; the others go straight to
                // Verify.
                if (Tag == "vBCFCPST")
                {
                    if (line.Count > 0)
                    {
                        var linha = line.Take(3).ToList();
                        // Take(3) limits the test to the first three entries. One or two entries,
                        // or a partial fill such as ["", "2.00", "0.04"], raises the error.
                        if ((linha.Count > 0 && linha.Count < 3) 
                            || ((!linha.All(string.IsNullOrWhiteSpace) && linha.Any(string.IsNullOrWhiteSpace))))
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vBCFCPSTvBCFCPST", "Os campos vBCFCPSTRet, pFCPST e vFCPST devem aparecer em conjunto ou não serem informados."));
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
