/*
 * Turns one delimited record into a chave element inside the abort block. The record is split on
 * the base class Separator, and field 1 must be exactly 44 characters long. A valid key is written
 * through AddTag. Any other case records a TransformError on the shared Engine, tagged with
 * NumberLine, and nothing is appended.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Abort
{
    public class CTeAbortChaveCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the key in the split record; field 0 is never read by this command.
        /// </summary>
        private static readonly int _chave = 1;

        public CTeAbortChaveCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var c = Data.Split(Separator);

            try
            {
                // Only the length is checked, not the characters: a 43- or 45-character value logs
                // "Campo com valor inválido" against the chave field instead of adding a tag.
                if (c[_chave].Length == 44)
                    AddTag("chave", c[_chave], sb, ConhecimentoAbortChave, "<abort>");
                else
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAbortChave, "<abort>", "chave", "Campo com valor inválido"));
            }
            catch (IndexOutOfRangeException ex)
            {
                // A record with a single field, e.g. no separator at all, makes c[1] throw here;
                // the error carries an empty field name.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAbortChave, "<abort>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAbortChave, "<abort>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
