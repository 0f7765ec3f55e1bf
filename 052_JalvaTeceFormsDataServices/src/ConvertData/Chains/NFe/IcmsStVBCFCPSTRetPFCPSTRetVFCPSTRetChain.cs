/*
 * Validates one numeric field of the vBCFCPSTRet, pFCPSTRet and vFCPSTRet group. The instance
 * tagged vBCFCPSTRet also requires the three to be given together or all left blank, judged from
 * the first three entries, and then hands the line to the inherited Verify. Index failures are
 * reported with the line, stack trace, working directory and assembly name; other exceptions are
 * reported only with their message.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain : NumericDecimalPlacesChain, IVerifyChain
    {
        private int _max;
        private int _decimalPlaces;
        private bool _zero;

        public IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = true;
        }

        public IcmsStVBCFCPSTRetPFCPSTRetVFCPSTRetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {
        }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                if (Tag == "vBCFCPSTRet")
                {
                    if (line.Count > 0)
                    {
                        var linha = line.Take(3).ToList();
                        // Flags a line with one or two entries, or one where the first three mix
                        // blank and filled values.
                        if ((linha.Count > 0 && linha.Count < 3)
                            || ((!linha.All(string.IsNullOrWhiteSpace) && linha.Any(string.IsNullOrWhiteSpace))))
                        {
                            // A line holding one blank entry is let through, so [" "] raises
                            // nothing. By contrast, ["5.00"] and ["", "1.00"] still raise the
                            // group error.
                            if (linha.Count != 1 || !string.IsNullOrWhiteSpace(line[0]))
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo,
                                    "vBCFCPSTRet", "Os campos vBCFCPSTRet, pFCPSTRet e vFCPSTRet devem aparecer em conjunto ou não serem informados."));
                        }
                    }
                }

                Verify(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Same diagnostic detail as the other group chains: exception message,
                // comma-joined line, stack trace, current directory and assembly full name.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), "Erro Chain - Linha: " + ex.Message + " - " + string.Join(",", line) + " - " + ex.StackTrace + " - Diretório: " + Environment.CurrentDirectory + " - Dll: " + System.Reflection.Assembly.GetExecutingAssembly().FullName));                
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
