/*
 * Requires pFCPDif and vFCPDif to be both filled or both blank. Only the chain whose tag is
 * pFCPDif tests this, on the first two entries of the line, and then the inherited Verify runs for
 * every chain. A pairing error does not stop Verify, and exceptions from either step become errors
 * rather than propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    internal class Icms51pFCPDifvFCPDifvFCPEfetChain : NumericDecimalPlacesChain, IVerifyChain
    {
        /// <summary>
        /// Método construtor
        /// </summary>
        public Icms51pFCPDifvFCPDifvFCPEfetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces)
        {

        }

        /// <summary>
        /// Método construtor
        /// </summary>
        public Icms51pFCPDifvFCPDifvFCPEfetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits)
        {

        }

        /// <summary>
        /// Método responsável por realizar as validações do grupo Icms51pFCPDifvFCPDifvFCPEfet
        /// </summary>
        /// <param name="line">Linha de arquivo ou dados</param>
        /// <param name="command">Objeto contendo informações que são necessárias para realizar a validação</param>
        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                if (this.Tag == "pFCPDif" && line.Count > 0)
                {
                    //pFCPDif e vFCPDif
                    var buildCondicoesAdjuncas = line.Take(2).ToList();
                    // The test fires when the line has a single entry, or when two entries mix
                    // blank and filled. Example: "1", "" is flagged, while "", "" and "1", "2"
                    // pass.
                    if ((buildCondicoesAdjuncas.Count > 0 && buildCondicoesAdjuncas.Count < 2) ||
                        buildCondicoesAdjuncas.All(string.IsNullOrWhiteSpace) == false &&
                        buildCondicoesAdjuncas.Any(string.IsNullOrWhiteSpace))
                    {
                        // A single blank entry is let through, while a single filled entry such as
                        // "5" is reported, since its partner is absent.
                        if (buildCondicoesAdjuncas.Count != 1 || !string.IsNullOrWhiteSpace(buildCondicoesAdjuncas[0]))
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, this.Id, this.Grupo, "pFCPDif", string.Format($"Os campos pFCPDif, vFCPDif devem aparecer em conjunto ou não serem informados.")));
                        }

                    }
                }

                this.Verify(line, command);
            }
            catch (ArgumentOutOfRangeException aorEx)
            {
                // An out-of-range index from the pairing test or from Verify is reported as a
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
