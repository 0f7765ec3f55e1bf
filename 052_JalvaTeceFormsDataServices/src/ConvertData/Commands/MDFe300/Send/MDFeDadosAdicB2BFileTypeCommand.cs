using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe de Comando da tag B2B
    /// </summary>
    public class MDFeDadosAdicB2BFileTypeCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Posição do _fileType no vetor
        /// </summary>
        private static readonly int _fileType = 1;

        /// <summary>
        /// Construtor da classe de DadosAdicB2BFileTypeCommand
        /// </summary>
        /// <param name="data">Dados carregados a partir do txt</param>
        public MDFeDadosAdicB2BFileTypeCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Executa o comando DadosAdicB2BFileType optando por substituir a tag B2B já adicionada ao documento, caso o tipo esteja preenchido
        /// </summary>
        /// <param name="sb">StringBuilder do Documento</param>
        public void Execute(StringBuilder sb)
        {
            // This must run after the B2B command, because it rewrites a B2B tag that is already
            // in the builder.
            var dados = this.Data.Split(Separator);
            try
            {
                // A blank file type leaves the document untouched.
                if (!string.IsNullOrWhiteSpace(dados[_fileType]))
                {
                    var xml = sb.ToString();
                    var subStr = string.Empty;
                    var newSubStr = string.Empty;
                    if (xml.Contains("<B2B>"))
                    {
                        // A plain <B2B> opening gets the attribute; the text from the last such
                        // tag to the end is the only part rewritten.
                        subStr = xml.Substring(xml.LastIndexOf("<B2B>"));
                        newSubStr = subStr.Replace("<B2B>", $"<B2B FileType=\"{dados[_fileType]}\">");
                    }
                    else
                    {
                        // If no plain opening exists, the last "<B2B" that already has attributes
                        // gets FileType inserted in front of them. With no B2B tag at all,
                        // LastIndexOf returns -1 and Substring throws, which the generic catch
                        // records.
                        subStr = xml.Substring(xml.LastIndexOf("<B2B "));
                        newSubStr = subStr.Replace("<B2B ", $"<B2B FileType=\"{dados[_fileType]}\" ");
                    }
                    // The builder replaces every match of the tail text, not just the last; in
                    // practice the tail occurs only once.
                    sb.Replace(subStr, newSubStr);
                }
            }
            catch (IndexOutOfRangeException ioor)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BFileType, "<B2B>", string.Empty, @"Faltou campos necessários", ioor.Message));
            }
            catch (Exception exp)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BFileType, "<B2B>", string.Empty, @"Erro não identificado", exp.Message));
            }
        }
    }
}
