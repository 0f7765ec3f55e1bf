/*
 * Validates one numeric field of an ICMS group parsed from a text line. The instance whose tag is
 * vBCFCPST also enforces that vBCFCPST, pFCPST and vFCPST come together or not at all. Only the
 * first three entries are inspected, and one error is recorded through command.Engine. The line is
 * then passed to the inherited Verify in every case, and exceptions are turned into TransformError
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
    public class IcmsSN201vBCFCPSTpFCPSTvFCPSTChain : NumericDecimalPlacesChain, IVerifyChain
    {
        public IcmsSN201vBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {
        }

        public IcmsSN201vBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {
        }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Other tags bypass the group test and are only verified.
                if (Tag == "vBCFCPST")
                {
                    if (line.Count > 0)
                    {
                        var linha = line.Take(3).ToList();
                        // Take(3) keeps at most three entries, so extra entries are ignored. Fewer
                        // than three, or a partial fill such as ["1.00", " ", "0.02"], raises the
                        // error; all blank or all filled does not.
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
