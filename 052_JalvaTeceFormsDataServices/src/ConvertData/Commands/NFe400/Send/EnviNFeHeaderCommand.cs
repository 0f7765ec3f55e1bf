/*
 * Opens the enviNFe root element with its default namespace and a versao attribute. The version
 * comes from the record, or from the engine parameters when automatic fields are on and the record
 * leaves it empty. Failures do not throw out of Execute; they are recorded through
 * Engine.CreateError with the line number. The element is left open for EnviNFeFooterCommand to
 * close.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class EnviNFeHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region  constructor
        public EnviNFeHeaderCommand(string data) : base(data)
        {
        }
        #endregion

        #region  non Public variable
        
        #region  fields, constructor arguments = 1
        
        /// <summary>
        /// Position 0 of the split record is used only to identify the record in error reports;
        /// position 1 holds the version.
        /// </summary>
        static readonly int id = 0;
        static readonly int _Version = 1;
        
        #endregion
        #endregion

        public void Execute(StringBuilder sb)
        {
            string[] dataParameters = this.Data.Split(AbstractTransformToXml.Separator);
            try
            {
                sb.Append("<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"");
                // Example: with InsertAutomaticFields true and an empty version field, versao is
                // set to AutomaticVersion. With it false, the else branch writes versao="" and
                // records the missing-version error.
                if (Engine.Parans.InsertAutomaticFields && String.IsNullOrEmpty(dataParameters[_Version]))
                {
                    sb.Append(" versao=\"").Append(Engine.Parans.AutomaticVersion).Append("\"");
                }
                else
                {
                    sb.Append(" versao=\"").Append(dataParameters[_Version]).Append("\"");
                    if (String.IsNullOrEmpty(dataParameters[_Version]))
                    {
                        Engine.CreateError(new TransformError(NumberLine, NFe, "<enviNFe>", "", "Campo  versão obrigatório.", ""));
                    }
                }
                if (!Engine.Parans.UseOnlyDefaultNamespace)
                {
                    // The schema location is built from the record's version field, not from the
                    // automatic version chosen above.
                    sb.Append(" xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.portalfiscal.inf.br/nfe_enviNFe_" + dataParameters[_Version] + ".xsd\"");
                }
                sb.Append("> ");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, dataParameters[id], "<enviNFe>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, dataParameters[id], "<enviNFe>", "", "Erro não identificado", e.Message));
            }

        }
    }
}
