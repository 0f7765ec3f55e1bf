/*
 * Writes the body of a pending-document consultation: tpAmb from field 1, xServ from field 2 and a
 * taxpayer identifier from field 3. Errors go to Engine.CreateError with the line number instead
 * of being thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.ConsultDocNotClosed
{
    public class MDFeConsultDocNotClosedMiddleCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        public MDFeConsultDocNotClosedMiddleCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Field positions in the split line; field 0 is not read.
        /// </summary>
        private int _tpAmb = 1;
        private int _xServ = 2;
        private int _cnpjCpf = 3;

        public void Execute(StringBuilder sb)
        {
            var split = Data.Split(Separator);

            try
            {
                // If a later field is missing, whatever the earlier AddTag calls wrote stays in
                // the builder when the exception reaches the catch.
                AddTag("tpAmb", split[_tpAmb], sb, ManifestoConsultDocNotClosed, "<consMDFeNaoEnc>");
                AddTag("xServ", split[_xServ], sb, ManifestoConsultDocNotClosed, "<consMDFeNaoEnc>");
                // Identifiers longer than 11 characters are tagged CNPJ and all others CPF; for
                // example, 14 characters give CNPJ and 11 give CPF.
                AddTag(split[_cnpjCpf].Length > 11 ? "CNPJ" : "CPF", split[_cnpjCpf], sb,
                    ManifestoConsultDocNotClosed, "<consMDFeNaoEnc>");
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoConsultDocNotClosed,
                    "<consMDFeNaoEnc>", "", "Faltou campos necessários",
                    ioore.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ManifestoConsultDocNotClosed,
                    "<consMDFeNaoEnc>", "", "Erro não identificado",
                    e.Message));
            }
        }
    }
}
