/*
 * Writes the body of a status query. Field 1, the access key, goes into an nfe tag. Field 2,
 * tpConsulta, is added as an optional tag only when the line has it. Failures are recorded through
 * Engine.CreateError under the NotaDataSit context, not thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Sit
{
    public class SitCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private int _chaveAcesso = 1, _tpConsulta = 2;
        public SitCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            string[] data = this.Data.Split(Separator);

            try
            {
                // An empty key is turned into an IndexOutOfRangeException so it is reported with
                // the same "missing fields" message as an absent key.
                if (string.IsNullOrEmpty(data[_chaveAcesso]))
                    throw new IndexOutOfRangeException("O índice estava fora dos limites da matriz.");


                AddTag("nfe", data[_chaveAcesso], sb, AbstractTransformToXmlNFe400.NotaDataSit, "<consulta>");
                // The length check keeps the optional field from throwing. A line that splits into
                // two fields writes only nfe, and a line that splits into three also writes
                // tpConsulta.
                if (data.Length > 2)
                    AddOptionalTag("tpConsulta", data[_tpConsulta], sb);

            }
            catch (IndexOutOfRangeException error)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDataSit, "<consulta>", "", "Faltou campos necessários", error.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaDataSit, "<consulta>", "", "Erro não identificado", e.Message));
            }
        }
    }
}
