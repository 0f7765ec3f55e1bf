using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Sit
{
    /// <summary>
    /// Classe responsável por ler as linhas do SPED e transformar o Conhecimento em varaiveis do Consultar SITUAÇÃO do Conhecimento
    /// </summary>
    public class CTeSitHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int _Version = 1;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeSitHeaderCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Define a ordem da criação do XML
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            string[] values = this.Data.Split(AbstractTransformToXml.Separator);
            // Field 1 holds the version. This lookup sits outside any try block, so a record
            // without it throws to the caller.
            string version = values[_Version];
            StringBuilder strVersion = new StringBuilder();

            // Keeps digits only: "4.00" gives 400 for Engine.Version, while the versao tag keeps
            // the text as written.
            foreach (char ch in version.ToCharArray())
            {
                if (char.IsDigit(ch))
                {
                    strVersion.Append(ch);
                }
            }

            // A field with no digits leaves an empty string, which Convert.ToInt32 rejects with a
            // FormatException.
            this.Engine.Version = Convert.ToInt32(strVersion.ToString());

            // Starts the document with the XML declaration and opens consulta, which the footer
            // command closes.
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><consulta>");
            sb.Append("<versao>").Append(values[_Version]).Append("</versao>");
        }
    }
}
