/*
 * Writes a Contingencia element holding chave, hashCSRT and tpEmis, taken from fields 1 to 3 of
 * the split Data. The opening tag is appended before the try and the closing tag in finally, so
 * the element is balanced even when a field is missing. Every AddTag call and both error paths use
 * the ResponsavelTecnico group code with the "<RespTecContingencias>" label.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDadosAdicResponsavelTecnicoCommand : AbstractTransformToXmlNFe400
       , ITransformToXmlCommand
    {
        private static readonly int chave = 1;
        private static readonly int hashCSRT = 2;
        private static readonly int tpEmis = 3;

        public NFeDadosAdicResponsavelTecnicoCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            string[] myval = Data.Split(Separator);

            // Written outside the try so it is present whatever happens below.
            sb.Append("<Contingencia>");

            try
            {   
                // Fields are written in order; with a three-field record, chave and hashCSRT are
                // appended, myval[tpEmis] throws, and the element closes without tpEmis.
                AddTag("chave", myval[chave], sb, AbstractTransformToXmlNFe400.ResponsavelTecnico, "<RespTecContingencias>");
                AddTag("hashCSRT", myval[hashCSRT], sb, AbstractTransformToXmlNFe400.ResponsavelTecnico, "<RespTecContingencias>");
                AddTag("tpEmis", myval[tpEmis], sb, AbstractTransformToXmlNFe400.ResponsavelTecnico, "<RespTecContingencias>");
            }
            catch (IndexOutOfRangeException iore)
            {
                Engine.CreateError(new TransformError(
                            NumberLine,
                            AbstractTransformToXmlNFe400.ResponsavelTecnico,
                            "<RespTecContingencias>",
                            "",
                            "Faltou campos necessários",
                            iore.Message
                        ));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(
                            NumberLine,
                            AbstractTransformToXmlNFe400.ResponsavelTecnico,
                            "<RespTecContingencias>",
                            "",
                            "Erro não identificado",
                            ex.Message
                        ));
            }
            finally
            {
                // Runs after success or either catch, keeping the opening <Contingencia> paired.
                sb.Append("</Contingencia>");
            }
        }

    }
}
