/*
 * Requires vBCFCPST, pFCPST and vFCPST to be all filled or all blank. Only the chain whose tag is
 * vBCFCPST tests this, on the first three entries of the line, and then the inherited Verify runs
 * for every chain. A group error does not stop Verify, and exceptions from either step become
 * errors instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class Icms10vBCFCPSTpFCPSTvFCPSTChain : NumericDecimalPlacesChain, IVerifyChain
    {
        /// <summary>
        /// Método construtor
        /// </summary>
        public Icms10vBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {

        }

        /// <summary>
        /// Método construtor
        /// </summary>
        public Icms10vBCFCPSTpFCPSTvFCPSTChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {

        }

        /// <summary>
        /// Método responsável por realizar as validações do grupo icms10vBCFCPSTpFCPSTvFCPST
        /// </summary>
        /// <param name="line">Linha de arquivo ou dados</param>
        /// <param name="command">Objeto contendo informações que são necessárias para realizar a validação</param>
        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                if (this.Tag == "vBCFCPST" && line.Count > 0)
                {
                    //vBCFCPST, pFCPST e vFCPST
                    var vBCFCPSTChain = line.Take(3).ToList();
                    // The test fires when the line has only one or two entries, or when three
                    // entries mix blank and filled values. Example: "1", "", "2" is flagged, while
                    // "", "", "" and "1", "2", "3" pass.
                    if ((vBCFCPSTChain.Count > 0 && vBCFCPSTChain.Count < 3) ||
                        vBCFCPSTChain.All(string.IsNullOrWhiteSpace) == false &&
                        vBCFCPSTChain.Any(string.IsNullOrWhiteSpace))
                    {
                        // A short line whose single entry is blank is let through. Two entries are
                        // always reported, even "", "", and so is one filled entry such as "5".
                        if (vBCFCPSTChain.Count != 1 || !string.IsNullOrWhiteSpace(vBCFCPSTChain[0]))
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "vBCFCPST", string.Format($"Os campos vBCFCPST, pFCPST e vFCPST devem aparecer em conjunto ou não serem informados.")));
                        }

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
