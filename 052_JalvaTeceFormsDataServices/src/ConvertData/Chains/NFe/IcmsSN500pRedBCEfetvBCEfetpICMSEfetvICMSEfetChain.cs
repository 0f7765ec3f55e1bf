/*
 * Validates one numeric field of a group of four values read from a text line. The instance tagged
 * pRedBCEfet also requires pRedBCEfet, vBCEfet, pICMSEfet and vICMSEfet to be given together or
 * all left blank. The test reads the first four entries and raises one error through
 * command.Engine. The line then goes to the inherited Verify, and any exception is recorded as a
 * TransformError instead of propagating.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class IcmsSN500pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain : NumericDecimalPlacesChain, IVerifyChain
    {
        public IcmsSN500pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {
        }

        public IcmsSN500pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {
        }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Instances for the other three tags skip the group test.
                if (Tag == "pRedBCEfet")
                {
                    if (line.Count > 0)
                    {
                        var linha = line.Take(4).ToList();
                        // Fails when the line has one to three entries, or when some but not all
                        // of the first four are null or whitespace. For example, ["10.00",
                        // "100.00", "", "18.00"] fails, while four blanks or four values pass.
                        if ((linha.Count > 0 && linha.Count < 4) 
                            || ((!linha.All(string.IsNullOrWhiteSpace) && linha.Any(string.IsNullOrWhiteSpace))))
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "pRedBCEfet",
                                $"Os campos pRedBCEfet, vBCEfet, pICMSEfet e vICMSEfet devem aparecer em conjunto ou não serem informados."));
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
