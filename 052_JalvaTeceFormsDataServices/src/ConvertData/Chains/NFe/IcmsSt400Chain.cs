/*
 * Validates the group vBCSTRet, pST and vICMSSTRet from a text line. The instance tagged vBCSTRet
 * requires at least three entries, reports each empty entry when the others are filled, and checks
 * the first entry's decimal format with its own private Verify. Whether all three were empty is
 * stored in the inherited Empty property. Every path outside the catch blocks ends in
 * ExecuteNextChain, so the rest of the chain still sees the line. Index and other exceptions are
 * recorded as TransformError entries on command.Engine.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class IcmsSt400Chain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Total digit limit used by Verify and as a message argument.
        /// </summary>
        private int _max;
        /// <summary>
        /// Exact count of digits required after the '.' separator.
        /// </summary>
        private int _decimalPlaces;
        /// <summary>
        /// When false, selects msgNumericDecimalZero and makes Verify reject a zero value. The only
        /// constructor sets it to true.
        /// </summary>
        private bool _zero;

        public IcmsSt400Chain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int
            decimalPlaces) : base(next, id, group, tag, empty)
        {
            _max = max;
            _decimalPlaces = decimalPlaces;
            _zero = true;
        }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Instances for other tags skip all checks and only pass the line on.
                if (Tag == "vBCSTRet")
                {
                    if (line.Count > 0)
                    {
                        var p1 = line[0];
                        // With one or two entries, a single error is raised whose tag text joins
                        // vBCSTRet with pST and vICMSSTRet.
                        if (line.Count < 3)
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, string.Join(" ", Tag, "pST vICMSSTRet"), "Os campos vBCSTRet, pST e vICMSSTRet devem aparecer em conjunto ou não serem informados."));
                        }
                        else
                        {
                            // IsNullOrEmpty is used here, so an entry holding only spaces counts
                            // as filled.
                            Empty = string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1]) && string.IsNullOrEmpty(line[2]);
                            if (!(Empty))
                            {
                                // When the group is partly filled, each empty entry gets its own
                                // error. For example, ["100.00", "", "12.00"] reports only pST.
                                if (string.IsNullOrEmpty(line[0]))
                                {
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vBCSTRet", string.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, line[0])));
                                }
                                if (string.IsNullOrEmpty(line[1]))
                                {
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "pST", string.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, line[1]
                                        )));
                                }
                                if (string.IsNullOrEmpty(line[2]))
                                {
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vICMSSTRet", string.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, line[2]
                                        )));
                                }
                            }
                            // The format check runs even when all three entries are empty. An
                            // empty p1 has no digits or separator, so Verify returns false when
                            // _max is at least _decimalPlaces. A null p1 makes ToCharArray throw,
                            // which lands in the general catch.
                            if (Verify(p1))
                            {
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, p1)));
                            }
                        }

                    }
                    else
                    {
                        // A line with no entries is treated as an absent group.
                        Empty = true;
                    }
                }

                ExecuteNextChain(line, command);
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
        #region Private Methods

        /// <summary>
        /// Verifica se o dado completo passado é um decimal válido.
        /// </summary>
        /// <param name="data">Informe o dado.</param>
        /// <returns>Resultado da verificação. True - O dado não é decimal; False - O dado é decimal.</returns>
        private bool Verify(string data)
        {
            // Walks the characters once, counting digits before and after the first '.'. A second
            // '.' sets the error, and any other character sets it and stops the scan, so "-1" or
            // "1,5" fail at once.
            var campoProcessar = data.ToCharArray();

            int totalDigitosDecimais = 0;
            int totalDigitosTotal = 0;
            int antesSeparador = 0;
            bool separador = false;
            bool error = false;

            foreach (var digito in campoProcessar)
            {

                if (!char.IsDigit(digito))
                {
                    if (digito == '.')
                    {
                        if (separador)
                        {
                            error = true;
                        }
                        else
                        {
                            separador = true;
                        }
                    }
                    else
                    {
                        error = true;
                        break;
                    }
                }
                else
                {
                    if (separador)
                    {
                        totalDigitosDecimais += 1;
                    }
                    else
                    {
                        antesSeparador += 1;
                    }
                    totalDigitosTotal += 1;
                }
            }

            if (!error)
            {
                // A separator with no digits after it, as in "12.", is rejected. When decimals
                // exist, their count must equal _decimalPlaces exactly, so with 2 places "1.5"
                // fails and "1.50" passes.
                if (totalDigitosDecimais == 0)
                {
                    if (separador)
                    {
                        error = true;
                    }
                }
                else if (totalDigitosDecimais != _decimalPlaces)
                {
                    error = true;
                }

                if (separador)
                {
                    // With a separator, the limit covers digits on both sides. For _max 15 and 2
                    // places, "1234567890123.45" has 15 digits and passes.
                    if (totalDigitosTotal > _max)
                    {
                        error = true;
                    }
                    else
                    {
                        // Rejects leading zeros by comparing the integer part with its parsed
                        // form. "0123.45" gives "0123", which parses to 123; the text "123" is
                        // shorter, so the value fails.
                        var digitosAntes = data.Substring(0, data.IndexOf("."));
                        long digitosAntesLimpo = Convert.ToInt64(digitosAntes);

                        if (digitosAntesLimpo.ToString().Length < digitosAntes.Length)
                        {
                            error = true;
                        }
                    }
                }
                else
                {
                    // Without a separator, the digits must fit in _max minus _decimalPlaces, which
                    // is at most 13 for 15 and 2. The same leading-zero test applies, so "007"
                    // fails.
                    if (totalDigitosTotal > _max - _decimalPlaces)
                    {
                        error = true;
                    }
                    else if (!string.IsNullOrWhiteSpace(data))
                    {
                        if (Convert.ToInt64(data).ToString().Length < data.Length)
                        {
                            error = true;
                        }
                    }
                }
                // Only when _zero is false does a value that parses to zero, such as "0.00", count
                // as an error.
                if (!_zero)
                {
                    if (!error)
                    {
                        if (Convert.ToDouble(data) == 0)
                        {
                            error = true;
                        }
                    }
                }
            }
            return error;
        }
        #endregion
    }
}
