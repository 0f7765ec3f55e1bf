/*
 * Turns line-based CTe text into a queue of XML-writing commands, and then either writes them into
 * a StringBuilder or hands them to verification. Execute and Verify both call
 * FillConhecimentoCommands first. That method walks this.Data line by line, tests each line's
 * prefix against record-id constants, and appends header, body and footer commands so that each
 * nested element is bracketed by its opening and closing commands. The command list is filled once
 * per instance and shared by both entry points. Format problems are reported through
 * Engine.CreateError rather than thrown to the caller.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300
{
    /// <summary>
    /// Reads one or more Conhecimento record groups into one shared command list. It serves them
    /// through ITransformToXmlCommand.Execute and through the Verify override inherited from the
    /// CTe base class.
    /// </summary>
    public class ConhecimentoCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Shared queue filled by FillConhecimentoCommands and reused by both Execute and Verify.
        /// Its Empty flag is the only thing that stops a second parse, so whichever entry point
        /// runs first decides how the list was built.
        /// </summary>
        private TransformToXmlCommandList commands;

        /// <summary>
        /// The raw text goes to the base class, and FillConhecimentoCommands reads it back later
        /// through this.Data. The engine is only passed to the command list here. Nothing is parsed
        /// until Execute or Verify is called.
        /// </summary>
        public ConhecimentoCommand(string data, AbstractTransformToXmlEngine engine) : base(data)
        {
            commands = new TransformToXmlCommandList(engine);
        }

        /// <summary>
        /// Builds the list in non-validating mode, then lets the list write into sb. If Verify
        /// already ran on this instance, the list was filled in validating mode and is reused
        /// unchanged. In that case the connector-service formation error at the top of the parse
        /// loop was never raised.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            FillConhecimentoCommands(false);

            commands.ExecuteCommands(sb);
        }

        /// <summary>
        /// Builds the list with validating set to true, then passes it to the inherited Verify
        /// overload. The validating flag matters only at one point in the parse: it suppresses the
        /// formation error reported for stray lines in connector-service mode. The list built here
        /// is the one a later Execute call uses.
        /// </summary>
        public override void Verify()
        {
            FillConhecimentoCommands(true);

            Verify(commands);
        }

        /// <summary>
        /// Recursive-descent-style reader over the whole text. Each recognised record follows the
        /// same steps: add its command, pass its id to Engine.AddContext, and fetch the next line
        /// with Engine.ReadLineWithCont. Optional records use if, repeating ones use while, and
        /// mutually exclusive ones use else-if chains. Every block ends with its footer so the
        /// commands stay balanced.
        /// </summary>
        private void FillConhecimentoCommands(bool validating)
        {
            // A filled list means an earlier Execute or Verify already parsed the data. Returning
            // here keeps the commands from being appended twice to the same list.
            if (!commands.Empty)
            {
                return;
            }

            #region Read data

            // The reader lives only for this parse. The closing InfCte, QR code and CTe footer
            // commands are added inside the using block, after the try/catch, so they are appended
            // even when parsing stopped early.
            using (StringReader sr = new StringReader(this.Data))
            {
                // i holds the current repetition limit and totalLoops counts repetitions. The pair
                // is reused by every limited loop below. An error is created once totalLoops
                // exceeds i, so with i = 10 records one to ten pass, while an eleventh and a
                // twelfth each add one more error.
                int i;
                int totalLoops;
                // Holds the most recent QR-code record line met in any pass. Its command is
                // appended only after the loop, between the InfCte footer and the CTe footer. If
                // several groups carry one, only the last survives.
                string QrCode = string.Empty;
                // The first line comes straight from the reader. Every later line is fetched
                // through Engine.ReadLineWithCont, which the code relies on to advance
                // Engine.NumberLine.
                string line = sr.ReadLine(); // Conhecimento

                // Any exception raised while reading becomes one TransformError that carries the
                // current line number and the exception message. Execution then continues with the
                // closing commands below.
                try
                {
                    // Each pass handles one Conhecimento group, from its opening record through
                    // the optional Documento block. Whatever line is left in line at the end of a
                    // pass is tested again at the top. Another Conhecimento line starts a new
                    // group in the same list; any other line goes through the skip branch.
                    while (line != null)
                    {
                        // A line that does not open a Conhecimento group is not parsed as one. Its
                        // leading id is recorded as context and the next line is fetched.
                        if (line == null || !line.StartsWith(AbstractTransformToXmlCTe300.Conhecimento))
                        {
                            // The formation error is raised only in connector-service mode and
                            // only when not validating. Outside that mode, stray lines are skipped
                            // silently until a Conhecimento line or the end of the text.
                            if (Engine.IsConnectorSrv && !validating)
                            {
                                Engine.CreateError(new TransformError(Engine.NumberLine, "", "<infCte>", "", "Arquivo com Formação Incorreta", ""));
                            }

                            // The context token is the text before the first Separator. If the
                            // first separator sits at index 5, Substring(0, 5) keeps the five
                            // characters before it. A line with no separator, where IndexOf
                            // returns -1, is used whole.
                            int ultEspacoLine = line.IndexOf(AbstractTransformToXml.Separator);
                            Engine.AddContext(ultEspacoLine == -1 ? line : line.Substring(0, ultEspacoLine));

                            line = Engine.ReadLineWithCont(sr);

                            // In connector-service mode, parsing ends at the first stray line.
                            // Otherwise continue goes back to the loop test with the freshly read
                            // line, so blocks of junk lines are skipped one by one.
                            if (Engine.IsConnectorSrv)
                            {
                                break;
                            }

                            continue;
                        }

                        Engine.AddContext(AbstractTransformToXmlCTe300.Conhecimento);

                        // The infCte record must come right after the Conhecimento record. Without
                        // it an error is created and break leaves the outer loop, not just this
                        // group. The closing commands after the catch are still added.
                        line = Engine.ReadLineWithCont(sr);

                        if (line == null || !line.StartsWith(AbstractTransformToXmlCTe300.InfCTe))
                        {
                            // Proximo Nivel
                            Engine.CreateError(new TransformError(Engine.NumberLine, "", "<infCte>", "", "Incorreto. Esperando por um registro ID " + AbstractTransformToXmlCTe300.InfCTe, ""));
                            break;
                        }

                        // The infCte header is built from the record line itself. The matching
                        // InfCteFooterCommand is added only once, after the outer loop ends,
                        // whatever number of groups were parsed.
                        commands.AddCommand(new CTeHeaderCommand(line));
                        Engine.AddContext(AbstractTransformToXmlCTe300.InfCTe);

                        line = Engine.ReadLineWithCont(sr);

                        #region Ide

                        // The ide block is optional. When present, its header, optional taker and
                        // contingency records, and footer are queued in that order. When absent,
                        // parsing moves on to compl with the same line.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoIde))
                        {
                            commands.AddCommand(new CTeIdeHeaderCommand(line));
                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoIde);

                            // Próximo
                            line = Engine.ReadLineWithCont(sr);

                            #region Modal Toma3 Taqui240+

                            // Toma3 and Toma4 are alternatives: the else-if means at most one
                            // taker form is read. Toma3 is a single record with no footer.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoIdeToma3))
                            {
                                commands.AddCommand(new CTeIdeToma3Command(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoIdeToma3);
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion Modal Toma3 Taqui240+

                            #region Modal Toma4 Taqui240+

                            else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoIdeToma4))
                            {
                                // The Toma4 record is kept because line moves on before the footer
                                // is built. Both the header and the footer command receive the
                                // same record.
                                string lineToma = line;
                                commands.AddCommand(new CTeIdeToma4HeaderCommand(lineToma));
                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoIdeToma4);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                #region EnderToma

                                // The taker address is optional. Its command gets the fixed tag
                                // name it writes under, as do the other address records below.
                                if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoIdeToma4EnderToma))
                                {
                                    commands.AddCommand(new CTeIdeToma4EnderTomaCommand(line, "<enderToma>"));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoIdeToma4EnderToma);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion EnderToma

                                // The Toma4 footer is queued whether or not an address record
                                // followed, so the taker element is always closed.
                                commands.AddCommand(new CTeIdeToma4FooterCommand(lineToma));
                            }

                            #endregion Modal Toma4 Taqui240+

                            #region Modal Contingency Taqui240+

                            // This test is independent of the taker chain, so a contingency record
                            // may follow a Toma3 block, a Toma4 block, or no taker at all.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoIdeContingency))
                            {
                                commands.AddCommand(new CTeIdeContingencyCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoIdeContingency);
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion Modal Contingency Taqui240+

                            #region Footer

                            // Closes ide unconditionally once its header was queued. The footer
                            // takes no record data.
                            commands.AddCommand(new CTeIdeFooterCommand(null));

                            #endregion Footer
                        }

                        #endregion Ide

                        #region Compl

                        // The compl block queues its header first. Its body command, built from
                        // the same compl line, is queued only after the optional fluxo and entrega
                        // sub-blocks, so the body's output follows theirs.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoCompl))
                        {
                            commands.AddCommand(new CTeComplHeaderCommand(line));

                            // <compl>
                            string lineAux;
                            // The compl line and the engine's line number at that moment are
                            // saved. The body command is built later from them, after several more
                            // lines have been read.
                            lineAux = line;
                            int nextLineComplBodyCommand = Engine.NumberLine;

                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoCompl);

                            // Próximo
                            line = Engine.ReadLineWithCont(sr);

                            #region Modal Fluxo Taqui240+

                            // The fluxo block is optional. Its header and footer are both built
                            // from the fluxo record, with any number of pass records between them.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplFluxo))
                            {
                                commands.AddCommand(new CTeComplFluxoHeaderCommand(line));

                                // <fluxo>
                                string lineFluxo;
                                lineFluxo = line;
                                // The line number of the fluxo record is kept so the footer can be
                                // queued while the engine reports that line instead of the current
                                // read position.
                                int nextLineFluxo = Engine.NumberLine;

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplFluxo);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                // Pass records repeat with no count limit. Each one is queued and
                                // the next line read until a line with another prefix appears.
                                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplFluxoPass))
                                {
                                    commands.AddCommand(new CTeComplFluxoPassCommand(line));
                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplFluxoPass);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                // The engine's line number is moved back to the fluxo record while
                                // the footer command is created and queued. It is then restored to
                                // the real read position. Without the restore, later reads and
                                // error positions would be counted from the wrong line.
                                int temp = Engine.NumberLine;

                                Engine.NumberLine = nextLineFluxo;
                                commands.AddCommand(new CTeComplFluxoFooterCommand(lineFluxo));

                                Engine.NumberLine = temp;
                            }

                            #endregion Modal Fluxo Taqui240+

                            #region Modal Entrega Taqui240+

                            // The entrega block is optional. Its header carries no record data.
                            // Inside it are two independent optional groups: a date choice, then
                            // an hour choice.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplEntrega))
                            {
                                commands.AddCommand(new CTeComplEntregaHeaderCommand(null));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplEntrega);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                #region  Sem Data

                                // The date group is an else-if chain, so at most one of SemData,
                                // ComData or NoPeriodo is read. It must come before the hour
                                // group, because the hour tests run only afterwards.
                                if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaSemData))
                                {
                                    commands.AddCommand(new CTeComplEntregaSemDataCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaSemData);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion  Sem Data

                                #region  Com Data

                                else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaComData))
                                {
                                    commands.AddCommand(new CTeComplEntregaComDataCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaComData);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion  Com Data

                                #region No Período

                                else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaNoPeriodo))
                                {
                                    commands.AddCommand(new CTeComplEntregaNoPeriodoCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaNoPeriodo);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion No Período

                                #region  Sem Hora

                                // The hour group is a separate chain started with its own if. So
                                // one hour record of SemHora, ComHora or NoInter may follow any
                                // date record, or none.
                                if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaSemHora))
                                {
                                    commands.AddCommand(new CTeComplEntregaSemHoraCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaSemHora);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion  Sem Hora

                                #region  Com Hora

                                else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaComHora))
                                {
                                    commands.AddCommand(new CTeComplEntregaComHoraCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaComHora);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion  Com Hora

                                #region  No Intervalo

                                else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaNoInter))
                                {
                                    commands.AddCommand(new CTeComplEntregaNoInterCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplEntregaNoInter);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion  No Intervalo

                                #region Footer

                                // Closes entrega even when neither a date nor an hour record was
                                // present.
                                commands.AddCommand(new CTeComplEntregaFooterCommand(null));

                                #endregion Footer
                            }

                            #endregion Modal Entrega Taqui240+

                            #region Body

                            // Same save-and-restore pattern as fluxo. The body command is built
                            // from the compl line under the line number saved when that line was
                            // current, then the real position is put back.
                            int temp2 = Engine.NumberLine;

                            Engine.NumberLine = nextLineComplBodyCommand;
                            commands.AddCommand(new CTeComplBodyCommand(lineAux));

                            Engine.NumberLine = temp2;

                            #endregion Body

                            #region Obs

                            // obsCont records are limited to 10. Every record past the tenth adds
                            // an error, but the record is still queued.
                            i = 10;
                            totalLoops = 0;

                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplObsCont))
                            {
                                commands.AddCommand(new CTeComplObsContCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplObsCont);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                totalLoops++;
                                // The test is strictly greater than the limit. With i = 10, the
                                // tenth record still passes (10 < 10 is false) and the eleventh
                                // fails (10 < 11).
                                if (i < totalLoops)
                                {
                                    // The next line has already been read at this point, so
                                    // subtracting one from Engine.NumberLine points the error back
                                    // toward the obsCont record just processed.
                                    Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.ConhecimentoComplObsCont, "<obsCont>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                }
                            }

                            // obsFisco gets its own limit of 10, with a fresh counter. obsCont
                            // records do not count toward it.
                            i = 10;
                            totalLoops = 0;

                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoComplObsFisco))
                            {
                                commands.AddCommand(new CTeComplObsFiscoCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoComplObsFisco);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                totalLoops++;
                                if (i < totalLoops)
                                {
                                    Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.ConhecimentoComplObsFisco, "<obsFisco>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                }
                            }

                            #endregion Obs

                            #region Footer

                            // Closes compl after its header, optional fluxo and entrega, body, and
                            // observation records.
                            commands.AddCommand(new CTeComplFooterCommand(null));

                            #endregion Footer
                        }

                        #endregion Compl

                        #region Emitente

                        // The emitter block queues its header at once and its footer later, both
                        // built from the emitter record, with an optional address record between
                        // them.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoEmit))
                        {
                            commands.AddCommand(new CTeEmitHeaderCommand(line));

                            string lineAux;
                            lineAux = line;
                            // Line number of the emitter record, restored onto the engine while
                            // the footer is created.
                            int nextLineComplFooterCommand = Engine.NumberLine;

                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoEmit);

                            line = Engine.ReadLineWithCont(sr);

                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoEmitEnderEmit))
                            {
                                commands.AddCommand(new CTeEmitEnderEmitCommand(line, "<enderEmit>"));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoEmitEnderEmit);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            // The footer is queued while the engine reports the emitter record's
                            // line number. The real read position is restored right after so later
                            // reads and errors continue from the right place.
                            int temp = Engine.NumberLine;
                            Engine.NumberLine = nextLineComplFooterCommand;
                            commands.AddCommand(new CTeEmitFooterCommand(lineAux));

                            Engine.NumberLine = temp;
                        }

                        #endregion Emitente

                        #region Remetente

                        // Sender block: header and footer are both built from the sender record,
                        // which is kept in lineRem because line moves on to the optional address
                        // record.
                        if (line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoRem))
                        {
                            string lineRem = line; // Identificador do remetente

                            commands.AddCommand(new CTeRemHeaderCommand(lineRem));

                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoRem);

                            // Próximo
                            line = Engine.ReadLineWithCont(sr);

                            #region Endereco do Remetente

                            // The sender address is optional. If it is missing, the footer follows
                            // the header directly.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoRemEnderRem))
                            {
                                commands.AddCommand(new CTeRemEnderRemeCommand(line, "<enderReme>"));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoRemEnderRem);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion Endereco do Remetente

                            // The footer reuses the sender record rather than the current line,
                            // which by now may belong to the next block.
                            commands.AddCommand(new CTeRemFooterCommand(lineRem));
                        }

                        #endregion Remetente

                        #region Expedidor

                        // The expedidor block has the same shape as the sender: a header and
                        // footer from one record, with an optional address record between them.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoExped))
                        {
                            string lineExped = line; // Identificador do Expedidor

                            commands.AddCommand(new CTeExpedHeaderCommand(lineExped));

                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoExped);

                            line = Engine.ReadLineWithCont(sr);

                            #region Endereco do Expedidor

                            // The expedidor address is optional. Its command is given the tag it
                            // writes under.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoEnderExped))
                            {
                                commands.AddCommand(new CTeExpedEnderExpedCommand(line, "<enderExped>"));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoEnderExped);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion Endereco do Expedidor

                            // Closes the expedidor element with its own record, not with the line
                            // now waiting to be tested.
                            commands.AddCommand(new CTeExpedFooterCommand(lineExped));
                        }

                        #endregion Expedidor

                        #region Recebedor

                        // The recebedor block has the same layout: the identifier record opens and
                        // closes it, with an optional address in the middle.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoReceb))
                        {
                            string lineReceb = line; // Identificador do Recebedor

                            commands.AddCommand(new CTeRecebHeaderCommand(lineReceb));
                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoReceb);
                            line = Engine.ReadLineWithCont(sr);

                            #region Endereco do Recebedor

                            // The recebedor address is optional. If it is missing, only the header
                            // and footer are queued.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoEnderReceb))
                            {
                                commands.AddCommand(new CTeRecebEnderRecebCommand(line, "<enderReceb>"));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoEnderReceb);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion Endereco do Recebedor

                            // The footer is built from the saved recebedor record.
                            commands.AddCommand(new CTeRecebFooterCommand(lineReceb));
                        }

                        #endregion Recebedor

                        #region Destinatario

                        // The recipient block has the same layout as the other parties: the
                        // identifier record drives both the header and footer commands.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoDest))
                        {
                            string lineDest = line; // Identificador do Destinatario

                            commands.AddCommand(new CTeDestHeaderCommand(lineDest));

                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoDest);

                            line = Engine.ReadLineWithCont(sr);

                            #region Endereco Destinatario

                            // The recipient address is optional, like the other party addresses.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoDestEnderDest))
                            {
                                commands.AddCommand(new CTeDestEnderDestCommand(line, "<enderDest>"));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoDestEnderDest);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion Endereco Destinatario

                            // Closes the recipient element with the saved identifier record.
                            commands.AddCommand(new CTeDestFooterCommand(lineDest));
                        }

                        #endregion Destinatario

                        #region Valores

                        // The service-value block takes its header from the record, then any
                        // number of component records, then a footer with no data.
                        if (line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoVPrest))
                        {
                            commands.AddCommand(new CTeVPrestHeaderCommand(line));

                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoVPrest);

                            line = Engine.ReadLineWithCont(sr);

                            #region Componente

                            // Component records repeat with no count limit.
                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoVPrestComp))
                            {
                                commands.AddCommand(new CTeVPrestCompCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoVPrestComp);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion Componente

                            commands.AddCommand(new CTeVPrestFooterCommand(null));
                        }

                        #endregion Valores

                        #region Impostos

                        // The tax block opens with a data-free header. At most one ICMS variant
                        // follows, then optional InfAdFisco and ICMSUFFim records, then a footer.
                        if (line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoImp))
                        {
                            commands.AddCommand(new CTeImpHeaderCommand(null));
                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoImp);
                            line = Engine.ReadLineWithCont(sr);

                            #region ICMS

                            // The ICMS variants are tested in a fixed order and only the first
                            // matching prefix is taken. If one record id ever began with another,
                            // the shorter one would have to stay later in the chain. A line
                            // matching none leaves the block with no ICMS record.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoImpICMS00))
                            {
                                commands.AddCommand(new CTeImpIcmsICMS00Command(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoImpICMS00);

                                line = Engine.ReadLineWithCont(sr);
                            }
                            else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoImpICMS20))
                            {
                                commands.AddCommand(new CTeImpIcmsICMS20Command(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoImpICMS20);

                                line = Engine.ReadLineWithCont(sr);
                            }
                            else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoImpICMS45))
                            {
                                commands.AddCommand(new CTeImpIcmsICMS45Command(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoImpICMS45);

                                line = Engine.ReadLineWithCont(sr);
                            }
                            else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoImpICMS60))
                            {
                                commands.AddCommand(new CTeImpIcmsICMS60Command(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoImpICMS60);

                                line = Engine.ReadLineWithCont(sr);
                            }
                            else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoImpICMS90))
                            {
                                commands.AddCommand(new CTeImpIcmsICMS90Command(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoImpICMS90);

                                line = Engine.ReadLineWithCont(sr);
                            }
                            else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoImpICMSOutraUF))
                            {
                                commands.AddCommand(new CTeImpIcmsICMSOutraUfCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoImpICMSOutraUF);

                                line = Engine.ReadLineWithCont(sr);
                            }
                            else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoImpICMSSN))
                            {
                                commands.AddCommand(new CTeImpIcmsICMSSNCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoImpICMSSN);

                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion ICMS

                            // The ICMS footer is queued even when no variant matched, so the ICMS
                            // element is closed in every case.
                            commands.AddCommand(new CTeImpICMSFooterCommand(null));

                            #region InfAdFisco

                            // Additional fiscal information is optional and is read only after the
                            // ICMS footer.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoImpInfAdicFisco))
                            {
                                commands.AddCommand(new CTeImpInfAdFiscoCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoImpInfAdicFisco);

                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion InfAdFisco

                            #region ICMSUFFim

                            // ICMSUFFim is optional and must come after InfAdFisco when both are
                            // present.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoImpICMSUFFim))
                            {
                                commands.AddCommand(new CTeImpICMSUFFimCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoImpICMSUFFim);

                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion ICMSUFFim

                            #region FooterImp

                            // Closes the tax block after its optional parts.
                            commands.AddCommand(new CTeImpFooterCommand(null));

                            #endregion FooterImp
                        }

                        #endregion Impostos

                        #region InformacaoCTeNorm

                        // A normal CTe, a complement and a cancellation are alternatives. This if
                        // and the two else-if branches after it mean at most one of the three
                        // bodies is read per group.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfCTeNorm))
                        {
                            commands.AddCommand(new CTeInfCTeNormHeaderCommand(null));

                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfCTeNorm);

                            line = Engine.ReadLineWithCont(sr);

                            #region InfCarga

                            // The infCarga header and footer are both built from the cargo record
                            // kept in lineAux, with any number of InfQ quantity records between
                            // them.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfCarga))
                            {
                                string lineAux;
                                lineAux = line;
                                commands.AddCommand(new CTeInfCTeNormInfCargaHeaderCommand(lineAux));
                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfCarga);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                #region InfQ

                                // Quantity records repeat with no count limit. Each one is queued
                                // as its own command.
                                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfQ))
                                {
                                    commands.AddCommand(new CTeInfCTeNormInfCargaInfQHeaderCommand(line));
                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfQ);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion InfQ

                                #region InfCarga Footer

                                // Closes infCarga with the saved cargo record after the quantity
                                // list.
                                commands.AddCommand(new CTeInfCTeNormInfCargaFooterCommand(lineAux));

                                #endregion InfCarga Footer
                            }

                            #endregion InfCarga

                            #region InfDoc

                            // The infDoc block holds three repeating document kinds in fixed
                            // order: InfNF records, then InfNFe, then InfOutros. Each can carry
                            // transport and cargo units with seals.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDoc))
                            {
                                commands.AddCommand(new CTeInfCTeNormInfDocHeaderCommand(null));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDoc);

                                line = Engine.ReadLineWithCont(sr);

                                #region InfNF

                                // This limit of 2000 is set once and not reset. The InfNFe and
                                // InfOutros loops below reset only totalLoops, so they run against
                                // the same 2000.
                                i = 2000;
                                totalLoops = 0;

                                // Each InfNF record opens a group. Its transport units come first,
                                // then cargo units attached directly to the note, then the InfNF
                                // footer. Finally the repetition count is checked.
                                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF))
                                {
                                    commands.AddCommand(new CTeInfCTeNormInfDocInfNFHeaderCommand(line));
                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);

                                    #region UnidadeDeTransporte

                                    // Each transport unit is queued as a header. Its own seals and
                                    // cargo units follow, and it closes with a footer built from
                                    // the same unit record.
                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidTransp))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspHeaderCommand(line));
                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidTransp);

                                        string lineAuxInfUnidTransp;
                                        // The transport-unit record is kept because line moves on
                                        // through seals and cargo units before this unit's footer
                                        // is built.
                                        lineAuxInfUnidTransp = line;

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region LacreDeUnidadeTransporte

                                        // Seals of the transport unit must come before its cargo
                                        // units. The cargo-unit loop below starts only after this
                                        // loop stops.
                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidTranspLacUnidTransp))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspLacUnidTranspCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidTranspLacUnidTransp);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion LacreDeUnidadeTransporte

                                        #region UnidadeDeCarga

                                        // Cargo units nested in a transport unit each get a
                                        // header, any number of seals, and a footer from the same
                                        // cargo record.
                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidTranspInfUnidCarga))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaHeaderCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidTranspInfUnidCarga);

                                            string lineAuxInfUnidCarga;
                                            lineAuxInfUnidCarga = line;

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);

                                            #region LacreDeUnidadeCarga

                                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCarga))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCargaCommand(line));
                                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCarga);

                                                // Próximo
                                                line = Engine.ReadLineWithCont(sr);
                                            }

                                            #region InfUnidCargaFooter

                                            // Closes this nested cargo unit with its saved record,
                                            // before the next cargo unit or the transport footer.
                                            commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaFooterCommand(lineAuxInfUnidCarga));

                                            #endregion InfUnidCargaFooter

                                            #endregion LacreDeUnidadeCarga
                                        }

                                        #region UnidadeTransporteFooter

                                        // Closes the transport unit after all its seals and cargo
                                        // units.
                                        commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspFooterCommand(lineAuxInfUnidTransp));

                                        #endregion UnidadeTransporteFooter

                                        #endregion UnidadeDeCarga
                                    }

                                    #endregion UnidadeDeTransporte

                                    #region InfUnidCarga

                                    // Cargo units not nested in a transport unit follow here.
                                    // Their record prefix differs from the nested form, and they
                                    // are read only after every transport unit of this InfNF.
                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidCarga))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidCargaHeaderCommand(line));
                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidCarga);

                                        string lineAuxInfUnidCarga;
                                        lineAuxInfUnidCarga = line;

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region LacreUnidcarga

                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidCargaLacUnidCarga))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidCargaLacUnidCargaCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFInfUnidCargaLacUnidCarga);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion LacreUnidcarga

                                        #region InfUnidCargaFooter

                                        commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidCargaFooterCommand(lineAuxInfUnidCarga));

                                        #endregion InfUnidCargaFooter
                                    }

                                    #endregion InfUnidCarga

                                    #region InfNFooter

                                    // Closes the InfNF group. The footer needs no record data.
                                    commands.AddCommand(new CTeInfCTeNormInfDocInfNFFooterCommand(null));

                                    #endregion InfNFooter

                                    #region LimitLoop

                                    // Counted per InfNF group. From the 2001st group on, each
                                    // extra group adds an error while still being queued.
                                    totalLoops++;
                                    if (i < totalLoops)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNF, "<infNF>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                    }

                                    #endregion LimitLoop
                                }

                                #endregion InfNF

                                #region InfNFe

                                // Only the counter is reset. The limit is still the 2000 set
                                // before the InfNF loop.
                                totalLoops = 0;

                                // InfNFe groups have the same structure as InfNF: transport units
                                // with seals and nested cargo units, then direct cargo units, then
                                // a footer and the limit check.
                                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFe))
                                {
                                    commands.AddCommand(new CTeInfCTeNormInfDocInfNFeHeaderCommand(line));
                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFe);

                                    #region Unidade de Transporte

                                    line = Engine.ReadLineWithCont(sr);

                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidTransp))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspHeaderCommand(line));
                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidTransp);

                                        string lineAuxInfUnidTransp;
                                        lineAuxInfUnidTransp = line;

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region LacreDeUnidadeTransporte

                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidTranspLacUnidTransp))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspLacUnidTranspCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidTranspLacUnidTransp);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion LacreDeUnidadeTransporte

                                        #region Unidade de Carga

                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidTranspInfUnidCarga))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaHeaderCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidTranspInfUnidCarga);

                                            string lineAuxInfUnidCarga;
                                            lineAuxInfUnidCarga = line;

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);

                                            #region LacreDeUnidadeCarga

                                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCarga))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCargaCommand(line));
                                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCarga);

                                                // Próximo
                                                line = Engine.ReadLineWithCont(sr);
                                            }

                                            #endregion LacreDeUnidadeCarga

                                            #region Footer UnidadeDeCarga

                                            commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaFooterCommand(lineAuxInfUnidCarga));

                                            #endregion Footer UnidadeDeCarga
                                        }

                                        #endregion Unidade de Carga

                                        #region Footer UnidadeDeTransporte

                                        commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspFooterCommand(lineAuxInfUnidTransp));

                                        #endregion Footer UnidadeDeTransporte
                                    }

                                    #endregion Unidade de Transporte

                                    #region Unidade de Carga

                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidCarga))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidCargaHeaderCommand(line));
                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidCarga);

                                        string lineAuxInfUnidCarga;
                                        lineAuxInfUnidCarga = line;

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region LacreDeUnidadeCarga

                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidCargaLacUnidCarga))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidCargaLacUnidCargaCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFeInfUnidCargaLacUnidCarga);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion LacreDeUnidadeCarga

                                        #region Footer InfUnidCarga

                                        commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidCargaFooterCommand(lineAuxInfUnidCarga));

                                        #endregion Footer InfUnidCarga
                                    }

                                    #endregion Unidade de Carga

                                    #region Footer InfNFe

                                    commands.AddCommand(new CTeInfCTeNormInfDocInfNFeFooterCommand(null));

                                    #endregion Footer InfNFe

                                    #region LimitLoop

                                    totalLoops++;
                                    if (i < totalLoops)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfNFe, "<infNFe>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                    }

                                    #endregion LimitLoop
                                }

                                #endregion InfNFe

                                #region InfOutros

                                // InfOutros groups restart the count and keep the 2000 limit from
                                // before the InfNF loop.
                                totalLoops = 0;

                                // Other-document groups follow the same nesting as the note groups
                                // above, with their own record prefixes and commands.
                                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutros))
                                {
                                    commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosHeaderCommand(line));
                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutros);

                                    #region Unidade de Transporte

                                    line = Engine.ReadLineWithCont(sr);

                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidTransp))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspHeaderCommand(line));
                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidTransp);

                                        string lineAuxInfUnidTransp;
                                        lineAuxInfUnidTransp = line;

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region LacreDeUnidadeTransporte

                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidTranspLacUnidTransp))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspLacUnidTranspCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidTranspLacUnidTransp);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion LacreDeUnidadeTransporte

                                        #region InfUnidCarga

                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidTranspInfUnidCarga))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaHeaderCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidTranspInfUnidCarga);

                                            string lineAuxInfUnidCarga;
                                            lineAuxInfUnidCarga = line;

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);

                                            #region LacreDeUnidadeCarga

                                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCarga))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCargaCommand(line));
                                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCarga);

                                                // Próximo
                                                line = Engine.ReadLineWithCont(sr);
                                            }

                                            #endregion LacreDeUnidadeCarga

                                            #region Footer UnidadeDeCarga

                                            commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaFooterCommand(lineAuxInfUnidCarga));

                                            #endregion Footer UnidadeDeCarga
                                        }

                                        #endregion InfUnidCarga

                                        #region Footer UnidadeDeTransporte

                                        commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspFooterCommand(lineAuxInfUnidTransp));

                                        #endregion Footer UnidadeDeTransporte
                                    }

                                    #endregion Unidade de Transporte

                                    #region Unidade de Carga

                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidCarga))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidCargaHeaderCommand(line));
                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidCarga);

                                        string lineAuxInfUnidCarga;
                                        lineAuxInfUnidCarga = line;

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region LacreDeUnidadeCarga

                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidCargaLacUnidCarga))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidCargaLacUnidCargaCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutrosInfUnidCargaLacUnidCarga);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion LacreDeUnidadeCarga

                                        #region Footer InfUnidCarga

                                        commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidCargaFooterCommand(lineAuxInfUnidCarga));

                                        #endregion Footer InfUnidCarga
                                    }

                                    #endregion Unidade de Carga

                                    #region InfOutrosFooter

                                    commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosFooterCommand(null));

                                    #endregion InfOutrosFooter

                                    #region LimitLoop

                                    totalLoops++;
                                    if (i < totalLoops)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.ConhecimentoInfDocInfOutros, "<infOutros>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                    }

                                    #endregion LimitLoop
                                }

                                #endregion InfOutros

                                #region InfDocFooter

                                // Closes infDoc after any mix of the three document kinds,
                                // including none.
                                commands.AddCommand(new CTeInfCTeNormInfDocFooterCommand(null));

                                #endregion InfDocFooter
                            }

                            #endregion InfDoc

                            #region DocAnt

                            // The previous-documents block: a data-free header, then any number of
                            // emitter groups, then a footer.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoDocAnt))
                            {
                                commands.AddCommand(new CTeInfCTeNormDocAntHeaderCommand(null));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoDocAnt);

                                line = Engine.ReadLineWithCont(sr);

                                #region EmiDocAnt

                                // Each emitter group is queued from its record and may hold
                                // several idDocAnt groups.
                                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoDocAntEmiDocAnt))
                                {
                                    commands.AddCommand(new CTeInfCTeNormDocAntEmiHeaderCommand(line));
                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoDocAntEmiDocAnt);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);

                                    #region IdDocAnt

                                    // The limit of 2 is reset for each emitter, so every emitter
                                    // may carry two idDocAnt groups before errors start.
                                    i = 2;
                                    totalLoops = 0;

                                    // Each idDocAnt group holds paper-document records first and
                                    // electronic-document records after them.
                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoDocAntEmiDocAntIdDocAnt))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormDocAntEmiIdHeaderCommand(null));
                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoDocAntEmiDocAntIdDocAnt);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region IdPap

                                        // Paper references repeat and must precede the electronic
                                        // ones in the same group.
                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoDocAntEmiDocAntIdDocAntPap))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormDocAntEmiIdPapCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoDocAntEmiDocAntIdDocAntPap);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion IdPap

                                        #region IdEle

                                        // Electronic references repeat after the paper ones. A
                                        // paper record after an electronic one would end the
                                        // group.
                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoDocAntEmiDocAntIdDocAntEle))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormDocAntEmiIdEleCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoDocAntEmiDocAntIdDocAntEle);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion IdEle

                                        #region IdFooter

                                        // Unlike the other limited loops, the count is checked
                                        // before this group's footer is queued. With i = 2, the
                                        // third group under one emitter adds an error.
                                        totalLoops++;
                                        if (i < totalLoops)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.ConhecimentoDocAntEmiDocAntIdDocAnt, "<idDocAnt>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                        }

                                        commands.AddCommand(new CTeInfCTeNormDocAntEmiIdFooterCommand(null));

                                        #endregion IdFooter
                                    }

                                    #endregion IdDocAnt

                                    #region DocAntFooter

                                    // Closes the emitter group after its idDocAnt groups.
                                    commands.AddCommand(new CTeInfCTeNormDocAntEmiFooterCommand(null));

                                    #endregion DocAntFooter
                                }

                                // Closes docAnt after all emitter groups.
                                commands.AddCommand(new CTeInfCTeNormDocAntFooterCommand(null));

                                #endregion EmiDocAnt
                            }

                            #endregion DocAnt

                            #region InfModal

                            // The infModal block: the header is taken from the record, then at
                            // most one transport mode from the else-if chain, then a footer that
                            // is always added.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfModal))
                            {
                                commands.AddCommand(new CTeInfModalHeaderCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfModal);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                #region Modal Rodoviario

                                // The road mode block: the header comes from the record, then occ
                                // groups, then a data-free footer.
                                if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoRodo))
                                {
                                    commands.AddCommand(new CTeInfCTeNormRodoHeaderCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoRodo);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);

                                    #region occ

                                    // occ groups are limited to 10 per road block.
                                    i = 10;
                                    totalLoops = 0;

                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoRodoOcc))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormRodoOccHeaderCommand(line));
                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoRodoOcc);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region EmiOcc

                                        // Each occ group may carry one issuer record before its
                                        // footer.
                                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoRodoEmiOcc))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormRodoOccEmiOccCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoRodoEmiOcc);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion EmiOcc

                                        #region occFooter

                                        commands.AddCommand(new CTeInfCTeNormRodoOccFooterCommand(null));

                                        #endregion occFooter

                                        #region LimitLoop

                                        totalLoops++;
                                        if (i < totalLoops)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.ConhecimentoRodoOcc, "<occ>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                        }

                                        #endregion LimitLoop
                                    }

                                    #endregion occ

                                    #region RodoFooter

                                    // Closes the road mode after its occ groups.
                                    commands.AddCommand(new CTeInfCTeNormRodoFooterCommand(null));

                                    #endregion RodoFooter
                                }

                                #endregion Modal Rodoviario

                                #region Modal Aereo

                                else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAereo))
                                {
                                    // The air mode block: optional cargo-nature block, optional
                                    // tariff, repeating dangerous-goods groups, then a footer.
                                    commands.AddCommand(new CTeInfCTeNormAereoHeaderCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAereo);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);

                                    #region NatCarga

                                    // The cargo-nature block brackets any number of
                                    // handling-information records between its header and footer.
                                    if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAereoNatCarga))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormNatCargaHeaderCommand(line));

                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAereoNatCarga);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region cInfManu

                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAereoNatCargaCInfManu))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormNatCargaCInfManuCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAereoNatCargaCInfManu);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion cInfManu

                                        #region NatCargaFooter

                                        commands.AddCommand(new CTeInfCTeNormNatCargaFooterCommand(null));

                                        #endregion NatCargaFooter
                                    }

                                    #endregion NatCarga

                                    #region aereoTarifa

                                    // The tariff record is optional and must come after the
                                    // cargo-nature block.
                                    if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAereoTarifa))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormAereoTarifaCommand(line));

                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAereoTarifa);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    #endregion aereoTarifa

                                    #region aereoPeri

                                    // Each peri group takes one optional infTotAP record and
                                    // closes with its footer. Groups repeat with no limit.
                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAereoPeri))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormAereoPeriHeaderCommand(line));

                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAereoPeri);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region infTotAPAereoPeri

                                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAereoPeriInfTotAP))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormAereoPeriInfTotAPCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAereoPeriInfTotAP);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        #endregion infTotAPAereoPeri

                                        #region aereoPeriFooter

                                        commands.AddCommand(new CTeInfCTeNormAereoPeriFooterCommand(line));

                                        #endregion aereoPeriFooter
                                    }

                                    #endregion aereoPeri

                                    #region AereoFooter

                                    // Closes the air mode after all its optional parts.
                                    commands.AddCommand(new CTeInfCTeNormAereoFooterCommand(null));

                                    #endregion AereoFooter
                                }

                                #endregion Modal Aereo

                                #region Modal AquaViario

                                else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAquav))
                                {
                                    // The waterway record is kept because it is used again for the
                                    // middle command, after the balsa records have been read.
                                    string headerAquav;
                                    headerAquav = line;

                                    commands.AddCommand(new CTeInfCTeNormAquavHeaderCommand(headerAquav));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAquav);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);

                                    #region balsa

                                    // balsa records are limited to 3. From the fourth on, each
                                    // adds an error but is still queued.
                                    i = 3;
                                    totalLoops = 0;

                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAquavBalsa))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormAquavBalsaCommand(line));
                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAquavBalsa);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region LimitLoop

                                        totalLoops++;
                                        if (i < totalLoops)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.ConhecimentoAquavBalsa, "<balsa>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                        }

                                        #endregion LimitLoop
                                    }

                                    // If the waterway record splits into fewer than 8 fields, one
                                    // empty trailing field is appended. A 7-field record with 6
                                    // separators becomes 8 fields. Only one separator is added, so
                                    // a 6-field record ends with 7 fields.
                                    if (headerAquav.Split(AbstractTransformToXml.Separator).Length < 8)
                                    {
                                        headerAquav += AbstractTransformToXml.Separator.ToString();
                                    }

                                    // The middle command, built from the possibly padded header,
                                    // is queued between the balsa records and the container
                                    // details.
                                    commands.AddCommand(new CTeInfCTeNormAquavMiddleCommand(headerAquav));

                                    #endregion balsa

                                    #region detCont

                                    // Each container-detail group holds seals, an optional
                                    // document block, and a footer. Groups repeat with no limit.
                                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAquavDetCont))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormAquavDetContHeaderCommand(line));

                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAquavDetCont);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region lacre

                                        // The seal limit of 3 is reset for every container group,
                                        // so each container may have three seals before errors
                                        // start.
                                        i = 3;
                                        totalLoops = 0;

                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAquavDetContLacre))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormAquavDetContLacreCommand(line));
                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAquavDetContLacre);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);

                                            #region lacreFooter

                                            totalLoops++;
                                            if (i < totalLoops)
                                            {
                                                Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.ConhecimentoAquavDetContLacre, "<lacre>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                            }

                                            #endregion lacreFooter
                                        }

                                        #endregion lacre

                                        #region infDocAquav

                                        // The container's document block takes any number of NF
                                        // records, then NFe records, then its footer.
                                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAquavDetContInfDoc))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocHeaderCommand(line));

                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAquavDetContInfDoc);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);

                                            #region infNFAquav

                                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAquavDetContInfDocInfNF))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocInfNFCommand(line));
                                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAquavDetContInfDocInfNF);

                                                // Proximo
                                                line = Engine.ReadLineWithCont(sr);
                                            }

                                            #endregion infNFAquav

                                            #region infNFeAquav

                                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAquavDetContInfDocInfNFe))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocInfNFeCommand(line));
                                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAquavDetContInfDocInfNFe);

                                                // Próximo
                                                line = Engine.ReadLineWithCont(sr);
                                            }

                                            #endregion infNFeAquav

                                            #region infDocFooterAquav

                                            // Closes the container's document block.
                                            commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocFooterCommand(null));

                                            #endregion infDocFooterAquav
                                        }

                                        #endregion infDocAquav

                                        #region detContFooter

                                        // Closes the container group after its seals and
                                        // documents.
                                        commands.AddCommand(new CTeInfCTeNormAquavDetContFooterCommand(null));

                                        #endregion detContFooter
                                    }

                                    #endregion detCont

                                    #region AquavFooter

                                    // Closes the waterway mode.
                                    commands.AddCommand(new CTeInfCTeNormAquavFooterCommand(null));

                                    #endregion AquavFooter
                                }

                                #endregion Modal AquaViario

                                #region Modal Ferroviario

                                else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoFerrov))
                                {
                                    // The rail record is kept for the rail footer, which is built
                                    // from it after the optional mutual-traffic block.
                                    string headerFerrov = line; // Ferroviario;

                                    commands.AddCommand(new CTeInfCTeNormFerrovHeaderCommand(headerFerrov));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoFerrov);

                                    // Proximo
                                    line = Engine.ReadLineWithCont(sr);

                                    #region trafMut

                                    // The mutual-traffic block brackets any number of railway
                                    // groups.
                                    if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoFerrovTrafMut))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormFerrovTrafMutHeaderCommand(line));

                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoFerrovTrafMut);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);

                                        #region ferroEnv

                                        // Each railway group takes one optional address record and
                                        // closes with a footer.
                                        while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoFerrovFerroEnv))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormFerrovFerroEnvHeaderCommand(line));

                                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoFerrovFerroEnv);

                                            // Próximo
                                            line = Engine.ReadLineWithCont(sr);

                                            #region enderFerro

                                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoFerrovFerroEnvEnderFerro))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormFerrovFerroEnvEnderFerroCommand(line));

                                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoFerrovFerroEnvEnderFerro);

                                                // Próximo
                                                line = Engine.ReadLineWithCont(sr);
                                            }

                                            #endregion enderFerro

                                            #region ferroEnvFooter

                                            commands.AddCommand(new CTeInfCTeNormFerrovFerroEnvFooterCommand(null));

                                            #endregion ferroEnvFooter
                                        }

                                        #endregion ferroEnv

                                        #region trafMutFooter

                                        commands.AddCommand(new CTeInfCTeNormFerrovTrafMutFooterCommand(null));

                                        #endregion trafMutFooter
                                    }

                                    #endregion trafMut

                                    #region ferroFooter

                                    // Closes the rail mode with the saved rail record.
                                    commands.AddCommand(new CTeInfCTeNormFerrovFooterCommand(headerFerrov));

                                    #endregion ferroFooter
                                }

                                #endregion Modal Ferroviario

                                #region Modal Dutoviario

                                else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoDuto))
                                {
                                    // The pipeline mode is a single record with no header and
                                    // footer pair.
                                    commands.AddCommand(new CTeInfCTeNormDutoCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoDuto);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion Modal Dutoviario

                                #region Modal Multimodal

                                else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoMultimodal))
                                {
                                    // The multimodal mode: the header comes from the record, then
                                    // one optional insurance record, then a footer.
                                    commands.AddCommand(new CTeInfCTeNormMultimodalHeaderCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoMultimodal);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);

                                    #region seg

                                    if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoMultimodalSeg))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormMultimodalSegCommand(line));

                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoMultimodalSeg);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    #endregion seg

                                    #region MultimodalFooter

                                    commands.AddCommand(new CTeInfCTeNormMultimodalFooterCommand(null));

                                    #endregion MultimodalFooter
                                }

                                #endregion Modal Multimodal

                                #region InfModalFooter

                                // Closes infModal even when no mode record matched the line after
                                // the infModal record.
                                commands.AddCommand(new CTeInfModalFooterCommand(null));

                                #endregion InfModalFooter
                            }

                            #endregion InfModal

                            #region VeicNovos

                            // New-vehicle records repeat with no limit, directly inside
                            // infCTeNorm.
                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoVeicNovos))
                            {
                                commands.AddCommand(new CTeInfCTeNormVeicNovosCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoVeicNovos);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion VeicNovos

                            #region Cobr

                            // The billing block: the header comes from the record, then one
                            // optional invoice record, then any number of duplicate records, then
                            // a footer.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoCobr))
                            {
                                commands.AddCommand(new CTeInfCTeNormCobrHeaderCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoCobr);

                                line = Engine.ReadLineWithCont(sr);

                                #region Fat

                                if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoCobrFat))
                                {
                                    commands.AddCommand(new CTeInfCTeNormCobrFatCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoCobrFat);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion Fat

                                #region Dup

                                // Duplicate records repeat and must follow the optional invoice
                                // record.
                                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoCobrDup))
                                {
                                    commands.AddCommand(new CTeInfCTeNormCobrDupCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoCobrDup);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion Dup

                                #region CobrFooter

                                commands.AddCommand(new CTeInfCTeNormCobrFooterCommand(null));

                                #endregion CobrFooter
                            }

                            #endregion Cobr

                            #region Cte SUB

                            // The substitution block: the header and footer are built from the
                            // same kept record, with either a cancellation reference or a tomaICMS
                            // group between them.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfCteSub))
                            {
                                string lineInfCteSub;
                                lineInfCteSub = line;
                                commands.AddCommand(new CTeInfCTeNormInfCteSubHeaderCommand(lineInfCteSub));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfCteSub);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                #region RefCteAnu

                                // The cancellation reference and tomaICMS are alternatives: the
                                // else-if allows only one.
                                if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfCteSubRefCteAnu))
                                {
                                    commands.AddCommand(new CTeInfCTeNormInfCteSubRefCteAnuCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfCteSubRefCteAnu);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion RefCteAnu

                                #region TomaICMS

                                else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMS))
                                {
                                    commands.AddCommand(new CTeInfCTeNormInfCteSubTomaICMSHeaderCommand(null));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMS);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);

                                    // Inside tomaICMS, at most one reference of three kinds is
                                    // read, in the order RefNFe, RefNF, RefCte. Its footer is
                                    // queued even if none matched.
                                    if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNFe))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormInfCteSubTomaICMSRefNFeCommand(line));

                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNFe);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);
                                    }
                                    else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNF))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormInfCteSubTomaICMSRefNFCommand(line));

                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNF);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);
                                    }
                                    else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefCte))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormInfCteSubTomaICMSRefCteCommand(line));

                                        Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefCte);

                                        // Próximo
                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    commands.AddCommand(new CTeInfCTeNormInfCteSubTomaICMSFooterCommand(null));
                                }

                                #endregion TomaICMS

                                // Closes the substitution block with the saved header record.
                                commands.AddCommand(new CTeInfCTeNormInfCteSubFooterCommand(lineInfCteSub));
                            }

                            #endregion Cte SUB

                            #region Glob

                            // The globalised-information record is optional and single.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfGlobalizado))
                            {
                                commands.AddCommand(new CTeInfCTeNormInfGlobalizadoCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfGlobalizado);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion Glob

                            #region InfServVinc

                            // The linked-services block: the header comes from the record, then
                            // any number of multimodal CTe records, then a footer.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfServVinc))
                            {
                                commands.AddCommand(new CTeInfCTeNormInfServVincHeaderCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfServVinc);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                #region InfCTeMultimodal

                                while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfServVincInfCTeMultimodal))
                                {
                                    commands.AddCommand(new CTeInfCTeNormInfServVincInfCTeMultimodalCommand(line));

                                    Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfServVincInfCTeMultimodal);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }

                                #endregion InfCTeMultimodal

                                #region InfServVincFooter

                                commands.AddCommand(new CTeInfCTeNormInfServVincFooterCommand(null));

                                #endregion InfServVincFooter
                            }

                            #endregion InfServVinc

                            #region CTe NORM

                            // Closes infCTeNorm after all its optional sub-blocks.
                            commands.AddCommand(new CTeInfCTeNormFooterCommand(null));

                            #endregion CTe NORM
                        }

                        #endregion InformacaoCTeNorm

                        #region InformacaoCTeComp

                        else if (line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfCTeComp))
                        {
                            // A complement body is a single record with no nested parts.
                            commands.AddCommand(new CTeInfCTeCompCommand(line));
                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfCTeComp);
                            line = Engine.ReadLineWithCont(sr);
                        }

                        #endregion InformacaoCTeComp

                        #region InformacaoCTeAnu

                        else if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfCTeAnu))
                        {
                            // A cancellation body is a single record with no nested parts.
                            commands.AddCommand(new CTeInfCTeAnuCommand(line));
                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfCTeAnu);
                            line = Engine.ReadLineWithCont(sr);
                        }

                        #endregion InformacaoCTeAnu

                        #region QRCode Taqui 270

                        // The QR-code record queues no command here. The line is only stored, and
                        // its command is appended after the loop.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoQrCode))
                        {
                            QrCode = line;
                            line = Engine.ReadLineWithCont(sr);
                        }

                        #endregion QRCode Taqui 270

                        #region Autorização XML Taqui 291

                        // The outer if and the inner while test the same prefix. The autXML
                        // records are limited to 10 per group.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAutXML))
                        {
                            i = 10;
                            totalLoops = 0;

                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoAutXML))
                            {
                                commands.AddCommand(new CTeInfCTeAutXmlCommand(line));

                                Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoAutXML);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                #region LimitLoop

                                totalLoops++;
                                if (i < totalLoops)
                                {
                                    Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.ConhecimentoAutXML, "<autXML>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                }

                                #endregion LimitLoop
                            }
                        }

                        #endregion Autorização XML Taqui 291

                        #region Responsável Técnico Taqui

                        // The technical-responsible record is optional and single.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoInfRespTec))
                        {
                            commands.AddCommand(new CTeInfRespTecCommand(line));

                            Engine.AddContext(AbstractTransformToXmlCTe300.ConhecimentoInfRespTec);

                            // Próximo
                            line = Engine.ReadLineWithCont(sr);
                        }

                        #endregion Responsável Técnico Taqui

                        #region DadosAdic

                        // The additional-data block: B2B records, directory lists, observations,
                        // barcodes and printing options follow in a fixed order, and the footer is
                        // always queued.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdic))
                        {
                            commands.AddCommand(new CTeDadosAdicHeaderCommand(null));
                            Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdic);

                            line = Engine.ReadLineWithCont(sr);

                            #region B2B

                            // Each B2B record may be followed by one file-type record. B2B records
                            // repeat with no limit.
                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicB2B))
                            {
                                commands.AddCommand(new CTeDadosAdicB2BCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicB2B);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicB2BFileType))
                                {
                                    commands.AddCommand(new CTeDadosAdicB2BFileTypeCommand(line));
                                    Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicB2BFileType);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }
                            }

                            #endregion B2B

                            #region B2BDirectory

                            // Directory records are limited to 10. Each one past the tenth adds an
                            // error.
                            i = 10;
                            totalLoops = 0;

                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicB2BDirectory))
                            {
                                commands.AddCommand(new CTeDadosAdicB2BDirectoryCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicB2BDirectory);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                #region LimitLoop

                                totalLoops++;
                                if (i < totalLoops)
                                {
                                    Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.DadosAdicB2BDirectory, "<B2BDirectory>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                }

                                #endregion LimitLoop
                            }

                            #endregion B2BDirectory

                            #region B2BPDFDirectory

                            // PDF directory records have their own limit of 10 and a fresh
                            // counter.
                            i = 10;
                            totalLoops = 0;

                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicB2BPDFDirectory))
                            {
                                commands.AddCommand(new CTeDadosAdicB2BPDFDirectoryCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicB2BPDFDirectory);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);

                                #region LimitLoop

                                totalLoops++;
                                if (i < totalLoops)
                                {
                                    Engine.CreateError(new TransformError(Engine.NumberLine - 1, AbstractTransformToXmlCTe300.DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                }

                                #endregion LimitLoop
                            }

                            #endregion B2BPDFDirectory

                            #region Obs

                            // Observation records repeat with no limit.
                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicObs))
                            {
                                commands.AddCommand(new CTeDadosAdicObsDadosAdicCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicObs);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion Obs

                            #region CodigoBarra

                            // Barcode records repeat with no limit.
                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicCodigoBarra))
                            {
                                commands.AddCommand(new CTeDadosAdicCodigoBarraCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicCodigoBarra);

                                // Proximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion CodigoBarra

                            #region ErpControl

                            // The ERP control record is optional and single.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicErpControl))
                            {
                                commands.AddCommand(new CTeDadosAdicErpControlCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicErpControl);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion ErpControl

                            #region PrinterKey

                            // The printer-key record is optional and single.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicPrinterKey))
                            {
                                commands.AddCommand(new CTeDadosAdicPrinterKeyCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicPrinterKey);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion PrinterKey

                            #region NaoImprimirDocumento

                            // Only one of the two printing-control records is read, with the
                            // do-not-print record checked first.
                            if (line != null && (line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicNaoImprimirDocumento) || line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicBloquearImpressao)))
                            {
                                if (line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicNaoImprimirDocumento))
                                {
                                    commands.AddCommand(new CTeDadosAdicNaoImprimirDocumentoCommand(line));
                                    Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicNaoImprimirDocumento);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }
                                else if (line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicBloquearImpressao))
                                {
                                    commands.AddCommand(new CTeDadosAdicBloquearImpressaoCommand(line));
                                    Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicBloquearImpressao);

                                    // Próximo
                                    line = Engine.ReadLineWithCont(sr);
                                }
                            }

                            #endregion NaoImprimirDocumento

                            #region ContingencyPrinterKey

                            // Contingency printer-key records repeat with no limit.
                            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicContingencyPrinterKey))
                            {
                                commands.AddCommand(new CTeDadosAdicContingencyPrinterKeyCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicContingencyPrinterKey);

                                // Proximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion ContingencyPrinterKey

                            #region EPrintServerAddress

                            // The print server address record is optional and single.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicEPrintServerAddress))
                            {
                                commands.AddCommand(new CTeDadosAdicEPrintServerAddressCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicEPrintServerAddress);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }

                            #endregion EPrintServerAddress

                            #region BaseForm

                            // The base-form record is optional and the last record read in this
                            // block.
                            if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DadosAdicBaseForm))
                            {
                                commands.AddCommand(new CTeDadosAdicBaseFormCommand(line));
                                Engine.AddContext(AbstractTransformToXmlCTe300.DadosAdicBaseForm);

                                // Próximo
                                line = Engine.ReadLineWithCont(sr);
                            }
                            #endregion BaseForm

                            #region FooterDadosAdic

                            // Closes the additional-data block.
                            commands.AddCommand(new CTeDadosAdicFooterCommand(null));

                            #endregion FooterDadosAdic
                        }

                        #endregion DadosAdic

                        #region Documento

                        // The Documento block is read by a helper, which queues its commands and
                        // returns the first line it did not consume so this pass ends on the right
                        // line.
                        if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.Documento))
                        {
                            line = DocumentoCommand(sr, line);
                        }

                        #endregion Documento
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the parse is reported once, with the line number current
                    // at that moment and the exception message. Parsing stops but the closing
                    // commands are still added.
                    Engine.CreateError(new TransformError(Engine.NumberLine, "", "", "", "Arquivo com Formação Incorreta", ex.Message));
                }

                // Added once after the loop, matching the infCte headers queued inside it.
                commands.AddCommand(new InfCteFooterCommand(null));

                #region QrCode

                // The QR-code command is queued only if some pass stored a QR record. It gets the
                // command list's engine along with the stored line.
                if (!string.IsNullOrEmpty(QrCode))
                {
                    commands.AddCommand(new QrCodeCommand(QrCode, commands.Engine));
                }

                #endregion QrCode

                // Final closing command, appended after every other command.
                commands.AddCommand(new CTeFooterCommand(null));
            }

            #endregion Read data
        }

        /// <summary>
        /// Reads a run of Documento records starting at line. It queues an outer header, one header
        /// and footer per record with optional contents, and an outer footer. It returns the first
        /// line that is not part of the run.
        /// </summary>
        private string DocumentoCommand(StringReader sr, string line)
        {
            // The outer header is queued before the loop, so an outer header and footer pair is
            // always added once the caller has seen a Documento line.
            commands.AddCommand(new CTeDocumentosHeaderCommand(null));

            // Each Documento record opens one document group. The loop ends at the first line with
            // another prefix.
            while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.Documento))
            {
                Engine.AddContext(AbstractTransformToXmlCTe300.Documento);
                commands.AddCommand(new CTeDocumentoHeaderCommand(null));

                // Próximo
                line = Engine.ReadLineWithCont(sr);

                // Barcode and field records are read only after a form record. Without the form,
                // the group closes with just its header and footer.
                if (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DocumentoFormulario))
                {
                    commands.AddCommand(new CTeDocumentoFormularioCommand(line));

                    Engine.AddContext(AbstractTransformToXmlCTe300.DocumentoFormulario);

                    // Próximo
                    line = Engine.ReadLineWithCont(sr);

                    #region CodigoBarra

                    // Barcode records repeat and must precede the field records.
                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DocumentoCodigoBarra))
                    {
                        commands.AddCommand(new CTeDocumentoCodigoBarraCommand(line));
                        Engine.AddContext(AbstractTransformToXmlCTe300.DocumentoCodigoBarra);

                        // Próximo
                        line = Engine.ReadLineWithCont(sr);
                    }

                    #endregion CodigoBarra

                    #region Campos

                    // Field records repeat after the barcodes.
                    while (line != null && line.StartsWith(AbstractTransformToXmlCTe300.DocumentoDados))
                    {
                        commands.AddCommand(new CTeDocumentoCamposCommand(line));
                        Engine.AddContext(AbstractTransformToXmlCTe300.DocumentoDados);

                        // Próximo
                        line = Engine.ReadLineWithCont(sr);
                    }

                    #endregion Campos
                }

                // Closes this document group whether or not it had a form.
                commands.AddCommand(new CTeDocumentoFooterCommand(null));
            }

            // Closes the whole run of document groups.
            commands.AddCommand(new CTeDocumentosFooterCommand(null));

            // Handed back so the caller's loop continues from the first unconsumed line.
            return line;
        }
    }
}
