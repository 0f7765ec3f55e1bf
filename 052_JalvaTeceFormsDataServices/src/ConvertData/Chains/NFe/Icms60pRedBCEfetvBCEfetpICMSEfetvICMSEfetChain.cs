/*
 * Requires the pRedBCEfet, vBCEfet, pICMSEfet and vICMSEfet entries to be filled together or left
 * blank together, then passes the line to the inherited Verify. Only the instance whose Tag is
 * pRedBCEfet runs the group check, taking the first four entries of line as the group; instances
 * for the other tags go straight to Verify. A group error is written to command.Engine and does
 * not stop Verify, so one line can carry both a group error and field errors.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class Icms60pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain : NumericDecimalPlacesChain, IVerifyChain
    {
        public Icms60pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty, max, decimalPlaces) { }

        public Icms60pRedBCEfetvBCEfetpICMSEfetvICMSEfetChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool variableDecimalLenght, int maxIntegerDigits, int minDecimalDigits) : base(next, id, group, tag, empty, max, decimalPlaces, variableDecimalLenght, maxIntegerDigits, minDecimalDigits) { }

        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // The Count guard protects line[0] below; an empty line skips the group check
                // entirely.
                if (Tag == "pRedBCEfet" && line.Count > 0)
                {
                    var dadosGrupo = line.Take(4).ToList();

                    // Fewer than four entries means part of the group is absent; a two-entry line,
                    // for example, gives Count 2.
                    if (dadosGrupo.Count > 0 && dadosGrupo.Count < 4)
                    {
                        // A line holding a single blank entry counts as an absent group and raises
                        // no error.
                        if (dadosGrupo.Count != 1 || !string.IsNullOrWhiteSpace(line[0]))
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "pRedBCEfet", $"Os campos pRedBCEfet, vBCEfet, pICMSEfet e vICMSEfet devem aparecer em conjunto ou não serem informados."));
                        }
                    }
                    else if (!dadosGrupo.All(string.IsNullOrWhiteSpace) && dadosGrupo.Any(x => string.IsNullOrWhiteSpace(x)))
                    {
                        // Here Count is 4, so this guard always passes; the error fires when some
                        // but not all entries are blank, e.g. 10.00, blank, 18.00, 1.80.
                        if (dadosGrupo.Count != 1 || !string.IsNullOrWhiteSpace(line[0]))
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "pRedBCEfet", $"Os campos pRedBCEfet, vBCEfet, pICMSEfet e vICMSEfet devem aparecer em conjunto ou não serem informados."));
                        }
                    }
                }

                Verify(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // An out-of-range index reaching this method is reported as a missing field,
                // carrying the exception message.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                    string.Format(ChainsConstants.msgFieldMissed), ex.Message));
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                    string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }

    }
}
