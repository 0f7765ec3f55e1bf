/*
 * Checks the first field as text whose length must lie between Min and Max and which must not
 * contain any of the characters ", &, ', <, > or €. The local flag erro starts as true and is
 * cleared on a failure, so false means the value was rejected. A rejected value raises one error
 * using msgIe. A blank value is rejected unless the field is optional, and the line is then handed
 * to the next link.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    public class IeChain : RangeVerifyChain, IVerifyChain
    {
        public IeChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max)
            : base(next, id, group, tag, empty, min, max)
        { }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                string data = line[0];
                var erro = true;

                if (string.IsNullOrEmpty(data))
                {
                    if (!Empty)
                        erro = false;
                }
                else
                {
                    // Bounds are inclusive: with Min 2 and Max 14, values of 2 and 14 characters
                    // pass and 15 fails.
                    if (data.Length < Min || data.Length > Max)
                        erro = false;

                    // A character class of double quote, ampersand, apostrophe, less-than,
                    // greater-than and euro sign; one occurrence anywhere rejects the value.
                    Regex NumberPattern = new Regex("[" + "\"" + "&'<>€" + "]");
                    if (NumberPattern.Match(data).Success)
                        erro = false;
                }

                if (!erro)
                {
                    var itemError = new TransformError(
                        command.NumberLine,
                        this.Id,
                        this.Grupo,
                        this.Tag,
                        string.Format(ChainsConstants.msgIe, Min, Max, data));
                    command.Engine.CreateError(itemError);
                }
                
                // Runs after an error too, so later links still check the line.
                ExecuteNextChain(line, command);

            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                // line[0] on an empty list lands here; an optional field continues down the chain.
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
