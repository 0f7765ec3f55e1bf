/*
 * Validates the pair of fields vICMSDeson and cBenef on a CTe line, and the format of the
 * vICMSDeson amount. For the vICMSDeson tag it requires both fields to be filled or both left
 * blank and sets the inherited Empty flag from that. It then checks the amount with Verify against
 * a maximum digit count and an exact number of decimal places; other tags go straight to the next
 * link. Errors are recorded with command.Engine.CreateError, and exceptions, including those from
 * later links, become error records instead of escaping.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.CTe
{
    /// <summary>
    /// Cadeia de verificação do valor do ICMS desonerado e do código de benefício do CTe
    /// </summary>
    internal class IcmsDesonCTeChain : AbstractVerifyChain, IVerifyChain
    {
        #region Attributes

        /// <summary>
        /// Quantidade máxima de dígitos
        /// </summary>
        private int _max;
        /// <summary>
        /// Quantidade de casas decimais
        /// </summary>
        private int _decimalPlaces;
        /// <summary>
        /// Define se o valor zero é aceito
        /// </summary>
        private bool _zero;

        #endregion

        #region Constructors

        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        /// <param name="next">Próximo método a ser executado</param>
        /// <param name="id">Identificação única</param>
        /// <param name="group">Segmento</param>
        /// <param name="tag">Tag</param>
        /// <param name="empty">Pode ser nulo</param>
        /// <param name="max">Quantidade máxima de dígitos</param>
        /// <param name="decimalPlaces">Quantidade de casas decimais</param>
        public IcmsDesonCTeChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty)
        {
            // _max counts all digits, integer and decimal together; _decimalPlaces is the exact
            // count required after a point.
            _max = max;
            _decimalPlaces = decimalPlaces;
            // _zero is set true here and not changed elsewhere in this class, so zero amounts pass
            // Verify and msgNumericDecimal is the message used when the amount fails.
            _zero = true;
        }

        #endregion

        #region Interfaces

        /// <summary>
        /// Execução da cadeia de responsabilidade do segmento
        /// </summary>
        /// <param name="line">Linha do txt dividida em suas partes</param>
        /// <param name="command">Comando com parametros necessários para validar os segmentos em suas devidas cadeias definidas</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // The Count guard lets an empty list reach the pair logic instead of throwing on
                // line[0].
                var data = line.Count > 0 ? line[0] : string.Empty;
                var erro = false;

                if (Tag == "vICMSDeson")
                {
                    if (line.Count > 0)
                    {
                        // With one item only, the pair error is reported and the amount itself is
                        // not checked.
                        if (line.Count < 2)
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vICMSDeson cBenef", "Os campos vICMSDeson e cBenef devem aparecer em conjunto ou não serem informados."));
                        }
                        else
                        {
                            // Empty is reassigned for each line with two or more items: true only
                            // when both fields are blank. The new value stays on this instance and
                            // is also what the catch block below consults.
                            Empty = string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1]);

                            if (!Empty)
                            {
                                // When only one of the pair is blank, the error names the blank
                                // one.
                                if (string.IsNullOrEmpty(line[0]))
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vICMSDeson", string.Format(ChainsConstants.msgIcmsDesonCTe)));
                                else if (string.IsNullOrEmpty(line[1]))
                                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "cBenef", string.Format(ChainsConstants.msgIcmsDesonCTe)));
                            }

                            if (string.IsNullOrEmpty(data))
                            {
                                // A blank amount with a filled cBenef also counts as a format
                                // error, so that case yields two errors.
                                if (!Empty)
                                    erro = true;
                            }
                            else
                            {
                                erro = Verify(data);
                            }

                            if (erro)
                                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(_zero ? ChainsConstants.msgNumericDecimal : ChainsConstants.msgNumericDecimalZero, _max, _decimalPlaces, data)));
                        }
                    }
                    else
                    {
                        // No items at all is treated like an absent pair.
                        Empty = true;
                    }
                }

                // Gives later links one blank item, so their line[0] reads succeed instead of
                // throwing.
                if (line.Count == 0 && Tag == "vICMSDeson")
                    line = new List<string> { "" };

                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException e)
            {
                // Because ExecuteNextChain is inside the try, an ArgumentOutOfRangeException from
                // a later link is also caught here; when Empty is set the chain is resumed,
                // otherwise a missing-field error is recorded and the chain stops.
                if (!Empty)
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), e.Message));
                else
                    ExecuteNextChain(line, command);
            }
            catch (Exception e)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), e.Message));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Verifica se o valor decimal está fora do formato esperado
        /// </summary>
        /// <param name="data">Valor a ser verificado</param>
        /// <returns>Verdadeiro quando o valor é inválido</returns>
        private bool Verify(string data)
        {
            var decimals = 0;
            var digits = 0;
            var hasPoint = false;
            var erro = false;

            // Scans once: digits are counted in digits, and those after a point in decimals too. A
            // second point marks an error but the scan continues; any other character marks an
            // error and stops it.
            foreach (var character in data.ToCharArray())
            {
                if (!char.IsDigit(character))
                {
                    if (character == '.')
                    {
                        if (hasPoint)
                            erro = true;
                        else
                            hasPoint = true;

                        continue;
                    }

                    erro = true;
                    break;
                }

                if (hasPoint)
                    decimals++;

                digits++;
            }

            if (erro)
                return erro;

            // The decimal part must have exactly _decimalPlaces digits, and a trailing point with
            // none after it is rejected. With _decimalPlaces 2, "10.5" and "10." fail and "10.50"
            // passes.
            if (decimals != 0)
            {
                if (decimals != _decimalPlaces)
                    erro = true;
            }
            else if (hasPoint)
            {
                erro = true;
            }

            // With a point the limit is _max digits in total; without one the integer alone may
            // use at most _max minus _decimalPlaces digits. For _max 15 and _decimalPlaces 2,
            // "1234567890123.45" (15 digits) passes and a 14-digit integer fails.
            if (hasPoint)
            {
                if (digits > _max)
                {
                    erro = true;
                }
                else
                {
                    // Leading zeros are rejected by comparing the integer part with its parsed
                    // form: "007" parses to 7, whose text is shorter, so it fails, while "0" stays
                    // "0" and passes. An empty integer part, as in ".50", makes Convert.ToInt64
                    // throw, which the general catch in ExecuteChain records.
                    var integerPart = data.Substring(0, data.IndexOf("."));
                    if (Convert.ToInt64(integerPart).ToString().Length < integerPart.Length)
                        erro = true;
                }
            }
            else if (digits > _max - _decimalPlaces)
            {
                erro = true;
            }
            else if (!string.IsNullOrWhiteSpace(data) && Convert.ToInt64(data).ToString().Length < data.Length)
            {
                erro = true;
            }

            if (!_zero && !erro && Convert.ToDouble(data) == 0d)
                erro = true;

            return erro;
        }

        #endregion
    }
}
