/*
 * Checks one delimited text line and writes its chave value into the ajustar adjustment block. The
 * line is split on the shared separator, and field 1 is passed to AddTag only when it is exactly
 * 44 characters long. Three cases are reported to the engine as a TransformError carrying the line
 * number and the NotaAjusteChave record: a value of any other length, a line with no field 1, or
 * any other exception inside the try.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Ajuste
{
    using System;
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeAjusteChaveCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        // Inicio da configuração da ordem e posição das informações
        private static readonly int _chave = 1;

        // Fim da configuração da ordem e posição das informações
        public NFeAjusteChaveCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var fields = this.Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // Only the length is tested, not the characters. For example, a 43-character value
                // fails and is reported as an invalid value under the chave field name, and no tag
                // is written.
                if (fields[_chave].Length == 44)
                {
                    this.AddTag("chave", fields[_chave], sb, AbstractTransformToXmlNFe400.NotaAjusteChave, "<ajustar>");
                }
                else
                {
                    this.Engine.CreateError(
                    new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlNFe400.NotaAjusteChave,
                        "<ajustar>",
                        "chave",
                        "Campo com valor inválido"));
                }
            }
            catch (IndexOutOfRangeException itor)
            {
                // Reached when the split gives a single element, so index 1 does not exist. The
                // error carries no field name and keeps the exception message.
                this.Engine.CreateError(
                    new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlNFe400.NotaAjusteChave,
                        "<ajustar>",
                        string.Empty,
                        "Faltou campos necessários",
                        itor.Message));
            }

            catch (Exception ex)
            {
                // Any other exception, including one raised inside AddTag, is recorded as
                // unidentified, so Execute does not throw it.
                this.Engine.CreateError(
                    new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlNFe400.NotaAjusteChave,
                        "<ajustar>",
                        string.Empty,
                        "Erro não identificado",
                        ex.Message));
            }
        }
    }
}
