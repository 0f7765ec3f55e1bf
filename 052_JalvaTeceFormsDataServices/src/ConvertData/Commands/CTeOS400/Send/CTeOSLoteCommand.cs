/*
 * Writes the idLote element from field 1 through AddTag. Field 0 of the same line, rather than a
 * fixed constant, is passed as the record label to AddTag and to every error. "enviCTe" is passed
 * where other commands give a bracketed tag name.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSLoteCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        static readonly int id = 0;
        static readonly int loteId = 1;
        public CTeOSLoteCommand(string data) : base(data)
        {

        }

        public void Execute( StringBuilder sb)
        {
            var lote = Data.Split(Separator);
            try
            {
                AddTag("idLote", lote[loteId], sb,lote[id], "enviCTe");
            }
            catch (IndexOutOfRangeException ioore)
            {
                // lote[0] always exists here, since Split returns at least one element even for an
                // empty string.
                Engine.CreateError(new TransformError(NumberLine, lote[id], "<enviCTe>", "", "Faltou campos necessários", ioore.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, lote[id], "<enviCTe>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
