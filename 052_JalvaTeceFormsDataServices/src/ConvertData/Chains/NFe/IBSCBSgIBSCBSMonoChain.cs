/*
 * Checks the five monophasic fields qBCMono, adRemIBS, adRemCBS, vIBSMono and vCBSMono as a group
 * before the inherited Verify runs. Only the chain whose tag is qBCMono does the group test, on
 * the first five entries of the line; other chains go straight to Verify. A partly filled group
 * yields one error under qBCMono, and Verify still runs afterwards, so a line can receive both
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    /// <summary>
    /// Classe responsável pelas validações da tag gIBSCBSMono
    /// </summary>
    public class IBSCBSgIBSCBSMonoChain : NumericDecimalPlacesChain, IVerifyChain
    {
        /// <summary>
        /// Método construtor
        /// </summary>
        public IBSCBSgIBSCBSMonoChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {

        }
        /// <summary>
        /// Passes the variable decimal-length settings through to the base class unchanged.
        /// </summary>
        public IBSCBSgIBSCBSMonoChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {

        }

        /// <summary>
        /// Método responsável por realizar as validações da tag gIBSCBSMono
        /// </summary>
        /// <param name="line">Linha de arquivo ou dados</param>
        /// <param name="command">Objeto contendo informações que são necessárias para realizar a validação</param>
        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Take(5) on a shorter line returns fewer entries, so absent trailing fields count
                // neither as blank nor as filled: a line of three filled entries passes this test.
                if (this.Tag == "qBCMono" && line.Count > 0)
                {
                    //qBCMono, adRemIBS, adRemCBS, vIBSMono e vCBSMono
                    var buildCondicoesAdjuncas = line.Take(5).ToList();
                    var apenasBranco = buildCondicoesAdjuncas.All(string.IsNullOrWhiteSpace);
                    // True when at least one entry is filled. Together with algumCampoBranco it
                    // flags a mixed group, e.g. "1", "", "2", "3", "4".
                    var algumValorBranco = buildCondicoesAdjuncas.Any(value => !string.IsNullOrWhiteSpace(value));
                    var algumCampoBranco = buildCondicoesAdjuncas.Any(string.IsNullOrWhiteSpace);

                    if (algumValorBranco && algumCampoBranco)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "qBCMono",
                            $"Os campos qBCMono, adRemIBS, adRemCBS, vIBSMono e vCBSMono devem ser informados em conjunto ou todos deixados em branco."));
                    }
                }

                this.Verify(line, command);
            }
            catch (ArgumentOutOfRangeException aorEx)
            {
                // Exceptions from the group test or from Verify become errors instead of
                // propagating: an out-of-range index is reported as a missing field, anything else
                // as an unidentified problem.
                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, ChainsConstants.msgFieldMissed, aorEx.Message));
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, ChainsConstants.msgProblemUnidentified, ex.Message));
            }
        }
    }
}
