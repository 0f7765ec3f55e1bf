/*
 * Parses a delimited CTeOS400 text batch into XML, or checks it without producing output. Both
 * entry points may remove special characters and then swap the splitter character for "~" through
 * ReplaceValuesInCDATA. After that, FillSendCommandList validates the header and batch records and
 * stores one CTeOSCommand per document block in CommandList, which is filled only once per engine.
 * TransformTextToXml executes those commands into a StringBuilder and restores the splitter in the
 * output. VerifyText converts a returned error string into a TransformError, then runs
 * CommandList.Verify and a CTeOSCheckTree400. ExtractDocumentFromTxtEnv separately cuts a single
 * document, identified by access key, out of a batch text.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS
{
    using JalvaTec.eForms.DataServices.Extensions;
    using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400;
    using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send;
    using JalvaTec.eForms.DataServices.ConvertData.Trees;

    using System;
    using System.IO;
    using System.Text;


    public class TransformToXmlEngineCTeOS400 : AbstractTransformToXmlEngine
    {
        #region [Variables]

        /// <summary>
        /// Indexes into the error string returned by FillSendCommandList after VerifyText splits it
        /// on Separator: line number, record code, group name, tag and description, in that order.
        /// </summary>
        private static readonly int _numberLine = 0;
        private static readonly int _idGroup = 1;
        private static readonly int _groupName = 2;
        private static readonly int _tag = 3;
        private static readonly int _description = 4;

        #endregion

        #region [Constructor]

        public TransformToXmlEngineCTeOS400()
        {
            // Clears the static CurrentDocumentNumber, which every engine shares, whenever an
            // instance is constructed.
            AbstractTransformToXmlEngine.CurrentDocumentNumber = string.Empty;
        }

        #endregion

        #region TransformTextToXml - Convert Text to XML

        /// <summary>
        /// Only NFeEnvAssinar yields XML; other types return an empty string, with Parans.StringTxt
        /// already changed by the preprocessing.
        /// </summary>
        public override string TransformTextToXml(TransformEngineEnum type)
        {
            // Removendo caracteres especiais (shift de espaço etc.)
            if (Parans.RemoveSpecialCharEnabled)
            {
                Parans.StringTxt = Extensions.DataServiceExtensions.RemoveSpecialCaracters(Parans.StringTxt);
            }

            // Substituindo os caracteres &,<,>,Aspas,Apostrofo por [&],[<],[>],[Aspas],[Apostrofo]
            Parans.StringTxt = Extensions.DataServiceExtensions.ReplaceValuesInCDATA(Parans.StringTxt, Parans.SplitterCharacter.ToString(), "~");

            // Any error string from FillSendCommandList is ignored here; the commands built up to
            // that point are still run.
            if (type == TransformEngineEnum.NFeEnvAssinar)
                FillSendCommandList();
            else
                return string.Empty;

            StringBuilder strBldXml = new StringBuilder();

            CommandList.ExecuteCommands(strBldXml);

            // Turns "~" back into the splitter character in the produced XML, undoing the
            // substitution made on the input.
            string txt = Extensions.DataServiceExtensions.ReplaceValuesInCDATA(strBldXml.ToString(), "~", Parans.SplitterCharacter.ToString());

            strBldXml = null;

            return txt;
        }

        #endregion

        #region VerifyText - Verifies the content of a text transform engine

        /// <summary>
        /// Produces no return value: structural and content problems are recorded through
        /// CreateError.
        /// </summary>
        public override void VerifyText(TransformEngineEnum type)
        {
            // Removendo caracteres especiais (shift de espaço etc.)
            if (Parans.RemoveSpecialCharEnabled)
            {
                Parans.StringTxt = Extensions.DataServiceExtensions.RemoveSpecialCaracters(Parans.StringTxt);
            }

            // Substituindo os caracteres &,<,>,Aspas,Apostrofo por [&],[<],[>],[Aspas],[Apostrofo]
            Parans.StringTxt = Extensions.DataServiceExtensions.ReplaceValuesInCDATA(Parans.StringTxt, Parans.SplitterCharacter.ToString(), "~");


            // For Event, both loading and checking are skipped; only the character substitution
            // and its reversal happen.
            if (type != TransformEngineEnum.Event)
            {
                string ret;

                if (type == TransformEngineEnum.NFeEnvAssinar)
                    ret = FillSendCommandList();
                else
                    return;

                //Retornou algum erro do método de carregamento das informações
                if (!string.IsNullOrEmpty(ret))
                {
                    string[] reg = ret.Split(Separator);

                    CreateError(new TransformError(Convert.ToInt32(reg[_numberLine]), reg[_idGroup], reg[_groupName], reg[_tag], reg[_description]));
                }

                //preenche a lista com os comandos para o Check
                CommandList.Verify();

                // The tree checks run even when parsing stopped early, over the contexts gathered
                // in CommandList.Engine.ContextLine.
                CTeOSCheckTree400 checkTree = new CTeOSCheckTree400();

                checkTree.CreateLineTree(CommandList.Engine.ContextLine, CommandList.Engine);

                checkTree.ExecuteCheck(this);
            }

            // Retornando os caracteres especiais [&],[<],[>],[Aspas],[Apostrofo] pra &,<,>,Aspas,Apostrofo
            Parans.StringTxt = Extensions.DataServiceExtensions.ReplaceValuesInCDATA(Parans.StringTxt, "~", Parans.SplitterCharacter.ToString());
        }

        #endregion

        #region ExtractDocumentFromTxtEnv - Extract a part of text
        /// <summary>
        /// Extrai um documento de CTe específico de dentro do enveCTe.
        /// </summary>
        /// <param name="txtEnv">Texto convertido da CTe, com todos os CTes dentro</param>
        /// <param name="accessKey">Chave do CTe que será extraído</param>
        /// <param name="calcDigitVerifier">Se o dígito verificador será desconsiderado na comparação das chaves</param>
        /// <returns>Retorna o texto do CTe encontrado, com o cabeçalho do lote</returns>
        public override string ExtractDocumentFromTxtEnv(string txtEnv, string accessKey, bool calcDigitVerifier)
        {
            StringBuilder result = new StringBuilder();
            StringReader text = new StringReader(txtEnv);

            // Everything before the first "11000" plus separator is copied in front of the match
            // as the header; if that text is absent, IndexOf returns -1 and Substring throws.
            string stringHeader = txtEnv.Substring(0, txtEnv.IndexOf("11000" + Separator.ToString()));

            string strLine;
            // The outer loop also stops at the first empty line, so keys in documents after a
            // blank line are never checked.
            do
            {
                strLine = text.ReadLine();

                if (!string.IsNullOrEmpty(strLine))
                {
                    if (strLine.StartsWith("11000" + Separator.ToString()))
                    {
                        // Dropping a trailing separator keeps the key in the last field: with '|',
                        // "11000|x|K|" yields the fields 11000, x and K.
                        string[] txtFields = strLine.Trim().EndsWith(Separator.ToString()) ? strLine.Trim().Remove(strLine.Trim().Length - 1).Split(Separator) : strLine.Split(Separator);

                        string tempAccessKey = txtFields[txtFields.Length - 1].Trim();

                        string engineAccessKey = accessKey;

                        // Both keys lose their last character, so for example keys ending in 3 and
                        // 4 that are otherwise equal still match; both are then compared in their
                        // OnlyNumerics form.
                        if (calcDigitVerifier)
                        {
                            engineAccessKey = accessKey.Remove(accessKey.Length - 1);
                            tempAccessKey = tempAccessKey.Remove(tempAccessKey.Length - 1);
                        }

                        if (Extensions.DataServiceExtensions.OnlyNumerics(engineAccessKey) == Extensions.DataServiceExtensions.OnlyNumerics(tempAccessKey))
                        {
                            result.Append(stringHeader);
                            result.AppendLine(strLine);

                            // Copying stops at the next "10000" or "11000" line or at the first
                            // empty line. If no key matches, an empty string is returned.
                            do
                            {
                                strLine = text.ReadLine();

                                if (!string.IsNullOrEmpty(strLine))
                                {
                                    if (strLine.StartsWith("11000" + Separator.ToString()) || strLine.StartsWith("10000"))
                                    {
                                        break;
                                    }
                                    else if (!string.IsNullOrEmpty(strLine))
                                    {
                                        result.AppendLine(strLine);
                                    }
                                }
                            }
                            while (!string.IsNullOrEmpty(strLine));

                            // Ends the search at the first match, so for a repeated key the
                            // earlier document wins.
                            break;
                        }
                    }
                }
            }
            while (!string.IsNullOrEmpty(strLine));


            text.Close();

            string resultToText = result.ToString();

            result = null;

            return (resultToText);

        }
        #endregion

        #region [FillSendlist]

        /// <summary>
        /// Splits Parans.StringTxt into CTeOSCommand objects, one per document block. It returns
        /// null on success or when CommandList is already filled, and a separator-joined error
        /// string when the layout is wrong; exceptions become a TransformError and also return
        /// null.
        /// </summary>
        private string FillSendCommandList()
        {
            try
            {
                #region Memória

                string strline;

                StringBuilder docTextLines = new StringBuilder();

                // A filled CommandList means the text was already parsed, so calling VerifyText
                // and then TransformTextToXml does not add the commands again.
                if (!CommandList.Empty)
                    return null;

                // Filtering rewrites Parans.StringTxt before the reader is created, so all later
                // reads see the filtered text.
                if (Parans.RemoveSpacesEmpty)
                {
                    TransformTxtToXmlFilter filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                StringReader text = new StringReader(Parans.StringTxt);

                // ReadLineWithCont is used only for the header and batch lines; block lines below
                // come from text.ReadLine.
                strline = ReadLineWithCont(text);

                #endregion

                #region Header

                // Required order: header 00000, then batch 00001, then at least one document
                // block; any other start returns an error string.
                if (!string.IsNullOrEmpty(strline) && strline.StartsWith(AbstractTransformToXmlCTeOS400.CTe))
                {
                    strline = ReadLineWithCont(text);

                    AddContext(AbstractTransformToXmlCTeOS400.CTe);

                    #region Lote

                    // If the header is the last line, strline is null and the error branch's Split
                    // throws; the catch records a TransformError and the method returns null.
                    if (!string.IsNullOrEmpty(strline) && strline.StartsWith(AbstractTransformToXmlCTeOS400.CTeIdLote))
                    {
                        strline = ReadLineWithCont(text);

                        AddContext(AbstractTransformToXmlCTeOS400.CTeIdLote);
                    }
                    else
                        return NumberLine + Separator.ToString() + strline.Split(Separator)[0] + Separator.ToString() + "<enviCTe>" + Separator.ToString() + "idLote" + Separator.ToString() + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTeOS400.CTeIdLote;
                    #endregion

                }
                else
                    return NumberLine + Separator.ToString() + Separator.ToString() + "<CTe>" + Separator.ToString() + Separator.ToString() + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTeOS400.CTe;

                #endregion

                #region Nfe CTe

                do
                {
                    // If nothing follows the batch, strline is null and the empty-line branch
                    // reports that 10000 was expected; an unexpected code is reported the same
                    // way, with that code in the second field.
                    if ((!string.IsNullOrEmpty(strline) && (strline.StartsWith(AbstractTransformToXmlCTeOS400.Conhecimento) || strline.StartsWith(AbstractTransformToXmlCTeOS400.DadosAdic))))
                    {
                        //Zerando variável
                        docTextLines.Length = 0;

                        #region Criando o comando para gravar as informações da CTe

                        // Blank lines are copied into the block as well, because only the end of
                        // text or a line starting with 10000 ends this inner loop.
                        do
                        {
                            docTextLines.Append(strline).Append(Environment.NewLine);

                            strline = text.ReadLine();

                        } while (strline != null && !strline.StartsWith(AbstractTransformToXmlCTeOS400.Conhecimento));

                        // The command receives the block text and the engine shared through
                        // CommandList.Engine.
                        CommandList.AddCommand(new Commands.CTeOS400.CTeOSCommand(docTextLines.ToString(), CommandList.Engine));

                        #endregion

                    }
                    else if (string.IsNullOrEmpty(strline))
                        return NumberLine + Separator.ToString() + Separator.ToString() + "<CTe>" + Separator.ToString() + Separator.ToString() + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTeOS400.Conhecimento;
                    else
                        return NumberLine + Separator.ToString() + strline.Split(Separator)[0] + Separator.ToString() + "<CTe>" + Separator.ToString() + Separator.ToString() + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTeOS400.Conhecimento;

                } while (strline != null);

                #endregion

                return null;
            }
            catch (Exception ex)
            {
                // Stores the exception message at the current NumberLine; the caller then sees
                // null, just as on success.
                CreateError(new TransformError(NumberLine, "", "", "", "Arquivo com Formação Incorreta.", ex.Message));
                return null;
            }
        }

        #endregion
    }
}
