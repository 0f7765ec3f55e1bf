/*
 * Enforces that pFCP and vFCP appear together, tested only by the chain whose tag is pFCP, and
 * then runs the inherited Verify for every chain. The rule reads the first two entries of the
 * line. It reports one error under the combined name "pFCP vFCP" when exactly one of them is blank
 * or the second is absent, and the format check still follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class Icms00pFCPvFCPChain : NumericDecimalPlacesChain, IVerifyChain
    {
        /// <summary>
        /// Método construtor
        /// </summary>
        public Icms00pFCPvFCPChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {

        }

        /// <summary>
        /// Método construtor
        /// </summary>
        public Icms00pFCPvFCPChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {

        }

        /// <summary>
        /// Método responsável por realizar as validações do grupo icms00pFCPvFCP
        /// </summary>
        /// <param name="line">Linha de arquivo ou dados</param>
        /// <param name="command">Objeto contendo informações que são necessárias para realizar a validação</param>
        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                if (this.Tag == "pFCP" && line.Count > 0)
                {
                    // && binds tighter than ||, so this reads: fewer than two entries, or only the
                    // first blank, or only the second blank. The Count test comes first so line[1]
                    // is read only when it exists. A one-entry line is reported even if that entry
                    // is blank.
                    if (line.Count < 2 ||
                        string.IsNullOrWhiteSpace(line[0]) && !string.IsNullOrWhiteSpace(line[1]) ||
                        !string.IsNullOrWhiteSpace(line[0]) && string.IsNullOrWhiteSpace(line[1]))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "pFCP vFCP", string.Format($"Os campos pFCP e vFCP devem aparecer em conjunto ou não serem informados.")));
                    }
                }

                this.Verify(line, command);
            }
            catch (ArgumentOutOfRangeException aorEx)
            {
                // Exceptions from the pairing test or from Verify become errors: an out-of-range
                // index is reported as a missing field, anything else as an unidentified problem.
                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgFieldMissed), aorEx.Message));
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
