/*
 * Turns one delimited text line into the chave element of an abort block. It splits the line on
 * the separator, takes the second field and writes it only when it is exactly 44 characters long.
 * Otherwise it reports an error to the engine and writes nothing.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Abort
{
    public class NFeAbortChaveCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int _chave = 1;
        public NFeAbortChaveCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            var items = Data.Split(Separator);
            try
            {
                // Any other length, including an empty field, is reported as an invalid value.
                if(items[_chave].Length == 44)
                    AddTag("chave", items[_chave], sb, NotaAbortChave, "<abort>");
                else
                    Engine.CreateError(new TransformError(NumberLine, NotaAbortChave, "<abort>", "chave", "Campo com valor inválido"));
            }
            catch(IndexOutOfRangeException ie)
            {
                // A line without a separator splits into one item, so reading index 1 throws and
                // lands here.
                Engine.CreateError(new TransformError(NumberLine, NotaAbortChave, "<abort>", "", "Faltou campos necessários", ie.Message));
            }
            catch(Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaAbortChave, "<abort>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
