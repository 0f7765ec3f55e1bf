/*
 * Writes the idLote tag from field 1 of the record. The record's own field 0 serves as the code
 * passed to AddTag and to error reports, and enviCTe is given as the parent name.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSLoteCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        static readonly int id = 0;
        static readonly int loteId = 1;

        public CTeOSLoteCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var line = this.Data.Split(Separator);

            try
            {
                AddTag("idLote", line[loteId], sb, line[id], "enviCTe");
            }
            catch (IndexOutOfRangeException ioex)
            {
                // Split always returns at least one element, so reading field 0 here cannot itself
                // throw IndexOutOfRangeException.
                this.Engine.CreateError(new TransformError(this.NumberLine, line[id], "<enviCTe>", "", "Faltou campos necessários", ioex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, line[id], "<enviCTe>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
