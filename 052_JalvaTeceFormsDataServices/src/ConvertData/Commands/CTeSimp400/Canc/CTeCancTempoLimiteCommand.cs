/*
 * Adds a tempoLimite tag holding field 1 of a delimited record. The value is passed to AddTag
 * without any check here. A missing field 1 is recorded as an error on the shared Engine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Canc
{
    public class CTeCancTempoLimiteCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeCancTempoLimiteCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // The split itself is inside the try, unlike most sibling commands.
            try
            {
                var c = Data.Split(Separator);

                // Field 0 is not read; field 1 may be empty and is still passed on.
                AddTag("tempoLimite", c[1], sb, ConhecimentoCancTempoLimite, "tempoLimite");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A record with one field fails on c[1] and is logged against the tempoLimite
                // element.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCancTempoLimite, "<tempoLimite>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoCancTempoLimite, "<tempoLimite>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
