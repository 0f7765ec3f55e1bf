/*
 * Converts a delimited CTeOS300 text batch into XML, or checks it without producing output.
 * TransformTextToXml and VerifyText both optionally strip special characters and then pass the
 * splitter character and "~" to ReplaceValuesInCDATA before parsing. FillSendCommandList then
 * reads the header and batch records and cuts the rest into one CTeOSCommand per document block
 * inside CommandList. TransformTextToXml runs those commands into XML and reverses the
 * substitution on the result. VerifyText turns a returned error string into a TransformError and
 * runs CommandList.Verify and a CTeOSCheckTree300 over the collected contexts.
 * ExtractDocumentFromTxtEnv works on its own, pulling one document out of a batch text by access
 * key.
 */
using System;
using System.IO;
using System.Text;

using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send;
using JalvaTec.eForms.DataServices.ConvertData.Trees;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS
{
    public class TransformToXmlEngineCTeOS300 : AbstractTransformToXmlEngine
    {
        #region [Variables]

        /// <summary>
        /// Positions of the fields in the error string that FillSendCommandList returns, split on
        /// Separator in VerifyText: 0 line number, 1 record code, 2 group name, 3 tag, 4
        /// description.
        /// </summary>
        private static readonly int _numberLine = 0;
        private static readonly int _idGroup = 1;
        private static readonly int _groupName = 2;
        private static readonly int _tag = 3;
        private static readonly int _description = 4;

        #endregion

        #region [Constructor]

        public TransformToXmlEngineCTeOS300()
        {
            // CurrentDocumentNumber is static on the base engine, so creating any engine clears it
            // for every engine.
            AbstractTransformToXmlEngine.CurrentDocumentNumber = string.Empty;
        }

        #endregion

        #region TransformTextToXml - Convert Text to XML

        /// <summary>
        /// Produces XML only for NFeEnvAssinar; any other type gets an empty string, after
        /// Parans.StringTxt has already been rewritten by the steps above.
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

            // The error string FillSendCommandList may return is not read here; commands it added
            // before stopping are still executed below.
            if (type == TransformEngineEnum.NFeEnvAssinar)
                FillSendCommandList();
            else
                return string.Empty;

            StringBuilder strBldXml = new StringBuilder();

            CommandList.ExecuteCommands(strBldXml);

            // Reverses the earlier substitution on the generated XML, turning "~" back into the
            // splitter character.
            string txt = Extensions.DataServiceExtensions.ReplaceValuesInCDATA(strBldXml.ToString(), "~", Parans.SplitterCharacter.ToString());

            strBldXml = null;

            return txt;
        }

        #endregion

        #region VerifyText - Verifies the content of a text transform engine

        /// <summary>
        /// Reports problems only through CreateError; nothing is returned, and for NFeEnvAssinar
        /// CommandList is left filled for a later TransformTextToXml.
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


            // Event input skips loading and checking and only goes through the substitution and
            // its reversal.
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

                // Checking still runs after an error string, over whatever commands were added
                // before parsing stopped; the tree is built from CommandList.Engine.ContextLine.
                CTeOSCheckTree300 checkTree = new CTeOSCheckTree300();

                checkTree.CreateLineTree(CommandList.Engine.ContextLine, CommandList.Engine);

                checkTree.ExecuteCheck(this);
            }

            // Retornando os caracteres especiais [&],[<],[>],[Aspas],[Apostrofo] pra &,<,>,Aspas,Apostrofo
            Parans.StringTxt = Extensions.DataServiceExtensions.ReplaceValuesInCDATA(Parans.StringTxt, "~", Parans.SplitterCharacter.ToString());
        }

        #endregion

        #region ExtractDocumentFromTxtEnv - Extract a part of text
        /// <summary>
        /// Returns the batch header followed by the first document whose 11000 line carries the
        /// given access key, or an empty string when no key matches.
        /// </summary>
        public override string ExtractDocumentFromTxtEnv(string txtEnv, string accessKey, bool calcDigitVerifier)
        {
            StringBuilder result = new StringBuilder();
            StringReader text = new StringReader(txtEnv);

            // The header is all text before the first "11000" plus separator; the batch must
            // contain one, otherwise IndexOf gives -1 and Substring throws.
            string stringHeader = txtEnv.Substring(0, txtEnv.IndexOf("11000" + Separator.ToString()));

            string strLine;
            // The search loop also ends at the first empty line, so documents after a blank line
            // are never compared.
            do
            {
                strLine = text.ReadLine();

                if (!string.IsNullOrEmpty(strLine))
                {
                    if (strLine.StartsWith("11000" + Separator.ToString()))
                    {
                        // A trailing separator is dropped before splitting, so the last field is
                        // the key: with '|', "11000|x|K|" splits into 11000, x and K, and the key
                        // is K.
                        string[] txtFields = strLine.Trim().EndsWith(Separator.ToString()) ? strLine.Trim().Remove(strLine.Trim().Length - 1).Split(Separator) : strLine.Split(Separator);

                        string tempAccessKey = txtFields[txtFields.Length - 1].Trim();

                        string engineAccessKey = accessKey;

                        // Removing the final character of both keys makes them match even when
                        // only the last digit differs; the comparison then uses the OnlyNumerics
                        // form of each.
                        if (calcDigitVerifier)
                        {
                            engineAccessKey = accessKey.Remove(accessKey.Length - 1);
                            tempAccessKey = tempAccessKey.Remove(tempAccessKey.Length - 1);
                        }

                        if (Extensions.DataServiceExtensions.OnlyNumerics(engineAccessKey) == Extensions.DataServiceExtensions.OnlyNumerics(tempAccessKey))
                        {
                            result.Append(stringHeader);
                            result.AppendLine(strLine);

                            // Lines are copied until the next "10000" or "11000" line. Reading also stops at
                            // the first empty line, so a blank line cuts the extracted document
                            // short.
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

                            // Leaves the search after the first match, so a duplicated key only
                            // yields the earlier document.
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
        /// Returns null on success, or when CommandList already holds commands, and a
        /// separator-joined error string for a layout error. Exceptions are recorded with
        /// CreateError and also yield null.
        /// </summary>
        private string FillSendCommandList()
        {
            try
            {
                #region Memória

                string strline;

                StringBuilder docTextLines = new StringBuilder();

                // Makes parsing happen once per engine: a second call on a filled list returns at
                // once, so commands are never added twice.
                if (!CommandList.Empty)
                    return null;

                // Runs before the reader is created, so the filtered text is what every line below
                // comes from.
                if (Parans.RemoveSpacesEmpty)
                {
                    TransformTxtToXmlFilter filter = new TransformTxtToXmlFilter();
                    Parans.StringTxt = filter.RemoveEmptySpaces(Parans.StringTxt, Separator.ToString());
                }

                StringReader text = new StringReader(Parans.StringTxt);

                // Header and batch lines are read with ReadLineWithCont, while lines inside
                // document blocks are read with text.ReadLine directly.
                strline = ReadLineWithCont(text);

                #endregion

                #region Header

                // Required order: header 00000, then batch 00001, then one or more document
                // blocks. Any other start returns an error string.
                if (!string.IsNullOrEmpty(strline) && strline.StartsWith(AbstractTransformToXmlCTeOS300.CTe))
                {
                    strline = ReadLineWithCont(text);

                    AddContext(AbstractTransformToXmlCTeOS300.CTe);

                    #region Lote

                    // If the header is the only line, strline is null here and the Split in the
                    // error branch throws; the catch turns that into a TransformError and null.
                    if (!string.IsNullOrEmpty(strline) && strline.StartsWith(AbstractTransformToXmlCTeOS300.CTeIdLote))
                    {
                        strline = ReadLineWithCont(text);

                        AddContext(AbstractTransformToXmlCTeOS300.CTeIdLote);
                    }
                    else
                        return NumberLine + Separator.ToString() + strline.Split(Separator)[0] + Separator.ToString() + "<enviCTe>" + Separator.ToString() + "idLote" + Separator.ToString() + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTeOS300.CTeIdLote;
                    #endregion

                }
                else
                    return NumberLine + Separator.ToString() + Separator.ToString() + "<CTe>" + Separator.ToString() + Separator.ToString() + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTeOS300.CTe;

                #endregion

                #region Nfe CTe

                do
                {
                    // When nothing follows the batch, strline is null and the empty-line branch
                    // returns the error expecting 10000; a line with any other code gets the same
                    // error, with that code in the second field.
                    if ((!string.IsNullOrEmpty(strline) && (strline.StartsWith(AbstractTransformToXmlCTeOS300.Conhecimento) || strline.StartsWith(AbstractTransformToXmlCTeOS300.DadosAdic))))
                    {
                        //Zerando variável
                        docTextLines.Length = 0;

                        #region Criando o comando para gravar as informações da CTe

                        // Empty lines inside a block are kept, since only the end of text or a new
                        // 10000 line ends this inner loop.
                        do
                        {
                            docTextLines.Append(strline).Append(Environment.NewLine);

                            strline = text.ReadLine();

                        } while (strline != null && !strline.StartsWith(AbstractTransformToXmlCTeOS300.Conhecimento));

                        // Each command gets the full text of its block and the engine shared
                        // through CommandList.Engine.
                        CommandList.AddCommand(new Commands.CTeOS300.CTeOSCommand(docTextLines.ToString(), CommandList.Engine));

                        #endregion

                    }
                    else if (string.IsNullOrEmpty(strline))
                        return NumberLine + Separator.ToString() + Separator.ToString() + "<CTe>" + Separator.ToString() + Separator.ToString() + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTeOS300.Conhecimento;
                    else
                        return NumberLine + Separator.ToString() + strline.Split(Separator)[0] + Separator.ToString() + "<CTe>" + Separator.ToString() + Separator.ToString() + "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTeOS300.Conhecimento;

                } while (strline != null);

                #endregion

                return null;
            }
            catch (Exception ex)
            {
                // The exception message is stored with the current NumberLine; the caller still
                // receives null, the same as on success.
                CreateError(new TransformError(NumberLine, "", "", "", "Arquivo com Formação Incorreta.", ex.Message));
                return null;
            }
        }

        #endregion
    }
}
