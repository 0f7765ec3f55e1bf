/*
 * Checks IE and UF fields, with the branch chosen by Tag. The IE link decides whether the pair is
 * blank from indexes 0 and 1 and stores that in the static _empty. Every instance copies _empty at
 * the start of ExecuteChain, so a UF link that runs after an IE link sees that link's result. IE
 * must be all digits with a length between _min and _max, and UF must be found in _enumerator by
 * binary search. The local flag erro starts as true, and false marks a rejected value.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    public class IeUfChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Static, so it is shared by all instances rather than held per chain or per line; it
        /// holds the value last computed by an IE link.
        /// </summary>
        private static bool _empty = false;
        private string[] _enumerator;
        /// <summary>
        /// Length bounds for IE, set only by the first constructor.
        /// </summary>
        private int _min;
        private int _max;

        public IeUfChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max)
            : base(next, id, group, tag, empty)
        {
            _min = min;
            _max = max;
        }

        public IeUfChain(IVerifyChain next, string id, string group, string tag, bool empty, string[] enumerator) : base(next, id, group, tag, empty)
        {
            _enumerator = enumerator;
        }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                string data = line[0];
                var erro = true;
                // Copies the shared flag before any branch, so a UF link treats a blank value as
                // allowed when the latest IE check found both fields blank.
                Empty = _empty;

                if (Tag == "IE")
                {
                    // Needs line[1]; a one-field line throws, and the catch then uses the Empty
                    // value copied from the previous IE result.
                    if (string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1]))
                    {
                        _empty = true;
                    }
                    else
                    {
                        _empty = false;
                    }

                    Empty = _empty;

                    if (string.IsNullOrEmpty(data))
                    {
                        // A blank IE with a filled companion raises msgIeUf. erro stays true, so
                        // no second error follows.
                        if (!Empty)
                        {
                            var itemError = new TransformError(
                                    command.NumberLine,
                                    this.Id,
                                    this.Grupo,
                                    this.Tag,
                                    string.Format(ChainsConstants.msgIeUf, data));
                            command.Engine.CreateError(itemError);
                        }
                    }
                    else
                    {
                        // Bounds are inclusive. Any non-digit, such as '.' or '-', also rejects
                        // the value.
                        if (data.Length < _min || data.Length > _max)
                            erro = false;

                        foreach (var item in data.ToCharArray())
                        {
                            if (!char.IsDigit(item))
                                erro = false;
                        }
                    }

                    // Raised for bad length or non-digits, with _min, _max and the raw value in
                    // the message.
                    if (!erro)
                    {
                        var itemError = new TransformError(
                        command.NumberLine,
                        this.Id,
                        this.Grupo,
                        this.Tag,
                        string.Format(ChainsConstants.msgNumericIntegerWithZero, _min, _max, data));
                        command.Engine.CreateError(itemError);
                    }
                }
                else if (Tag == "UF")
                {
                    // A required blank UF raises msgUfIe and leaves erro true. Otherwise
                    // Array.BinarySearch requires _enumerator to be sorted in default comparer
                    // order, and a negative result means the value was not found.
                    if (string.IsNullOrEmpty(data))
                    {
                        if (!Empty)
                        {
                            var itemError = new TransformError(
                                    command.NumberLine,
                                    this.Id,
                                    this.Grupo,
                                    this.Tag,
                                    string.Format(ChainsConstants.msgUfIe, data));
                            command.Engine.CreateError(itemError);
                        }
                    }
                    else if (Array.BinarySearch(_enumerator, data) < 0)
                        erro = false;

                    // Lists every allowed value, e.g. "AC, AL, AM, ", followed by the rejected
                    // one.
                    if (!erro)
                    {
                        var enuns = string.Empty;
                        for (int i = 0; i < this._enumerator.Length; i++)
                            enuns += this._enumerator[i] + ", ";
                        string msg = string.Format(ChainsConstants.msgEnum, enuns, data);
                        var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, msg, "");
                        command.Engine.CreateError(itemError);
                    }
                }

                // Runs after errors too, so later links still see the line.
                ExecuteNextChain(line, command);

            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                // A missing index is reported only when Empty is false; otherwise the chain
                // continues.
                if (!Empty)
                {
                    var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag,
                                                       string.Format(ChainsConstants.msgFieldMissed), ex.Message);
                    command.Engine.CreateError(itemError);
                }
                else
                {
                    ExecuteNextChain(line, command);
                }
            }
            catch (System.Exception ex)
            {
                var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag,
                                                   string.Format(ChainsConstants.msgProblemUnidentified), ex.Message);
                command.Engine.CreateError(itemError);
            }
        }
    }
}
