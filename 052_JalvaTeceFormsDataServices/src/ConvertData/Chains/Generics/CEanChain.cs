/*
 * Validates a barcode-style field. The literal SEM GTIN is accepted as it stands; any other
 * non-blank value must be all digits with a length of 8 or 12 to 14. A blank value passes only
 * when the field is optional. A failure is reported and the chain continues; a required field
 * missing from the list stops it.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    public class CEanChain: AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Allowed lengths are exactly 8, or any of 12, 13 or 14.
        /// </summary>
        static readonly int _length8 = 8, _length12 = 12, _length14 = 14;

        public CEanChain(IVerifyChain next, string id, string group, string tag, bool empty)
            : base(next, id, group, tag, empty) { }

        public void ExecuteChain(List<string> line, TransformEngines.TxtToXml.ITransformToXmlCommand command)
        {
            try
            {
                var value = line[0];
                bool error = true;

                if (string.IsNullOrEmpty(value))
                {
                    if (!Empty)
                    {
                        error = false;
                    }
                }
                else if (!value.Equals("SEM GTIN"))
                {
                    // Stops at the first non-digit, since one is enough to fail the value.
                    foreach(char c in value.ToCharArray())
                    {
                        if (!char.IsDigit(c))
                        {
                            error = false;
                            break;
                        }
                    }
                    // For example, 8 and 13 digits pass, while 10 digits fail because 10 is
                    // neither 8 nor within 12..14.
                    if (value.Length != _length8)
                    {
                        if (value.Length < _length12 || value.Length > _length14)
                        {
                            error = false;
                        }
                    }
                }

                if(!error)
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgCEan, _length8, _length12, _length14, value)));

                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // No field is left in the list. A required field is reported and the chain stops,
                // while an optional one passes the empty list on.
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
