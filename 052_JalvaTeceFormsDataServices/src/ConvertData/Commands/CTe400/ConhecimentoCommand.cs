/*
 * Turns the line-based text in Data into an ordered list of transform commands that write the XML
 * for one or more documents into a StringBuilder. FillConhecimentoCommands walks the lines with a
 * StringReader, checks each record by its leading identifier, and appends header, body and footer
 * commands in the nesting order of the output. It reads through the engine, which also tracks the
 * current line number, the record context and the error list. The command list is filled only
 * once, by whichever of Execute or Verify runs first. Execute then runs the list, while Verify
 * hands it to the inherited check.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.Chains;


namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400
{
    /// <summary>
    /// Command for the top-level document record. It gets Data, Engine, Separator and the record
    /// identifier constants from AbstractTransformToXmlCTe400 and plugs into the command chain
    /// through ITransformToXmlCommand.
    /// </summary>
    public class ConhecimentoCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Ordered list of child commands built from Data. The order in which commands are added
        /// here is the order in which their XML is written, so every header must be added before
        /// its children and its footer.
        /// </summary>
        private TransformToXmlCommandList commands;

        /// <summary>
        /// The list gets the same engine used to read lines and record errors. The engine is
        /// reached later through this.Engine, and commands.Engine is handed to the QR code command.
        /// </summary>
        public ConhecimentoCommand(string data, AbstractTransformToXmlEngine engine) : base(data)
        {
            commands = new TransformToXmlCommandList(engine);
        }

        /// <summary>
        /// Builds the list if it is still empty, then runs each command in order against sb. If
        /// Verify ran first, the list it built is reused as it stands.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            FillConhecimentoCommands(false);

            commands.ExecuteCommands(sb);
        }

        /// <summary>
        /// Builds the list in validating mode, then passes it to the inherited Verify overload. The
        /// only effect of validating mode is to hold back the error for an unexpected top-level
        /// line.
        /// </summary>
        public override void Verify()
        {
            FillConhecimentoCommands(true);

            Verify(commands);
        }

        /// <summary>
        /// Single-pass recursive-descent parser over Data. Each level tests nextLine against a
        /// record identifier and, on a match, adds the command, registers the context and reads
        /// ahead. A group returns as soon as the next line matches none of its children. Optional
        /// records are plain ifs, choices are else-if chains and repeats are while loops, so
        /// records out of the expected order are not consumed here.
        /// </summary>
        private void FillConhecimentoCommands(bool validating)
        {
            #region ConhecimentoCommand
            // Makes the build idempotent. A second call to Execute or Verify reuses the first list
            // instead of appending a duplicate set of commands.
            if (!commands.Empty) return;

            // Shared by every limit-checked loop below. Each loop resets counter, but some of them
            // reuse the iCount value left by an earlier loop.
            int iCount;
            int counter;

            string nextLine = String.Empty;
            // Holds the most recent QR code record seen. It is written out only after the main
            // loop, after the infCte footer, so a later QR record replaces an earlier one.
            string qrCodeLine = String.Empty;

            // The reader is local to this call, so each build starts at the first line of Data.
            // The using block disposes the reader after the trailing footer commands are added.
            using (StringReader sr = new StringReader(this.Data))
            {
                // Reads the first line straight from the reader and not through the engine. Every
                // later read goes through ReadLineWithCont. An empty Data gives null here, so the
                // loop is skipped and only the closing footers are added.
                nextLine = sr.ReadLine();

                // Any exception thrown while parsing is turned into one TransformError carrying
                // the exception message. The commands added so far stay in the list and the
                // closing footers are still appended.
                try
                {
                    // Outer loop over the top-level records. After one document block is consumed,
                    // another line starting with Conhecimento begins a second block in the same
                    // list, and any other line goes to the else branch.
                    while (nextLine != null)
                    {
                        // The document root record. Everything until the matching else is the
                        // expected nested layout of one document.
                        if (nextLine != null && nextLine.StartsWith(Conhecimento))
                        {
                            // Context is recorded before the read, so the engine knows which
                            // record the next line follows.
                            this.Engine.AddContext(Conhecimento);
                            nextLine = this.Engine.ReadLineWithCont(sr);

                            // The root record must be followed directly by the infCte record. If
                            // it is not, the else near the end records an error and leaves the
                            // outer loop.
                            if (nextLine != null && nextLine.StartsWith(InfCTe))
                            {
                                // Header commands receive the raw line so they can take attribute
                                // values from its fields. Most footers get null or a saved copy of
                                // their header line.
                                commands.AddCommand(new CTeHeaderCommand(nextLine));
                                this.Engine.AddContext(InfCTe);
                                nextLine = this.Engine.ReadLineWithCont(sr);

                                // Identification group. A header is written, then the taker
                                // records, the contingency and government purchase records, then a
                                // middle part built from the saved ide line, the prepaid keys and
                                // the footer.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoIde))
                                {
                                 commands.AddCommand(new CTeIdeHeaderCommand(nextLine));
                                 this.Engine.AddContext(ConhecimentoIde);
                                 // Kept because the ide line is used again further down, by
                                 // CTeIdeMiddleCommand, after the optional child records have been
                                 // consumed.
                                 string lineIde = nextLine;
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 // Either toma3 or toma4 is taken, never both. The else-if means a
                                 // toma3 line stops the toma4 test.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoIdeToma3))
                                 {
                                     commands.AddCommand(new CTeIdeToma3Command(nextLine));
                                     this.Engine.AddContext(ConhecimentoIdeToma3);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 else if (nextLine != null && nextLine.StartsWith(ConhecimentoIdeToma4))
                                 {
                                     // Saved so the toma4 footer can be built from the same line
                                     // as its header, even after the address record has been read.
                                     string lineIdeToma4 = nextLine;
                                     commands.AddCommand(new CTeIdeToma4HeaderCommand(lineIdeToma4));
                                     this.Engine.AddContext(ConhecimentoIdeToma4);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     // Optional taker address inside toma4. The second argument is
                                     // the element name that the address command writes.
                                     if (nextLine != null && nextLine.StartsWith(ConhecimentoIdeToma4EnderToma))
                                     {
                                         commands.AddCommand(new CTeIdeToma4EnderTomaCommand(nextLine, "<enderToma>"));
                                         this.Engine.AddContext(ConhecimentoIdeToma4EnderToma);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }

                                     // The toma4 footer is always added once the toma4 header is
                                     // in, whether or not an address record followed.
                                     commands.AddCommand(new CTeIdeToma4FooterCommand(lineIdeToma4));
                                 }

                                 // Optional contingency record. It is tested after the taker
                                 // choice, so it is picked up only when it comes after the taker
                                 // records.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoIdeContingency))
                                 {
                                     commands.AddCommand(new CTeIdeContingencyCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoIdeContingency);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 // Government purchase group. Its header is followed by any number
                                 // of previous-document reference records and a footer with no
                                 // line data.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoIdeCompraGov))
                                 {
                                     commands.AddCommand(new CTeIdeCompraGovHeaderCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoIdeCompraGov);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     // Repeating child with no count limit. The loop ends at the
                                     // first line with another identifier, or at the end of input.
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoIdeCompraGovRefDFeAnt))
                                     {
                                         commands.AddCommand(new CTeIdeCompraGovRefDFeAntCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoIdeCompraGovRefDFeAnt);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }

                                     // Closes the government purchase group. It is added only when
                                     // the header was added, so the output stays balanced.
                                     commands.AddCommand(new CTeIdeCompraGovFooterCommand(null));
                                 }

                                 // Written from the ide line saved earlier. Its output therefore
                                 // comes after the optional blocks, whatever records were read in
                                 // between.
                                 commands.AddCommand(new CTeIdeMiddleCommand(lineIde));

                                 // The prepaid group header is added only if at least one prepaid
                                 // key line is present. Each key line then becomes one command,
                                 // followed by a single footer.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoIdeChPagAnt))
                                 {
                                     commands.AddCommand(new CTeIdePagAntecipadoHeaderCommand(null));
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoIdeChPagAnt))
                                     {
                                         commands.AddCommand(new CTeIdeChPagAntecipadoCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoIdeChPagAnt);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                     commands.AddCommand(new CTeIdePagAntecipadoFooterCommand(null));
                                 }

                                 // Closes the identification group. It is reached whenever the ide
                                 // header was added, including the case where no optional children
                                 // matched.
                                 commands.AddCommand(new CTeIdeFooterCommand(null));
                                }

                                // Complement group. Its header is added from the record, but the
                                // body part built from the same record is added later, after the
                                // flow and delivery subgroups.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoCompl))
                                {
                                 commands.AddCommand(new CTeComplHeaderCommand(nextLine));
                                 // The line and its line number are saved so the body command can
                                 // later be built as if at this record, even though more lines
                                 // have been read by then.
                                 string lineCompl = nextLine;
                                 int number = this.Engine.NumberLine;
                                 this.Engine.AddContext(ConhecimentoCompl);
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 // Flow subgroup. Its footer is built from the flow line, with the
                                 // engine's line number briefly set back to that line.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoComplFluxo))
                                 {
                                     commands.AddCommand(new CTeComplFluxoHeaderCommand(nextLine));
                                     string lineFooter = nextLine;
                                     int lineNumber = this.Engine.NumberLine;
                                     this.Engine.AddContext(ConhecimentoComplFluxo);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     // Collects every pass record that follows, with no count
                                     // limit.
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoComplFluxoPass))
                                     {
                                         commands.AddCommand(new CTeComplFluxoPassCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoComplFluxoPass);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }

                                     // Swaps NumberLine to the flow record's line while the footer
                                     // command is built, then restores the current value. Anything
                                     // the footer records during construction then points at the
                                     // flow line. The later reads still continue from the right
                                     // place.
                                     int tempNumber = this.Engine.NumberLine;
                                     this.Engine.NumberLine = lineNumber;
                                     commands.AddCommand(new CTeComplFluxoFooterCommand(lineFooter));
                                     this.Engine.NumberLine = tempNumber;
                                 }

                                 // Delivery subgroup. The header is written with no data, then at
                                 // most one date option, at most one time option, and the footer.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoComplEntrega))
                                 {
                                     commands.AddCommand(new CTeComplEntregaHeaderCommand(null));
                                     this.Engine.AddContext(ConhecimentoComplEntrega);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     // The three date options are exclusive. The first identifier
                                     // that matches wins and the other two are not checked for
                                     // that line.
                                     if (nextLine != null && nextLine.StartsWith(ConhecimentoComplEntregaSemData))
                                     {
                                         commands.AddCommand(new CTeComplEntregaSemDataCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoComplEntregaSemData);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                     else if (nextLine != null && nextLine.StartsWith(ConhecimentoComplEntregaComData))
                                     {
                                         commands.AddCommand(new CTeComplEntregaComDataCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoComplEntregaComData);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                     else if (nextLine != null && nextLine.StartsWith(ConhecimentoComplEntregaNoPeriodo))
                                     {
                                         commands.AddCommand(new CTeComplEntregaNoPeriodoCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoComplEntregaNoPeriodo);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }

                                     // The time options form a second exclusive chain, checked on
                                     // whatever line follows the date option, or the header if
                                     // there was no date option.
                                     if (nextLine != null && nextLine.StartsWith(ConhecimentoComplEntregaSemHora))
                                     {
                                         commands.AddCommand(new CTeComplEntregaSemHoraCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoComplEntregaSemHora);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                     else if (nextLine != null && nextLine.StartsWith(ConhecimentoComplEntregaComHora))
                                     {
                                         commands.AddCommand(new CTeComplEntregaComHoraCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoComplEntregaComHora);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                     else if (nextLine != null && nextLine.StartsWith(ConhecimentoComplEntregaNoInter))
                                     {
                                         commands.AddCommand(new CTeComplEntregaNoInterCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoComplEntregaNoInter);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }

                                     // Closes the delivery subgroup, whichever options, if any,
                                     // were present.
                                     commands.AddCommand(new CTeComplEntregaFooterCommand(null));
                                 }

                                 // Same swap as for the flow footer. The body command is built
                                 // with NumberLine set to the complement record's line, and the
                                 // current line number is put back right after.
                                 int temp = this.Engine.NumberLine;
                                 this.Engine.NumberLine = number;
                                 commands.AddCommand(new CTeComplBodyCommand(lineCompl));
                                 this.Engine.NumberLine = temp;

                                 #region loop 10 obsCont
                                 // Limit of 10 contributor observation records. counter counts the
                                 // records consumed and the error fires once counter exceeds
                                 // iCount, so every record from the 11th on is reported.
                                 iCount = 10;
                                 counter = 0;
                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoComplObsCont))
                                 {
                                     commands.AddCommand(new CTeComplObsContCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoComplObsCont);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     counter++;
                                     // The line number is taken minus one, because the next line
                                     // has already been read when the check runs. With 12 obsCont
                                     // records the check reports the 11th and 12th, each as a
                                     // separate error, and both are still added as commands.
                                     if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoComplObsCont, "<obsCont>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                 }
                                 #endregion loop 10 obsCont


                                 #region loop 10 obsFisco
                                 // Same limit rule for tax authority observations. iCount and
                                 // counter are reset, so this count does not carry over from
                                 // obsCont.
                                 iCount = 10;
                                 counter = 0;
                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoComplObsFisco))
                                 {
                                     commands.AddCommand(new CTeComplObsFiscoCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoComplObsFisco);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     counter++;
                                     if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoComplObsFisco, "<obsFisco>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                 }
                                 #endregion loop 10 obsFisco

                                 // Closes the complement group after both observation loops, even
                                 // when neither had any records.
                                 commands.AddCommand(new CTeComplFooterCommand(null));
                                }

                                // Issuer group. The header, an optional address record and a
                                // footer built from the saved issuer line, with NumberLine swapped
                                // back the same way as for the complement body.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoEmit))
                                {
                                 commands.AddCommand(new CTeEmitHeaderCommand(nextLine));
                                 // The footer needs the issuer line's own data, so it is kept
                                 // before the address record is read.
                                 string lineEmitFooter = nextLine;
                                 int number = this.Engine.NumberLine;
                                 this.Engine.AddContext(ConhecimentoEmit);
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoEmitEnderEmit))
                                 {
                                     commands.AddCommand(new CTeEmitEnderEmitCommand(nextLine, "<enderEmit>"));
                                     this.Engine.AddContext(ConhecimentoEmitEnderEmit);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 // NumberLine is put back to the issuer record while the footer is
                                 // built and restored afterwards, so later line numbers stay
                                 // correct.
                                 int temp = this.Engine.NumberLine;
                                 this.Engine.NumberLine = number;
                                 commands.AddCommand(new CTeEmitFooterCommand(lineEmitFooter));
                                 this.Engine.NumberLine = temp;
                                }

                                // Sender group. The header and footer are both built from the
                                // saved sender line, with an optional sender address in between.
                                if (nextLine.StartsWith(ConhecimentoRem))
                                {
                                 string lineRem = nextLine;
                                 commands.AddCommand(new CTeRemHeaderCommand(lineRem));
                                 this.Engine.AddContext(ConhecimentoRem);
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 // The second argument is the element name that the address
                                 // command writes, the same pattern as the other address commands.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoRemEnderRem))
                                 {
                                     commands.AddCommand(new CTeRemEnderRemeCommand(nextLine, "<enderReme>"));
                                     this.Engine.AddContext(ConhecimentoRemEnderRem);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 // Closes the sender group from the same line as its header. No
                                 // line-number swap is done here, unlike the issuer footer.
                                 commands.AddCommand(new CTeRemFooterCommand(lineRem));
                                }

                                // Shipper group. It has the same shape as the sender group:
                                // header, optional address, footer from the saved line.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoExped))
                                {
                                 string lineExped = nextLine;
                                 commands.AddCommand(new CTeExpedHeaderCommand(lineExped));
                                 this.Engine.AddContext(ConhecimentoExped);
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoEnderExped))
                                 {
                                     commands.AddCommand(new CTeExpedEnderExpedCommand(nextLine, "<enderExped>"));
                                     this.Engine.AddContext(ConhecimentoEnderExped);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 commands.AddCommand(new CTeExpedFooterCommand(lineExped));
                                }

                                // Receiver group. Same header, optional address and footer
                                // pattern.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoReceb))
                                {
                                 string lineReceb = nextLine;
                                 commands.AddCommand(new CTeRecebHeaderCommand(lineReceb));
                                 this.Engine.AddContext(ConhecimentoReceb);
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoEnderReceb))
                                 {
                                     commands.AddCommand(new CTeRecebEnderRecebCommand(nextLine, "<enderReceb>"));
                                     this.Engine.AddContext(ConhecimentoEnderReceb);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }


                                 commands.AddCommand(new CTeRecebFooterCommand(lineReceb));
                                }

                                // Recipient group. Same pattern, with the footer built from the
                                // saved recipient line.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoDest))
                                {
                                 string lineDest = nextLine;
                                 commands.AddCommand(new CTeDestHeaderCommand(lineDest));
                                 this.Engine.AddContext(ConhecimentoDest);
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoDestEnderDest))
                                 {
                                     commands.AddCommand(new CTeDestEnderDestCommand(nextLine, "<enderDest>"));
                                     this.Engine.AddContext(ConhecimentoDestEnderDest);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 commands.AddCommand(new CTeDestFooterCommand(lineDest));

                                }

                                // Service value group. The header comes from the record, followed
                                // by any number of component records and a footer with no data.
                                if (nextLine.StartsWith(ConhecimentoVPrest))
                                {
                                 commands.AddCommand(new CTeVPrestHeaderCommand(nextLine));
                                 this.Engine.AddContext(ConhecimentoVPrest);
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 // Component records repeat with no count limit until a different
                                 // identifier appears.
                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoVPrestComp))
                                 {
                                     commands.AddCommand(new CTeVPrestCompCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoVPrestComp);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 commands.AddCommand(new CTeVPrestFooterCommand(null));
                                }

                                // Tax group. The header takes no line data. Then comes at most one
                                // ICMS variant, the ICMS footer, and several optional blocks.
                                if (nextLine.StartsWith(ConhecimentoImp))
                                {
                                 commands.AddCommand(new CTeImpHeaderCommand(null));
                                 this.Engine.AddContext(ConhecimentoImp);
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 // The ICMS variants form one exclusive chain. Only the first
                                 // matching identifier is consumed, and any later variant line
                                 // falls through to the checks that follow.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoImpICMS00))
                                 {
                                     commands.AddCommand(new CTeImpIcmsICMS00Command(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpICMS00);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 else if (nextLine != null && nextLine.StartsWith(ConhecimentoImpICMS20))
                                 {
                                     commands.AddCommand(new CTeImpIcmsICMS20Command(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpICMS20);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 else if (nextLine != null && nextLine.StartsWith(ConhecimentoImpICMS45))
                                 {
                                     commands.AddCommand(new CTeImpIcmsICMS45Command(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpICMS45);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 else if (nextLine != null && nextLine.StartsWith(ConhecimentoImpICMS60))
                                 {
                                     commands.AddCommand(new CTeImpIcmsICMS60Command(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpICMS60);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 else if (nextLine != null && nextLine.StartsWith(ConhecimentoImpICMS90))
                                 {
                                     commands.AddCommand(new CTeImpIcmsICMS90Command(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpICMS90);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 else if (nextLine != null && nextLine.StartsWith(ConhecimentoImpICMSOutraUF))
                                 {
                                     commands.AddCommand(new CTeImpIcmsICMSOutraUfCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpICMSOutraUF);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 else if (nextLine != null && nextLine.StartsWith(ConhecimentoImpICMSSN))
                                 {
                                     commands.AddCommand(new CTeImpIcmsICMSSNCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpICMSSN);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 else if (nextLine != null && nextLine.StartsWith(ConhecimentoImpICMSPrevistoPagtoAntecip))
                                 {
                                     commands.AddCommand(new CTeImpIcmsICMSPrevistoPagtoAntecipCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpICMSPrevistoPagtoAntecip);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 // The ICMS footer is added even if no variant matched, so the
                                 // header and footer written around the ICMS part always pair up.
                                 commands.AddCommand(new CTeImpICMSFooterCommand(null));

                                 // Optional additional tax authority information, read directly
                                 // after the ICMS part.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoImpInfAdicFisco))
                                 {
                                     commands.AddCommand(new CTeImpInfAdFiscoCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpInfAdicFisco);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 // The total-document-value line is read at this point in the
                                 // input, but its command is added only after the
                                 // destination-state and IBS/CBS blocks. So its output comes later
                                 // than its input position.
                                 string lineTotDFe = "";
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoImpVTotDFe))
                                 {
                                     lineTotDFe = nextLine;
                                     this.Engine.AddContext(ConhecimentoImpVTotDFe);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 // Optional ICMS record for the destination state, tested only
                                 // after the total-value record has been consumed.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoImpICMSUFFim))
                                 {
                                     commands.AddCommand(new CTeImpICMSUFFimCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpICMSUFFim);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 // IBS/CBS group. The record, an optional detail group, an
                                 // optional credit reversal record and a closing footer.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoImpIBSCBS))
                                 {
                                     commands.AddCommand(new CTeImpIBSCBSCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoImpIBSCBS);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     #region loop gIBSCBS...
                                     // Detail group. State and municipal subgroups, the IBS value,
                                     // a CBS subgroup and two optional taxation records, closed by
                                     // a footer with no data.
                                     if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBS))
                                     {
                                         commands.AddCommand(new CTeImpGIBSCBSCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoImpGIBSCBS);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         // State subgroup. Deferral, refund and reduction records,
                                         // each optional and tested in that fixed order, then a
                                         // footer built from the saved state line.
                                         if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgIBSUF))
                                         {
                                             commands.AddCommand(new CTeImpGIBSCBSgIBSUFHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoImpGIBSCBSgIBSUF);
                                             string lineUF = nextLine;
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgIBSUFgDif))
                                             {
                                                 commands.AddCommand(new CTeImpGIBSCBSgIBSUFgDifCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoImpGIBSCBSgIBSUFgDif);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgIBSUFgDevTrib))
                                             {
                                                 commands.AddCommand(new CTeImpGIBSCBSgIBSUFgDevTribCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoImpGIBSCBSgIBSUFgDevTrib);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgIBSUFgRed))
                                             {
                                                 commands.AddCommand(new CTeImpGIBSCBSgIBSUFgRedCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoImpGIBSCBSgIBSUFgRed);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             // The footer uses the saved state line, not nextLine,
                                             // which by now is the record that follows the
                                             // subgroup.
                                             commands.AddCommand(new CTeImpGIBSCBSgIBSUFFooterCommand(lineUF));
                                         }

                                         // Municipal subgroup. It has the same shape and fixed
                                         // child order as the state subgroup.
                                         if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgIBSMun))
                                         {
                                             commands.AddCommand(new CTeImpGIBSCBSgIBSMunHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoImpGIBSCBSgIBSMun);
                                             string lineMun = nextLine;
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgIBSMungDif))
                                             {
                                                 commands.AddCommand(new CTeImpGIBSCBSgIBSMungDifCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoImpGIBSCBSgIBSMungDif);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgIBSMungDevTrib))
                                             {
                                                 commands.AddCommand(new CTeImpGIBSCBSgIBSMungDevTribCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoImpGIBSCBSgIBSMungDevTrib);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgIBSMungRed))
                                             {
                                                 commands.AddCommand(new CTeImpGIBSCBSgIBSMungRedCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoImpGIBSCBSgIBSMungRed);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             commands.AddCommand(new CTeImpGIBSCBSgIBSMunFooterCommand(lineMun));
                                         }

                                         // Optional IBS value record. It is checked only after
                                         // both state and municipal subgroups, so it has to come
                                         // after them in the input.
                                         if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSvIBS))
                                         {
                                             commands.AddCommand(new CTeImpGIBSCBSvIBSCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoImpGIBSCBSvIBS);
                                             nextLine = this.Engine.ReadLineWithCont(sr);
                                         }

                                         // CBS subgroup. Deferral, refund and reduction records as
                                         // in the others, plus one more optional record, then a
                                         // footer from the saved CBS line.
                                         if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgCBS))
                                         {
                                             commands.AddCommand(new CTeImpGIBSCBSgCBSHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoImpGIBSCBSgCBS);
                                             string lineCBS = nextLine;
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgCBSgDif))
                                             {
                                                 commands.AddCommand(new CTeImpGIBSCBSgCBSgDifCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoImpGIBSCBSgCBSgDif);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgCBSgDevTrib))
                                             {
                                                 commands.AddCommand(new CTeImpGIBSCBSgCBSgDevTribCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoImpGIBSCBSgCBSgDevTrib);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgCBSgRed))
                                             {
                                                 commands.AddCommand(new CTeImpGIBSCBSgCBSgRedCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoImpGIBSCBSgCBSgRed);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgCBSgALCZFMCBS))
                                             {
                                                 commands.AddCommand(new CTeImpGIBSCBSgCBSgALCZFMCBSCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoImpGIBSCBSgCBSgALCZFMCBS);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             commands.AddCommand(new CTeImpGIBSCBSgCBSFooterCommand(lineCBS));
                                         }

                                         // The regular taxation and government-purchase taxation
                                         // records are each optional and checked in this order.
                                         if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgTribRegular))
                                         {
                                             commands.AddCommand(new CTeImpGIBSCBSgTribRegularCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoImpGIBSCBSgTribRegular);
                                             nextLine = this.Engine.ReadLineWithCont(sr);
                                         }

                                         if (nextLine != null && nextLine.StartsWith(ConhecimentoImpGIBSCBSgTribCompraGov))
                                         {
                                             commands.AddCommand(new CTeImpGIBSCBSgTribCompraGovCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoImpGIBSCBSgTribCompraGov);
                                             nextLine = this.Engine.ReadLineWithCont(sr);
                                         }

                                         // Closes the detail group once its header has been added,
                                         // whichever children were present.
                                         commands.AddCommand(new CTeImpGIBSCBSFooterCommand(null));
                                     }
                                     #endregion loop gIBSCBS...

                                     // Optional credit reversal record. It sits outside the detail
                                     // group but inside the IBS/CBS group.
                                     if (nextLine != null && nextLine.StartsWith(ConhecimentoImpIBSCBSgEstornoCred))
                                     {
                                         commands.AddCommand(new CTeImpIBSCBSgEstornoCredCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoImpIBSCBSgEstornoCred);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }

                                     commands.AddCommand(new CTeImpIBSCBSFooterCommand(null));
                                 }

                                 // Adds the total-value command only when such a line was captured
                                 // above. An empty capture means the record was absent.
                                 if (!string.IsNullOrEmpty(lineTotDFe))
                                 {
                                     commands.AddCommand(new CTeImpVTotDFeCommand(lineTotDFe));
                                 }

                                 // Closes the whole tax group after every optional block, the
                                 // delayed total-value command included.
                                 commands.AddCommand(new CTeImpFooterCommand(null));
                                }

                                // Payment links group. The header is added only when the first
                                // payment record is seen, and the same identifier then drives the
                                // loop.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoPgtoVincPgto))
                                {
                                 commands.AddCommand(new CTePgtoVincHeaderCommand(null));
                                 #region loop 99 pgto
                                 // Limit of 99 payment records. The 100th and every later one each
                                 // raise an error while still being added.
                                 iCount = 99;
                                 counter = 0;
                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoPgtoVincPgto))
                                 {
                                     commands.AddCommand(new CTePgtoVincPgtoCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoPgtoVincPgto);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     counter++;
                                     if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoPgtoVincPgto, "<pgto>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                 }
                                 #endregion loop 99 pgto

                                 commands.AddCommand(new CTePgtoVincFooterCommand(null));
                                }

                                // Normal document branch. The else-if further down makes it
                                // exclusive with the complement document branch, so a document
                                // holds one or the other.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoInfCTeNorm))
                                {
                                 commands.AddCommand(new CTeInfCTeNormHeaderCommand(null));
                                 this.Engine.AddContext(ConhecimentoInfCTeNorm);
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 // Cargo information. The header and footer are built from the
                                 // saved cargo line, with any number of quantity records in
                                 // between.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoInfCarga))
                                 {
                                     string lineInfCarga = nextLine;
                                     commands.AddCommand(new CTeInfCTeNormInfCargaHeaderCommand(lineInfCarga));
                                     this.Engine.AddContext(ConhecimentoInfCarga);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     // Each quantity record becomes its own header-style command.
                                     // No separate footer is added per quantity.
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoInfQ))
                                     {
                                         commands.AddCommand(new CTeInfCTeNormInfCargaInfQHeaderCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoInfQ);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }

                                     commands.AddCommand(new CTeInfCTeNormInfCargaFooterCommand(lineInfCarga));
                                 }

                                 // Documents group. Four repeating kinds, each optional: paper
                                 // notes, electronic notes, other documents, and a fourth kind.
                                 // Each kind has its own loop and counter.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoInfDoc))
                                 {
                                     commands.AddCommand(new CTeInfCTeNormInfDocHeaderCommand(null));
                                     this.Engine.AddContext(ConhecimentoInfDoc);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                     #region loop 2000 infNF
                                     // iCount is set to 2000 only here. The electronic,
                                     // other-document and fourth-kind loops below reset counter
                                     // but keep this iCount, so each of them is also capped at
                                     // 2000.
                                     iCount = 2000;
                                     counter = 0;
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNF))
                                     {
                                         commands.AddCommand(new CTeInfCTeNormInfDocInfNFHeaderCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoInfDocInfNF);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         #region loop 10 InfUnidTransp
                                         // Transport units for one note. Each holds its own seal
                                         // records and nested cargo units, and its footer comes
                                         // from the saved unit line.
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFInfUnidTransp))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoInfDocInfNFInfUnidTransp);
                                             string lineInfUnidTransp = nextLine;
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             #region loop 10 LacUnidTransp
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFInfUnidTranspLacUnidTransp))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspLacUnidTranspCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoInfDocInfNFInfUnidTranspLacUnidTransp);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }
                                             #endregion loop 10 LacUnidTransp

                                             #region loop 10 InfUnidCarga
                                             // Cargo units nested inside a transport unit. Each
                                             // has its own seals and a footer from the saved cargo
                                             // unit line.
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFInfUnidTranspInfUnidCarga))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaHeaderCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoInfDocInfNFInfUnidTranspInfUnidCarga);
                                                 string lineInfUnidCarga = nextLine;
                                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                                 #region loop 10 LacUnidCarga
                                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCarga))
                                                 {
                                                     commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCargaCommand(nextLine));
                                                     this.Engine.AddContext(ConhecimentoInfDocInfNFInfUnidTranspInfUnidCargaLacUnidCarga);
                                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                                 }
                                                 #endregion loop 10 LacUnidCarga

                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspInfUnidCargaFooterCommand(lineInfUnidCarga));
                                             }
                                             #endregion loop 10 InfUnidCarga

                                             commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidTranspFooterCommand(lineInfUnidTransp));
                                         }
                                         #endregion loop 10 InfUnidTransp

                                         #region loop 10 InfUnidCarga
                                         // Cargo units directly under the note, outside any
                                         // transport unit. They are read only after every
                                         // transport unit has ended.
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFInfUnidCarga))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidCargaHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoInfDocInfNFInfUnidCarga);
                                             string lineInfUnidCar = nextLine;
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             #region loop 10 LacUnidCarga
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFInfUnidCargaLacUnidCarga))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidCargaLacUnidCargaCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoInfDocInfNFInfUnidCargaLacUnidCarga);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }
                                             #endregion loop 10 LacUnidCarga

                                             commands.AddCommand(new CTeInfCTeNormInfDocInfNFInfUnidCargaFooterCommand(lineInfUnidCar));
                                         }
                                         #endregion loop 10 InfUnidCarga
                                         // Closes one note before counting it. So the count is per
                                         // note, not per nested unit.
                                         commands.AddCommand(new CTeInfCTeNormInfDocInfNFFooterCommand(null));

                                         // The 2001st note and every later one each produce an
                                         // error. Nested transport and cargo units have no count
                                         // check.
                                         counter++;
                                         if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoInfDocInfNF, "<infNF>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                     }
                                     #endregion loop 2000 infNF

                                     #region loop 2000 infNFe
                                     // counter is reset for electronic notes while iCount keeps
                                     // the 2000 set above, so the same limit applies.
                                     counter = 0;
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFe))
                                     {
                                         commands.AddCommand(new CTeInfCTeNormInfDocInfNFeHeaderCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoInfDocInfNFe);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         #region loop 10 InfUnidTransp
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFeInfUnidTransp))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoInfDocInfNFeInfUnidTransp);
                                             string lineInfUnidTransp = nextLine;
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             #region loop 10 LacUnidTransp
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFeInfUnidTranspLacUnidTransp))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspLacUnidTranspCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoInfDocInfNFeInfUnidTranspLacUnidTransp);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }
                                             #endregion loop 10 LacUnidTransp

                                             #region loop 10 InfUnidCarga
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFeInfUnidTranspInfUnidCarga))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaHeaderCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoInfDocInfNFeInfUnidTranspInfUnidCarga);
                                                 string lineInfUnidCarga = nextLine;
                                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                                 #region loop 10 LacUnidCarga
                                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCarga))
                                                 {
                                                     commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCargaCommand(nextLine));
                                                     this.Engine.AddContext(ConhecimentoInfDocInfNFeInfUnidTranspInfUnidCargaLacUnidCarga);
                                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                                 }
                                                 #endregion loop 10 LacUnidCarga

                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspInfUnidCargaFooterCommand(lineInfUnidCarga));
                                             }
                                             #endregion loop 10 InfUnidCarga

                                             commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidTranspFooterCommand(lineInfUnidTransp));
                                         }
                                         #endregion loop 10 InfUnidTransp

                                         #region loop 10 InfUnidCarga
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFeInfUnidCarga))
                                         {

                                             commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidCargaHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoInfDocInfNFeInfUnidCarga);
                                             string lineInfUnidCar = nextLine;
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             #region loop 10 LacUnidCarga
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfNFeInfUnidCargaLacUnidCarga))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidCargaLacUnidCargaCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoInfDocInfNFeInfUnidCargaLacUnidCarga);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }
                                             #endregion loop 10 LacUnidCarga

                                             commands.AddCommand(new CTeInfCTeNormInfDocInfNFeInfUnidCargaFooterCommand(lineInfUnidCar));
                                         }
                                         #endregion loop 10 InfUnidCarga

                                         commands.AddCommand(new CTeInfCTeNormInfDocInfNFeFooterCommand(null));

                                         counter++;
                                         if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoInfDocInfNFe, "<infNFe>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                     }
                                     #endregion loop 2000 infNFe

                                     #region loop 2000 infOutros
                                     // Other-document loop. counter is reset, and iCount still
                                     // holds 2000.
                                     counter = 0;
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfOutros))
                                     {
                                         commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosHeaderCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoInfDocInfOutros);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         #region loop 10 InfUnidTransp
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfOutrosInfUnidTransp))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoInfDocInfOutrosInfUnidTransp);
                                             string lineInfUnidTransp = nextLine;
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             #region loop 10 LacUnidTransp
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfOutrosInfUnidTranspLacUnidTransp))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspLacUnidTranspCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoInfDocInfOutrosInfUnidTranspLacUnidTransp);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }
                                             #endregion loop 10 LacUnidTransp

                                             #region loop 10 InfUnidCarga
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfOutrosInfUnidTranspInfUnidCarga))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaHeaderCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoInfDocInfOutrosInfUnidTranspInfUnidCarga);
                                                 string lineInfUnidCarga = nextLine;
                                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                                 #region loop 10 LacUnidCarga
                                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCarga))
                                                 {
                                                     commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCargaCommand(nextLine));
                                                     this.Engine.AddContext(ConhecimentoInfDocInfOutrosInfUnidTranspInfUnidCargaLacUnidCarga);
                                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                                 }
                                                 #endregion loop 10 LacUnidCarga

                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspInfUnidCargaFooterCommand(lineInfUnidCarga));
                                             }
                                             #endregion loop 10 InfUnidCarga

                                             commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidTranspFooterCommand(lineInfUnidTransp));
                                         }
                                         #endregion loop 10 InfUnidTransp

                                         #region loop 10 InfUnidCarga
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfOutrosInfUnidCarga))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidCargaHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoInfDocInfOutrosInfUnidCarga);
                                             string lineInfUnidCar = nextLine;
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             #region loop 10 LacUnidCarga
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfOutrosInfUnidCargaLacUnidCarga))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidCargaLacUnidCargaCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoInfDocInfOutrosInfUnidCargaLacUnidCarga);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }
                                             #endregion loop 10 LacUnidCarga

                                             commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosInfUnidCargaFooterCommand(lineInfUnidCar));
                                         }
                                         #endregion loop 10 InfUnidCarga
                                         commands.AddCommand(new CTeInfCTeNormInfDocInfOutrosFooterCommand(null));

                                         counter++;
                                         if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoInfDocInfOutros, "<infOutros>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                     }
                                     #endregion loop 2000 infOutros

                                     #region loop 2000 infDCe
                                     // The fourth document kind has single-line records with no
                                     // nested units, also capped at 2000 through the iCount left
                                     // from above.
                                     counter = 0;
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoInfDocInfDCe))
                                     {
                                         commands.AddCommand(new CTeInfCTeNormInfDocInfDCeCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoInfDocInfDCe);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         counter++;
                                         if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoInfDocInfDCe, "<infDCe>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                     }
                                     #endregion loop 2000 infDCe

                                     // Closes the documents group after all four loops, even when
                                     // none of them had a record.
                                     commands.AddCommand(new CTeInfCTeNormInfDocFooterCommand(null));
                                 }

                                 // Previous documents group. Issuer entries, each holding
                                 // identification groups that contain paper and electronic
                                 // references.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoDocAnt))
                                 {
                                     commands.AddCommand(new CTeInfCTeNormDocAntHeaderCommand(null));
                                     this.Engine.AddContext(ConhecimentoDocAnt);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     #region loop 1000 emiDocAnt
                                     // No limit check on issuer entries. The counter used inside
                                     // belongs to the identification loop and is reset for each
                                     // issuer.
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoDocAntEmiDocAnt))
                                     {
                                         commands.AddCommand(new CTeInfCTeNormDocAntEmiHeaderCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoDocAntEmiDocAnt);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         #region loop 2 idDocAnt
                                         // Reset for each issuer, so at most 2 identification
                                         // groups per issuer. The third and later ones raise an
                                         // error.
                                         iCount = 2;
                                         counter = 0;
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoDocAntEmiDocAntIdDocAnt))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormDocAntEmiIdHeaderCommand(null));
                                             this.Engine.AddContext(ConhecimentoDocAntEmiDocAntIdDocAnt);
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             #region loop 2 idDocAntPap
                                             // Paper references come first, then electronic ones.
                                             // An electronic reference followed by a paper one
                                             // ends this group, and the paper line then falls
                                             // through to the next checks.
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoDocAntEmiDocAntIdDocAntPap))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormDocAntEmiIdPapCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoDocAntEmiDocAntIdDocAntPap);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }
                                             #endregion loop idDocAntPap

                                             #region loop idDocAntEle
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoDocAntEmiDocAntIdDocAntEle))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormDocAntEmiIdEleCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoDocAntEmiDocAntIdDocAntEle);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }
                                             #endregion loop idDocAntEle

                                             // The count and limit check run before the
                                             // identification footer is added, so an error is
                                             // recorded while the group is still open.
                                             counter++;
                                             if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoDocAntEmiDocAntIdDocAnt, "<idDocAnt>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }

                                             commands.AddCommand(new CTeInfCTeNormDocAntEmiIdFooterCommand(null));
                                             
                                         }
                                         #endregion loop 2 idDocAnt

                                         commands.AddCommand(new CTeInfCTeNormDocAntEmiFooterCommand(null));
                                     }
                                     #endregion loop 1000 emiDocAnt

                                     commands.AddCommand(new CTeInfCTeNormDocAntFooterCommand(null));
                                 }

                                 // Transport mode group. At most one mode is read from the else-if
                                 // chain that follows. Its header is built from the record, and a
                                 // footer with no data is added.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoInfModal))
                                 {
                                     commands.AddCommand(new CTeInfModalHeaderCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoInfModal);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     // Road mode. Its occurrence records are limited to 10, and
                                     // each may carry an optional issuer record.
                                     if (nextLine != null && nextLine.StartsWith(ConhecimentoRodo))
                                     {
                                         commands.AddCommand(new CTeInfCTeNormRodoHeaderCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoRodo);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         #region loop 10 Occ
                                         // Reset here because earlier loops may have left other
                                         // values in iCount and counter.
                                         iCount = 10;
                                         counter = 0;
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoRodoOcc))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormRodoOccHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoRodoOcc);
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoRodoEmiOcc))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormRodoOccEmiOccCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoRodoEmiOcc);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             commands.AddCommand(new CTeInfCTeNormRodoOccFooterCommand(null));

                                             counter++;
                                             if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoRodoOcc, "<occ>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                         }
                                         #endregion loop 10 Occ

                                         commands.AddCommand(new CTeInfCTeNormRodoFooterCommand(null));

                                     }
                                     else if (nextLine != null && nextLine.StartsWith(ConhecimentoAereo))
                                     {
                                         // Air mode. Optional cargo nature with manifest records,
                                         // an optional tariff, and any number of hazardous goods
                                         // groups, in that order.
                                         commands.AddCommand(new CTeInfCTeNormAereoHeaderCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoAereo);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         #region infNatCarga
                                         if (nextLine != null && nextLine.StartsWith(ConhecimentoAereoNatCarga))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormNatCargaHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoAereoNatCarga);
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             #region loop 20 cInfManu
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoAereoNatCargaCInfManu))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormNatCargaCInfManuCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoAereoNatCargaCInfManu);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }
                                             #endregion loop 20 cInfManu

                                             commands.AddCommand(new CTeInfCTeNormNatCargaFooterCommand(null));
                                         }
                                         #endregion infNatCarga

                                         #region tarifa
                                         // Tariff is a single optional record, read only after the
                                         // cargo nature block.
                                         if (nextLine != null && nextLine.StartsWith(ConhecimentoAereoTarifa))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormAereoTarifaCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoAereoTarifa);
                                             nextLine = this.Engine.ReadLineWithCont(sr);
                                         }
                                         #endregion tarifa

                                         #region periMult
                                         // Each hazardous goods record may be followed by one
                                         // total record, and its footer is added straight away.
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoAereoPeri))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormAereoPeriHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoAereoPeri);
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoAereoPeriInfTotAP))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormAereoPeriInfTotAPCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoAereoPeriInfTotAP);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                             }

                                             commands.AddCommand(new CTeInfCTeNormAereoPeriFooterCommand(nextLine));
                                         }
                                         #endregion periMult

                                         commands.AddCommand(new CTeInfCTeNormAereoFooterCommand(null));

                                     }
                                     else if (nextLine != null && nextLine.StartsWith(ConhecimentoAquav))
                                     {
                                         // Kept so the middle and footer commands can use the
                                         // waterway record again after the barge records have been
                                         // read.
                                         string lineAquav = nextLine;

                                         commands.AddCommand(new CTeInfCTeNormAquavHeaderCommand(lineAquav));
                                         this.Engine.AddContext(ConhecimentoAquav);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         #region loop 3 balsa
                                         // Limit of 3 barge records. The 4th and later ones each
                                         // produce an error.
                                         iCount = 3;
                                         counter = 0;
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoAquavBalsa))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormAquavBalsaCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoAquavBalsa);
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             counter++;
                                             if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoAquavBalsa, "<balsa>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                         }
                                         #endregion loop 3 balsa

                                         // Pads the saved line so it splits into at least 8 parts
                                         // before the middle and footer commands use it. A line
                                         // that splits into 7 parts gets one more Separator,
                                         // giving an empty 8th part. A line with 8 or more parts
                                         // is left as it is.
                                         if(lineAquav.Split(Separator).Length < 8) lineAquav += Separator;
                                         // The padded line is used for the middle command and for
                                         // the footer, in the same form.
                                         commands.AddCommand(new CTeInfCTeNormAquavMiddleCommand(lineAquav));

                                         #region loop 3 detCont
                                         // Limit check for container records. iCount and counter
                                         // are set here, but the lacre loop inside resets both,
                                         // and this loop increments nothing afterwards.
                                         iCount = 3;
                                         counter = 0;
                                         while (nextLine != null && nextLine.StartsWith(ConhecimentoAquavDetCont))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormAquavDetContHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoAquavDetCont);
                                             nextLine = this.Engine.ReadLineWithCont(sr);
                                             #region loop 3 lacre
                                             // Seals are counted per container, since counter goes
                                             // back to zero each time a container is opened. The
                                             // 4th seal of a container is the first to be
                                             // reported.
                                             iCount = 3;
                                             counter = 0;
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoAquavDetContLacre))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormAquavDetContLacreCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoAquavDetContLacre);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                                 counter++;
                                                 if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoAquavDetContLacre, "<lacre>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                             }
                                             #endregion loop 3 lacre

                                             // Optional document group inside a container. Paper
                                             // notes come before electronic notes, and neither has
                                             // a count check.
                                             if (nextLine != null && nextLine.StartsWith(ConhecimentoAquavDetContInfDoc))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocHeaderCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoAquavDetContInfDoc);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                                 #region loop (500) infNF
                                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoAquavDetContInfDocInfNF))
                                                 {
                                                     commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocInfNFCommand(nextLine));
                                                     this.Engine.AddContext(ConhecimentoAquavDetContInfDocInfNF);
                                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                                 }
                                                 #endregion loop (500) infNF

                                                 #region loop (500) infNFe
                                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoAquavDetContInfDocInfNFe))
                                                 {
                                                     commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocInfNFeCommand(nextLine));
                                                     this.Engine.AddContext(ConhecimentoAquavDetContInfDocInfNFe);
                                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                                 }
                                                 #endregion loop (500) infNFe

                                                 commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocFooterCommand(null));
                                             }

                                         // Closes one container, after its seals and optional
                                         // document group.
                                         commands.AddCommand(new CTeInfCTeNormAquavDetContFooterCommand(null));
                                         }
                                         #endregion loop 3 detCont


                                         // The footer is built from the padded waterway line.
                                         commands.AddCommand(new CTeInfCTeNormAquavFooterCommand(lineAquav));

                                     }
                                     else if (nextLine != null && nextLine.StartsWith(ConhecimentoFerrov))
                                     {
                                         // Railway mode. The header and footer are built from the
                                         // saved rail line, with an optional mutual traffic group
                                         // in between.
                                         string lineFerrov = nextLine;

                                         commands.AddCommand(new CTeInfCTeNormFerrovHeaderCommand(lineFerrov));
                                         this.Engine.AddContext(ConhecimentoFerrov);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         // Mutual traffic group. It repeats railway records, each
                                         // with an optional address, followed by a footer with no
                                         // data.
                                         if (nextLine != null && nextLine.StartsWith(ConhecimentoFerrovTrafMut))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormFerrovTrafMutHeaderCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoFerrovTrafMut);
                                             nextLine = this.Engine.ReadLineWithCont(sr);

                                             #region Loop 100 Ferroenv
                                             // No count check on these railway records, whatever
                                             // the region label says.
                                             while (nextLine != null && nextLine.StartsWith(ConhecimentoFerrovFerroEnv))
                                             {
                                                 commands.AddCommand(new CTeInfCTeNormFerrovFerroEnvHeaderCommand(nextLine));
                                                 this.Engine.AddContext(ConhecimentoFerrovFerroEnv);
                                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoFerrovFerroEnvEnderFerro))
                                                 {
                                                     commands.AddCommand(new CTeInfCTeNormFerrovFerroEnvEnderFerroCommand(nextLine));
                                                     this.Engine.AddContext(ConhecimentoFerrovFerroEnvEnderFerro);
                                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                                 }

                                                 commands.AddCommand(new CTeInfCTeNormFerrovFerroEnvFooterCommand(null));
                                             }
                                             #endregion Loop 100 Ferroenv

                                             commands.AddCommand(new CTeInfCTeNormFerrovTrafMutFooterCommand(null));
                                         }

                                         commands.AddCommand(new CTeInfCTeNormFerrovFooterCommand(lineFerrov));

                                     }
                                     else if (nextLine != null && nextLine.StartsWith(ConhecimentoDuto))
                                     {
                                         // Pipeline mode is one record with no children and no
                                         // footer of its own.
                                         commands.AddCommand(new CTeInfCTeNormDutoCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoDuto);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                     else if (nextLine != null && nextLine.StartsWith(ConhecimentoMultimodal))
                                     {
                                         // Multimodal mode. Header, an optional insurance record
                                         // and a footer with no data.
                                         commands.AddCommand(new CTeInfCTeNormMultimodalHeaderCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoMultimodal);
                                         nextLine = this.Engine.ReadLineWithCont(sr);

                                         if (nextLine != null && nextLine.StartsWith(ConhecimentoMultimodalSeg))
                                         {
                                             commands.AddCommand(new CTeInfCTeNormMultimodalSegCommand(nextLine));
                                             this.Engine.AddContext(ConhecimentoMultimodalSeg);
                                             nextLine = this.Engine.ReadLineWithCont(sr);
                                         }

                                         commands.AddCommand(new CTeInfCTeNormMultimodalFooterCommand(null));

                                     }

                                     commands.AddCommand(new CTeInfModalFooterCommand(null));
                                 }

                                 #region loop 10 veicNovos
                                 // New vehicle records repeat with no count check, and none needs
                                 // a header or footer.
                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoVeicNovos))
                                 {
                                     commands.AddCommand(new CTeInfCTeNormVeicNovosCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoVeicNovos);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 #endregion loop 10 veicNovos

                                 // Billing group. An optional invoice record, then any number of
                                 // installment records, then a footer.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoCobr))
                                 {
                                     commands.AddCommand(new CTeInfCTeNormCobrHeaderCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoCobr);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     if (nextLine != null && nextLine.StartsWith(ConhecimentoCobrFat))
                                     {
                                         commands.AddCommand(new CTeInfCTeNormCobrFatCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoCobrFat);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }

                                     #region loop 999 Dup
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoCobrDup))
                                     {
                                         commands.AddCommand(new CTeInfCTeNormCobrDupCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoCobrDup);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                     #endregion loop 999 Dup

                                     commands.AddCommand(new CTeInfCTeNormCobrFooterCommand(null));
                                 }

                                 // Substitution group. The header and footer are both built from
                                 // the one saved line, with no child records read in between.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoInfCteSub))
                                 {
                                     string lineInfCteSub = nextLine;
                                     commands.AddCommand(new CTeInfCTeNormInfCteSubHeaderCommand(lineInfCteSub));
                                     this.Engine.AddContext(ConhecimentoInfCteSub);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     commands.AddCommand(new CTeInfCTeNormInfCteSubFooterCommand(lineInfCteSub));
                                 }

                                 // Optional single record, read after the substitution group.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoInfGlobalizado))
                                 {
                                     commands.AddCommand(new CTeInfCTeNormInfGlobalizadoCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoInfGlobalizado);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 // Linked service group. Any number of multimodal document
                                 // records, then a footer with no data.
                                 if (nextLine != null && nextLine.StartsWith(ConhecimentoInfServVinc))
                                 {
                                     commands.AddCommand(new CTeInfCTeNormInfServVincHeaderCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoInfServVinc);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     #region loop 100 InfCTeMultimodal
                                     while (nextLine != null && nextLine.StartsWith(ConhecimentoInfServVincInfCTeMultimodal))
                                     {
                                         commands.AddCommand(new CTeInfCTeNormInfServVincInfCTeMultimodalCommand(nextLine));
                                         this.Engine.AddContext(ConhecimentoInfServVincInfCTeMultimodal);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                     #endregion loop 100 InfCTeMultimodal

                                     commands.AddCommand(new CTeInfCTeNormInfServVincFooterCommand(null));
                                 }

                                 // Closes the normal document branch after every optional block
                                 // has been tested in turn.
                                 commands.AddCommand(new CTeInfCTeNormFooterCommand(null));
                                }
                                else if (nextLine != null && nextLine.StartsWith(ConhecimentoInfCTeComp))
                                {
                                 #region loop 10 infCteComp
                                 // Complement document branch. Up to 10 records without a wrapper
                                 // header or footer. The 11th and later ones raise an error.
                                 iCount = 10;
                                 counter = 0;
                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoInfCTeComp))
                                 {
                                     commands.AddCommand(new CTeInfCTeCompCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoInfCTeComp);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     counter++;
                                     if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoInfCTeComp, "<infCteComp>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                 }
                                 #endregion loop 10 infCteComp
                                }


                                // The QR code record is read and kept but gets no command here and
                                // no context entry. Its command is added after the infCte footer
                                // instead.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoQrCode))
                                {
                                    qrCodeLine = nextLine;
                                    nextLine = this.Engine.ReadLineWithCont(sr);
                                }

                                // Authorized XML records. Up to 10 without errors, with the same
                                // error rule as the other limited loops.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoAutXML))
                                {
                                 #region loop 10 AutXML
                                 iCount = 10;
                                 counter = 0;
                                 while (nextLine != null && nextLine.StartsWith(ConhecimentoAutXML))
                                 {
                                     commands.AddCommand(new CTeInfCTeAutXmlCommand(nextLine));
                                     this.Engine.AddContext(ConhecimentoAutXML);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     counter++;
                                     if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ConhecimentoAutXML, "<autXML>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                 }
                                 #endregion loop 10 AutXML
                                }

                                // Optional technical responsible record, checked after the
                                // authorized XML records.
                                if (nextLine != null && nextLine.StartsWith(ConhecimentoInfRespTec))
                                {
                                 commands.AddCommand(new CTeInfRespTecCommand(nextLine));
                                 this.Engine.AddContext(ConhecimentoInfRespTec);
                                 nextLine = this.Engine.ReadLineWithCont(sr);
                                }

                                // Additional data group. A long fixed sequence of optional and
                                // repeating records, each checked in turn, closed by a footer.
                                if (nextLine != null && nextLine.StartsWith(DadosAdic)) 
                                {
                                 commands.AddCommand(new CTeDadosAdicHeaderCommand(null));
                                 this.Engine.AddContext(DadosAdic);
                                 nextLine = this.Engine.ReadLineWithCont(sr);

                                 #region loop B2B
                                 // Each B2B record may be followed by one file-type record, and
                                 // that pair repeats.
                                 while (nextLine != null && nextLine.StartsWith(DadosAdicB2B))
                                 {
                                     commands.AddCommand(new CTeDadosAdicB2BCommand(nextLine));
                                     this.Engine.AddContext(DadosAdicB2B);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     if (nextLine != null && nextLine.StartsWith(DadosAdicB2BFileType))
                                     {
                                         commands.AddCommand(new CTeDadosAdicB2BFileTypeCommand(nextLine));
                                         this.Engine.AddContext(DadosAdicB2BFileType);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                 }

                                 #region loop 10 B2BDirectory
                                 // Limit of 10 directory records, with errors from the 11th on.
                                 // The counters are reset for this loop.
                                 iCount = 10;
                                 counter = 0;
                                 while (nextLine != null && nextLine.StartsWith(DadosAdicB2BDirectory))
                                 {
                                     commands.AddCommand(new CTeDadosAdicB2BDirectoryCommand(nextLine));
                                     this.Engine.AddContext(DadosAdicB2BDirectory);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     counter++;
                                     if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, DadosAdicB2BDirectory, "<B2BDirectory>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                 }

                                 #region loop 10 B2BPDFDirectory
                                 // Limit of 10 PDF directory records, checked separately from the
                                 // directory records.
                                 iCount = 10;
                                 counter = 0;
                                 while (nextLine != null && nextLine.StartsWith(DadosAdicB2BPDFDirectory))
                                 {
                                     commands.AddCommand(new CTeDadosAdicB2BPDFDirectoryCommand(nextLine));
                                     this.Engine.AddContext(DadosAdicB2BPDFDirectory);
                                     nextLine = this.Engine.ReadLineWithCont(sr);

                                     counter++;
                                     if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
                                 }
                                 #endregion loop 10 B2BPDFDirectory
                                 #endregion loop 10 B2BDirectory
                                 #endregion loop B2B

                                 #region loop 15 obsDadosAdic
                                 // Observation records repeat with no count check.
                                 while (nextLine != null && nextLine.StartsWith(DadosAdicObs))
                                 {
                                     commands.AddCommand(new CTeDadosAdicObsDadosAdicCommand(nextLine));
                                     this.Engine.AddContext(DadosAdicObs);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 #endregion loop 15 obsDadosAdic

                                 #region loop 999 codigo barra
                                 while (nextLine != null && nextLine.StartsWith(DadosAdicCodigoBarra))
                                 {
                                     commands.AddCommand(new CTeDadosAdicCodigoBarraCommand(nextLine));
                                     this.Engine.AddContext(DadosAdicCodigoBarra);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 #endregion loop 999 codigo barra

                                 // Each of the next records is optional and read at most once, in
                                 // this order.
                                 if (nextLine != null && nextLine.StartsWith(DadosAdicErpControl))
                                 {
                                     commands.AddCommand(new CTeDadosAdicErpControlCommand(nextLine));
                                     this.Engine.AddContext(DadosAdicErpControl);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 if (nextLine != null && nextLine.StartsWith(DadosAdicPrinterKey))
                                 {
                                     commands.AddCommand(new CTeDadosAdicPrinterKeyCommand(nextLine));
                                     this.Engine.AddContext(DadosAdicPrinterKey);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 #region DadosAdicNaoImprimirDocumento
                                 // Both identifiers are tested together and then told apart, so
                                 // only the first of the two that matches is consumed.
                                 if (nextLine != null && (nextLine.StartsWith(DadosAdicNaoImprimirDocumento) || nextLine.StartsWith(DadosAdicBloquearImpressao)))
                                 {
                                     if (nextLine.StartsWith(DadosAdicNaoImprimirDocumento))
                                     {
                                         commands.AddCommand(new CTeDadosAdicNaoImprimirDocumentoCommand(nextLine));
                                         this.Engine.AddContext(DadosAdicNaoImprimirDocumento);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                     else if (nextLine.StartsWith(DadosAdicBloquearImpressao))
                                     {
                                         commands.AddCommand(new CTeDadosAdicBloquearImpressaoCommand(nextLine));
                                         this.Engine.AddContext(DadosAdicBloquearImpressao);
                                         nextLine = this.Engine.ReadLineWithCont(sr);
                                     }
                                 }
                                 #endregion DadosAdicNaoImprimirDocumento

                                 #region loop 999 contingencyPrinterKey
                                 // Contingency printer key records repeat with no count check.
                                 while (nextLine != null && nextLine.StartsWith(DadosAdicContingencyPrinterKey))
                                 {
                                     commands.AddCommand(new CTeDadosAdicContingencyPrinterKeyCommand(nextLine));
                                     this.Engine.AddContext(DadosAdicContingencyPrinterKey);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }
                                 #endregion loop 999 contingencyPrinterKey

                                 if (nextLine != null && nextLine.StartsWith(DadosAdicEPrintServerAddress))
                                 {
                                     commands.AddCommand(new CTeDadosAdicEPrintServerAddressCommand(nextLine));
                                     this.Engine.AddContext(DadosAdicEPrintServerAddress);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 if (nextLine != null && nextLine.StartsWith(DadosAdicBaseForm))
                                 {
                                     commands.AddCommand(new CTeDadosAdicBaseFormCommand(nextLine));
                                     this.Engine.AddContext(DadosAdicBaseForm);
                                     nextLine = this.Engine.ReadLineWithCont(sr);
                                 }

                                 // The helper consumes every consecutive technical-responsible
                                 // record and returns the first other line. That line becomes
                                 // nextLine so parsing can continue.
                                 if (nextLine != null && nextLine.StartsWith(ResponsavelTecnico))
                                 {
                                     nextLine = ResponsavelTecnicoCommand(sr, nextLine);
                                 }

                                 commands.AddCommand(new CTeDadosAdicFooterCommand(null));
                                }

                                // Document records follow the additional data group. The helper
                                // returns the first line it did not consume.
                                if (nextLine != null && nextLine.StartsWith(Documento))
                                {
                                    nextLine = DocumentoCommand(sr, nextLine);
                                }

                            }
                            else
                            {
                                // The line after the root record is not infCte. The error is
                                // recorded at the current line and parsing stops, but the closing
                                // footers below are still added.
                                this.Engine.CreateError(new TransformError(this.Engine.NumberLine, "", "<infCte>", "", "Incorreto. Esperando por um registro ID " + InfCTe, ""));
                                break;
                            }

                        }
                        else
                        {
                            // A top-level line that is not a root record. In execute mode on a
                            // connector server an error is recorded. In validating mode it is
                            // skipped without an error.
                            if (this.Engine.IsConnectorSrv && !validating)
                            {
                                this.Engine.CreateError(new TransformError(this.Engine.NumberLine, "", "<infCte>", "", "Arquivo com Formação Incorreta", ""));
                            }

                            // Registers the record identifier as context. That is the text before
                            // the first Separator, or the whole line if it has none. A line whose
                            // text before the first Separator is ABC adds context ABC.
                            int sepIndex = nextLine.IndexOf(Separator);
                            this.Engine.AddContext(sepIndex == -1 ? nextLine : nextLine.Substring(0, sepIndex));
                            nextLine = this.Engine.ReadLineWithCont(sr);

                            // On a connector server parsing stops at the first stray top-level
                            // line, in both modes. Otherwise the line is skipped and the loop goes
                            // on.
                            if (this.Engine.IsConnectorSrv)
                                break;
                        }
                    }

                }
                catch (Exception e)
                {
                    // Any exception from the parsing above ends the loop and is stored as one
                    // general error with the exception message. The footers below are still added.
                    this.Engine.CreateError(new TransformError(this.Engine.NumberLine, "", "", "", "Arquivo com Formação Incorreta", e.Message));
                }

                // Added after the loop, once per build. So several document blocks in one Data
                // share a single closing sequence.
                commands.AddCommand(new InfCteFooterCommand(null));

                // The QR command comes after the infCte footer and before the final footer, and
                // only if a QR record was seen. It gets the list's engine.
                if (!string.IsNullOrEmpty(qrCodeLine))
                {
                    commands.AddCommand(new QrCodeCommand(qrCodeLine, commands.Engine));
                }

                // Always the last command in the list, even after errors or with empty input.
                commands.AddCommand(new CTeFooterCommand(null));
            }
            #endregion ConhecimentoCommand
        }

        #region DadosAdic
        /// <summary>
        /// Wraps every consecutive technical-responsible record in one header and footer and
        /// returns the first line that does not match. The caller checks that the first line
        /// matches before calling.
        /// </summary>
        private string ResponsavelTecnicoCommand(StringReader sr, string line)
        {
            commands.AddCommand(new CTeDadosAdicResponsavelTecnicoHeaderCommand(null));
            this.Engine.AddContext(ResponsavelTecnico);

            // Up to 4 records are accepted quietly. The 5th and later ones are each reported one
            // line back from the current line number, and they are still added.
            int iCount = 4;
            int counter = 0;
            while (line != null && line.StartsWith(ResponsavelTecnico))
            {
                commands.AddCommand(new CTeDadosAdicResponsavelTecnicoCommand(line));
                this.Engine.AddContext(ResponsavelTecnico);
                line = this.Engine.ReadLineWithCont(sr);

                counter++;
                // The error names the record identifier and the element in the message format used
                // by the other limit loops.
                if (iCount < counter) { this.Engine.CreateError(new TransformError(this.Engine.NumberLine - 1, ResponsavelTecnico, "<RespTecContingencias>", "", string.Format(ChainsConstants.msgLimitLoop, iCount.ToString()))); }
            }

            // The footer is added whatever the count was, so the output stays paired.
            commands.AddCommand(new CTeDadosAdicResponsavelTecnicoFooterCommand(null));

            // The returned line, which may be null at end of input, becomes the caller's nextLine.
            return line;
        }
        #endregion DadosAdic

        /// <summary>
        /// Wraps a run of document records in an outer header and footer. Each record opens its own
        /// inner group of optional form, barcode and field records. The first line that is not a
        /// document record is returned.
        /// </summary>
        private string DocumentoCommand(StringReader sr, string line)
        {
            commands.AddCommand(new CTeDocumentosHeaderCommand(null));
            // The document line itself is passed to no command. Its header is built with null, and
            // only its identifier is registered as context.
            while (line != null && line.StartsWith(Documento))
            {
                this.Engine.AddContext(Documento);
                commands.AddCommand(new CTeDocumentoHeaderCommand(null));
                line = this.Engine.ReadLineWithCont(sr);

                // Barcode and field records are read only after a form record. Without a form, the
                // inner group closes at once.
                if (line != null && line.StartsWith(DocumentoFormulario))
                {
                    commands.AddCommand(new CTeDocumentoFormularioCommand(line));
                    this.Engine.AddContext(DocumentoFormulario);
                    line = this.Engine.ReadLineWithCont(sr);

                    // Barcodes come before fields. A barcode line after a field line ends this
                    // group and is not consumed here.
                    while (line != null && line.StartsWith(DocumentoCodigoBarra))
                    {
                        commands.AddCommand(new CTeDocumentoCodigoBarraCommand(line));
                        this.Engine.AddContext(DocumentoCodigoBarra);
                        line = this.Engine.ReadLineWithCont(sr);
                    }

                    while (line != null && line.StartsWith(DocumentoDados))
                    {
                        commands.AddCommand(new CTeDocumentoCamposCommand(line));
                        this.Engine.AddContext(DocumentoDados);
                        line = this.Engine.ReadLineWithCont(sr);
                    }
                }

                // Each document gets its own footer before the loop checks whether another
                // document record follows.
                commands.AddCommand(new CTeDocumentoFooterCommand(null));
            }
            commands.AddCommand(new CTeDocumentosFooterCommand(null));

            // Returns the first line after the last document group, or null at end of input, so
            // the caller can carry on from there.
            return line;
        }

    }
}
