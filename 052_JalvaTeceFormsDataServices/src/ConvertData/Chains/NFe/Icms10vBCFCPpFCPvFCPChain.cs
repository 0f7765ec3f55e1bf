/*
 * Requires vBCFCP, pFCP and vFCP to be all filled or all blank. Only the chain whose tag is vBCFCP
 * tests this, on the first three entries of the line, and then the inherited Verify runs for every
 * chain. A group error does not stop Verify, and exceptions become errors rather than propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class Icms10vBCFCPpFCPvFCPChain : NumericDecimalPlacesChain, IVerifyChain
    {
        /// <summary>
        /// Método construtor
        /// </summary>
        public Icms10vBCFCPpFCPvFCPChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {

        }

        /// <summary>
        /// Método construtor
        /// </summary>
        public Icms10vBCFCPpFCPvFCPChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {

        }

        /// <summary>
        /// Método responsável por realizar as validações do grupo icms10vBCFCPpFCPvFCP
        /// </summary>
        /// <param name="line">Linha de arquivo ou dados</param>
        /// <param name="command">Objeto contendo informações que são necessárias para realizar a validação</param>
        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                if (this.Tag == "vBCFCP" && line.Count > 0)
                {
                    //vBCFCP, pFCP e vFCP
                    var vBCFCPChain = line.Take(3).ToList();
                    // Any line with only one or two entries is flagged, even a single blank one,
                    // as are three entries mixing blank and filled. Example: "1", "", "2" and ""
                    // are reported, while "", "", "" passes.
                    if ((vBCFCPChain.Count > 0 && vBCFCPChain.Count < 3) ||
                        vBCFCPChain.All(string.IsNullOrWhiteSpace) == false &&
                        vBCFCPChain.Any(string.IsNullOrWhiteSpace))
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "vBCFCP", string.Format($"Os campos vBCFCP, pFCP e vFCP devem aparecer em conjunto ou não serem informados.")));
                    }
                }

                this.Verify(line, command);
            }
            catch (ArgumentOutOfRangeException aorEx)
            {
                // An out-of-range index from the group test or from Verify is reported as a
                // missing field; anything else as an unidentified problem.
                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgFieldMissed), aorEx.Message));
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
