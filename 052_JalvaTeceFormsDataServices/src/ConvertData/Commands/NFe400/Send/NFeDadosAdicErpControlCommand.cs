/*
 * Copies field 1 of a delimited record into an ErpControl element through AddOptionalTag,
 * appending to the shared StringBuilder. Unlike the AddTag-based commands beside it, no group code
 * or label is passed on success; DadosAdicErpControl and "<ErpControl>" appear only in the
 * TransformError built when reading the field or writing the tag throws.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDadosAdicErpControlCommand : AbstractTransformToXmlNFe400
       , ITransformToXmlCommand
    {
        /// <summary>
        /// Index 1; a record with only one field makes myval[ErpControl] throw before
        /// AddOptionalTag runs.
        /// </summary>
        private static readonly int ErpControl = 1;

        public NFeDadosAdicErpControlCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            string[] myval = Data.Split(Separator);

            try
            {
                AddOptionalTag("ErpControl", myval[ErpControl], sb);
            }
            catch (IndexOutOfRangeException iore)
            {
                Engine.CreateError(new TransformError(
                            NumberLine,
                            AbstractTransformToXmlNFe400.DadosAdicErpControl,
                            "<ErpControl>",
                            "",
                            "Faltou campos necessários",
                            iore.Message
                        ));
            }
            catch (Exception ex)
            {
                // Other exceptions, including any from AddOptionalTag, are reported with their
                // message instead of being rethrown.
                Engine.CreateError(new TransformError(
                            NumberLine,
                            AbstractTransformToXmlNFe400.DadosAdicErpControl,
                            "<ErpControl>",
                            "",
                            "Erro não identificado",
                            ex.Message
                        ));
            }
        }

    }
}
