/*
 * Validates one numeric field of the pRedBCEfet, vBCEfet, pICMSEfet and vICMSEfet group. The
 * instance tagged pRedBCEfet first checks the group as a whole, then the field goes to the
 * inherited Verify. A line with one to three entries gets a single group error. With four or more,
 * the inherited Empty property records whether the first four are all empty; if they are not, each
 * empty entry is reported by name. Index failures are reported with extra diagnostics, while other
 * exceptions carry only their message.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class IcmsStPRedBCEfetVBCEfetPICMSEfetVICMSEfetChain : NumericDecimalPlacesChain, IVerifyChain
    {
        /// <summary>
        /// Used only as arguments to the error messages below. The seven-argument constructor
        /// copies max and decimalPlaces and sets _zero to true, which picks msgNumericDecimal.
        /// </summary>
        private int _max;
        private int _decimalPlaces;
        private bool _zero;

        public IcmsStPRedBCEfetVBCEfetPICMSEfetVICMSEfetChain(IVerifyChain next, string id, string group, string tag,
            bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = true;
        }

        /// <summary>
        /// This overload only forwards its arguments, including the variable-length settings, to
        /// the base constructor.
        /// </summary>
        public IcmsStPRedBCEfetVBCEfetPICMSEfetVICMSEfetChain(IVerifyChain next, string id, string group, string tag,
            bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits,
            int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght,
                maxIntegerDigits, minDecimalDigits)
        {
        }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Other tags skip the group check and go straight to Verify.
                if (Tag == "pRedBCEfet")
                {
                    if (line.Count > 0)
                    {
                        // Fewer than four entries produce one error whose tag text lists all four
                        // field names.
                        if (line.Count < 4)
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, string.Join(" ", Tag, "vBCEfet pICMSEfet vICMSEfet"), "Os campos vpRedBCEfet, vBCEfet, pICMSEfet e vICMSEfet devem aparecer em conjunto ou não serem informados."));
                        }
                        else
                        {
                            // IsNullOrEmpty is used here, so whitespace-only entries count as
                            // filled and are not reported in this block.
                            Empty = string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1]) &&
                                    string.IsNullOrEmpty(line[2]) && string.IsNullOrEmpty(line[3]);
                            if (!(Empty))
                            {
                                // Each missing entry is reported separately. For example,
                                // ["10.00", "", "18.00", ""] reports vBCEfet and vICMSEfet.
                                if (string.IsNullOrEmpty(line[0]))
                                {
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo,
                                        "pRedBCEfet",
                                        string.Format(_zero
                                            ? ChainsConstants.msgNumericDecimal
                                            : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces,
                                            line[0])));
                                }

                                if (string.IsNullOrEmpty(line[1]))
                                {
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo,
                                        "vBCEfet",
                                        string.Format(_zero
                                            ? ChainsConstants.msgNumericDecimal
                                            : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces,
                                            line[1]
                                        )));
                                }

                                if (string.IsNullOrEmpty(line[2]))
                                {
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo,
                                        "pICMSEfet",
                                        string.Format(_zero
                                            ? ChainsConstants.msgNumericDecimal
                                            : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces,
                                            line[2]
                                        )));
                                }

                                if (string.IsNullOrEmpty(line[3]))
                                {
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo,
                                        "vICMSEfet",
                                        string.Format(_zero
                                            ? ChainsConstants.msgNumericDecimal
                                            : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces,
                                            line[3]
                                        )));
                                }
                            }
                        }
                    }
                    else
                    {
                        // A line with no entries is treated as an absent group.
                        Empty = true;
                    }
                }

                // Runs after the group check whatever its outcome, so the field's own format is
                // still checked.
                Verify(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // The detail text concatenates the exception message, the comma-joined line, the
                // stack trace, the current directory and the executing assembly's full name.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                    string.Format(ChainsConstants.msgFieldMissed),
                    "Erro Chain - Linha: " + ex.Message + " - " + string.Join(",", line) + " - " + ex.StackTrace +
                    " - Diretório: " + Environment.CurrentDirectory + " - Dll: " +
                    System.Reflection.Assembly.GetExecutingAssembly().FullName));
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                    string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
