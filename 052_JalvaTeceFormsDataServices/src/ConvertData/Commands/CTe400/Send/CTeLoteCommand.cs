/*
 * Writes an idLote tag from field 1 of the record. Field 0 is passed where other commands pass an
 * AbstractTransformToXmlCTe400 register constant.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeLoteCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Indices das propriedade
        private static readonly int id = 0;
        private static readonly int loteId = 1;

        public CTeLoteCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var _tagsData = Data.Split(Separator);

            try
            {
                AddTag("idLote", _tagsData[loteId], sb, _tagsData[id], "enviNFe");
            }
            catch (IndexOutOfRangeException iEx)
            {
                // Splitting yields at least one field, so reading field 0 inside the handler
                // cannot itself throw.
                Engine.CreateError(new TransformError(NumberLine, _tagsData[id], "<enviCTe>", "", "Faltou campos necessários", iEx.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, _tagsData[id], "<enviCTe>", "", "Erro não identificado", ex.Message));
            }

        }


    }
}
