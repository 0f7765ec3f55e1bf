/*
 * Writes the idLote element from field 1. Field 0 of the record is passed as the record
 * identifier, both to AddTag and to the error reports, where the other commands pass a fixed
 * constant.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeLoteCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 0 identifies the record itself and is reused in the handlers below.
        /// </summary>
        static readonly int id = 0;
        static readonly int loteId = 1;

        public CTeLoteCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var dadosarray = Data.Split(Separator);
            try
            {
                AddTag("idLote", dadosarray[loteId], sb, dadosarray[id], "enviNFe");
            }
            catch (IndexOutOfRangeException ex)
            {
                // String.Split always returns at least one element, so reading field 0 here cannot
                // raise a second index error even when field 1 was missing.
                this.Engine.CreateError(new TransformError(this.NumberLine, dadosarray[id], "<enviCTe>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, dadosarray[id], "<enviCTe>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
