/*
 * Writes the idLote and indSinc tags of a batch from one separated data line. Column 0 identifies
 * the record and is passed as context to AddTag and to error reports. Column 1 holds the batch id.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeLoteCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeLoteCommand(string data) : base(data) { }

        private static readonly int id = 0;
        private static readonly int loteId = 1;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);

            try {

                // When automatic fields are on and column 1 is empty, Engine.Parans.AutomaticLote
                // is used. Otherwise column 1 is written even if it is empty.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(columns[loteId]))
                {
                    AddTag("idLote", Engine.Parans.AutomaticLote, sb, columns[id], "enviNFe");
                }
                else {
                    AddTag("idLote", columns[loteId], sb, columns[id], "enviNFe");
                }                 
                // indSinc is always written as the constant 0, whatever the input.
                AddTag("indSinc", "0", sb, columns[id], "enviNFe");


            } catch (System.IndexOutOfRangeException e) {
                // Indexing columns[id] here cannot throw, because String.Split always returns at
                // least one element.
                Engine.CreateError(new TransformError(
                NumberLine,
                columns[id],
                "<enviNFe>",
                "",
                "Faltou campos necessários",
                e.Message
                ));
            } catch (System.Exception e) {
                Engine.CreateError(new TransformError(
                NumberLine,
                columns[id],
                "<enviNFe>",
                "",
                "Erro não identificado",
                e.Message
                ));
            }
        }
    }
}
