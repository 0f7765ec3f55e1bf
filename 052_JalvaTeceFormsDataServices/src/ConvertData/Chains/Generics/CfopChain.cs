/*
 * Validates a four-digit code field whose first digit must be 0–3 or 5–7. Any failure is reported
 * and the chain then continues. Unlike most links, a blank value fails here even when the field is
 * marked optional; only a field missing from the list honours Empty.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    public class CfopChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Required length of the code.
        /// </summary>
        private int _cfop = 4;

        public CfopChain(IVerifyChain next, string id, string group, string tag, bool empty)
            : base(next, id, group, tag, empty) { }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                var value = line[0];
                var error = true;

                if (string.IsNullOrEmpty(value))
                {
                    error = false;
                }
                else
                {
                    foreach (var c in value.ToCharArray()) if (!char.IsDigit(c)) error = false;

                    if (error)
                    {
                        // The first-digit test runs only on all-digit values. For example, 5102
                        // passes, 4102 and 8102 fail on the first digit, and 51020 fails on
                        // length.
                        if (Convert.ToUInt16(Convert.ToString(value[0])) > 7 || Convert.ToUInt16(Convert.ToString(value[0])) == 4) error = false;
                        if (value.Length != _cfop) error = false;
                    }
                }

                if (!error)
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgCfopNfe, _cfop, value), ""));

                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // An absent field is reported only when required; otherwise the chain goes on.
                if (!Empty)
                {
                    command.Engine.CreateError(
                          new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), ex.Message)
                        );
                }
                else
                {
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
