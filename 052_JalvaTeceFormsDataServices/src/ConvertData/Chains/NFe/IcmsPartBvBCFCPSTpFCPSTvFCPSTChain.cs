/*
 * Checks one numeric field of an ICMS group taken from a text line. The instance tagged vBCFCPST
 * first requires vBCFCPST, pFCPST and vFCPST to be all present or all blank, judged from the first
 * three entries. A single group error is raised, and the inherited Verify then runs on the line
 * regardless. Index errors and other exceptions become TransformError entries.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    class IcmsPartBvBCFCPSTpFCPSTvFCPSTChain : NumericDecimalPlacesChain, IVerifyChain
    {
        public IcmsPartBvBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {
        }

        public IcmsPartBvBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {
        }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Only the vBCFCPST instance performs the group test.
                if (Tag == "vBCFCPST")
                {
                    if (line.Count > 0)
                    {
                        var linha = line.Take(3).ToList();
                        // A line of one or two entries, or a mix of blank and filled values among
                        // the first three, triggers the error. For example, ["", "5.00", "0.10"]
                        // fails and ["", "", ""] passes.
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
