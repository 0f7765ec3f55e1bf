/*
 * Four commands build a <consulta> query document from separator-split records. The header reads
 * the version, sets Engine.Version and opens the document. The middle command adds tpAmb, and
 * CTeSitCommand adds the access key and an optional query type. The footer closes </consulta>. The
 * header, middle and key commands each read field 1 of their own record, and only the header has
 * no try block, so its failures reach the caller instead of the engine's error list.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Sit
{
    public class CTeSitHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeSitHeaderCommand(string data)
                : base(data) { }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            String[] dt = Data.Split(Separator);
            // Only the digit characters are kept for the numeric version: "3.00" becomes "300", so
            // Engine.Version is set to 300.
            string versao = dt[CTeSitHeaderCommand._Version];
            StringBuilder _V = new StringBuilder();
            foreach (char c in versao.ToCharArray())
            {
                if (Char.IsDigit(c))
                { _V.Append(c); }
            }
            // Convert.ToInt32 throws FormatException when no digit was found, because the
            // collected string is then empty.
            this.Engine.Version = Convert.ToInt32(_V.ToString());
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><consulta>");
            // The <versao> tag gets the raw field text, not the digit-only form used for
            // Engine.Version.
            sb.Append("<versao>").Append(dt[CTeSitHeaderCommand._Version]).Append("</versao>");
        }

        #endregion ITransformToXmlCommand Members

        private static readonly int _Version = 1;
    }

    public class CTeSitMiddleCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeSitMiddleCommand(string data)
                : base(data) { }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string dest = c.ConhecimentoDataSitTpAmb;
            string[] dt = Data.Split(Separator);
            try
            {
                // tpAmb is required. A record with only field 0 goes to the catch below as a
                // missing-field error.
                this.AddTag("tpAmb", dt[_tpAmb], sb, dest, "<consulta>");
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, dest, "<consulta>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, dest, "<consulta>", "", "Erro não identificado", ex.Message));
            }
        }

        /// <summary>
        /// Zero-based position in the split record.
        /// </summary>
        private int _tpAmb = 1;

        #endregion ITransformToXmlCommand Members
    }

    public class CTeSitCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeSitCommand(string data)
                : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            string[] dt = Data.Split(Separator);
            try
            {
                // An empty access key is turned into an IndexOutOfRangeException, so it is
                // reported through the same Faltou campos necessários path as a missing field.
                if (string.IsNullOrEmpty(dt[_chaveAcesso]))
                {
                    throw new System.IndexOutOfRangeException("O índice estava fora dos limites da matriz.");
                }
                this.AddTag("cte", dt[_chaveAcesso], sb, c.ConhecimentoDataSit, "<consulta>");
                // This check guards the optional field. Two fields (indices 0 and 1) skip
                // tpConsulta; three or more read dt[2].
                if (dt.Length > 2)
                {
                    this.AddOptionalTag("tpConsulta", dt[_tpConsulta], sb);
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoDataSit, "<consulta>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoDataSit, "<consulta>", "", "Erro não identificado", ex.Message));
            }
        }

        #endregion ITransformToXmlCommand Members

        /// <summary>
        /// Zero-based positions in the split record.
        /// </summary>
        private int _chaveAcesso = 1;
        private int _tpConsulta = 2;
    }

    public class CTeSitFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeSitFooterCommand(string data)
                : base(data) { }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            // Closes the <consulta> element opened by CTeSitHeaderCommand; the record text is
            // never read.
            sb.Append("</consulta>");
        }

        #endregion ITransformToXmlCommand Members
    }
}
