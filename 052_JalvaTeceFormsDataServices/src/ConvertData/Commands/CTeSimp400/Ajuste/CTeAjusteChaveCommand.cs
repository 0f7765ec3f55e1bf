/*
 * Turns one delimited record into a chave element inside the ajustar block. The record is split on
 * Separator, and field 1 is accepted only when it is exactly 44 characters long. A valid key is
 * added through AddTag. Otherwise a TransformError is recorded on the shared Engine for
 * NumberLine, and no tag is appended.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Ajuste
{
    public class CTeAjusteChaveCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the key in the split record; field 0 is not read here.
        /// </summary>
        private static readonly int _chave = 1;

        public CTeAjusteChaveCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(Separator);

            try
            {
                // A value of 43 or 45 characters is rejected with "Campo com valor inválido"; its
                // contents are not inspected.
                if (c[_chave].Length == 44)
                    AddTag("chave", c[_chave], sb, ConhecimentoAjusteChave, "<ajustar>");
                else
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAjusteChave, "<ajustar>", "chave", "Campo com valor inválido"));
            }
            catch (IndexOutOfRangeException ex)
            {
                // Reached when the record has fewer than two fields, so c[1] does not exist.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAjusteChave, "<ajustar>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAjusteChave, "<ajustar>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
