/*
 * Turns a line-oriented text document into an ordered list of XML-generating commands and then
 * runs that list into a StringBuilder. FillConhecimentoCommands walks the text one record at a
 * time and compares each line's prefix with record identifiers from the base class. For each
 * recognised record it appends a command, registers the record with the engine's context and reads
 * the next line. Related records are bracketed by header and footer commands, so running the list
 * in order yields nested output. Execute and Verify both fill the same list before using it, and
 * the list is filled only once per instance. DocumentoCommand handles the trailing Documento
 * records and hands the next unread line back to the main loop.
 */
using System;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300
{
    /// <summary>
    /// Uses the record-identifier constants, the inherited Engine and the Verify overload from
    /// AbstractTransformToXmlCTeOS300, and implements the command interface that lets the pipeline
    /// ask this object to write XML into a StringBuilder.
    /// </summary>
    public class CTeOSCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Ordered command list shared by Execute and Verify. Its Empty state is the only thing
        /// that tells FillConhecimentoCommands whether parsing already ran. Every fill ends with a
        /// footer, so the list is never empty after a fill.
        /// </summary>
        private TransformToXmlCommandList commands;

        public CTeOSCommand(string data, AbstractTransformToXmlEngine engine) : base(data)
        {
            // The engine passed in is handed only to the command list. The parsing code below
            // reaches its engine through the inherited Engine member.
            commands = new TransformToXmlCommandList(engine);
        }

        /// <summary>
        /// Entry point for producing output. It parses on first use and then writes every queued
        /// command into sb.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            // Fills the list in non-validating mode. If Verify already filled it, this call
            // returns at once and reuses that list unchanged.
            FillConhecimentoCommands(false);

            // Runs the filled list against sb. The order of the AddCommand calls made during
            // filling is the order in which header, child and footer commands were queued.
            commands.ExecuteCommands(sb);
        }

        /// <summary>
        /// Validation entry point. It shares the parse with Execute, so calling both on one
        /// instance parses the text only once.
        /// </summary>
        public override void Verify()
        {
            // Validating mode changes only one thing: it suppresses the connector-service
            // formatting error raised for stray top-level lines. Everything else is parsed the
            // same way.
            FillConhecimentoCommands(true);

            // Hands the filled list to the inherited Verify overload, so the checks see the same
            // commands Execute would run afterwards.
            this.Verify(commands);
        }

        /// <summary>
        /// Parses Data by hand-written descent. Each nested if or while mirrors one record's place
        /// in the layout, and each optional record is tested only once, at its expected position. A
        /// record that appears out of order is therefore not matched there and falls through to
        /// later tests or to the top-level skip branch. Every accepted record follows the same
        /// three steps: append its command, register its identifier with Engine.AddContext, then
        /// read the next line with Engine.ReadLineWithCont.
        /// </summary>
        private void FillConhecimentoCommands(bool validating)
        {
            // Parsing runs at most once per instance, and the flag of whichever call ran first
            // decides the mode. The closing footer keeps a filled list from ever being empty, even
            // for empty input.
            if (!commands.Empty) return;

            using (var sr = new StringReader(Data))
            {
                // The bounded loops below reuse i and k as counter and limit. In the obsFisco loop
                // the two roles are swapped.
                int i;
                int k;

                // The first line is read straight from the StringReader. All later lines go
                // through the engine's ReadLineWithCont.
                var line = sr.ReadLine();
                // Any exception thrown inside this block ends parsing. The catch records it as a
                // formatting error, and the document footer is still appended afterwards.
                try
                {
                    while (line != null)
                    {
                        // A Conhecimento record opens one document. The body handles one infCte
                        // and then goes back to the loop test, so several documents can follow one
                        // another in one input.
                        if (line != null && line.StartsWith(Conhecimento))
                        {
                            Engine.AddContext(Conhecimento);

                            // The record after Conhecimento must be InfCTe. If it is anything
                            // else, or the input ends, control falls to the error at the end of
                            // this branch.
                            line = Engine.ReadLineWithCont(sr);

                            if (line != null && line.StartsWith(InfCTe))
                            {
                                // The InfCTe line feeds the document header command. Every group
                                // below is queued after it, and the closing footer is appended
                                // once parsing ends.
                                commands.AddCommand(new CTeOSHeaderCommand(line));

                                Engine.AddContext(InfCTe);

                                line = Engine.ReadLineWithCont(sr);

                                // Ide is optional. When present it holds up to 25 infPercurso
                                // records without error and at most one contingency record, and it
                                // is always closed by its own footer.
                                if (line != null && line.StartsWith(ConhecimentoIde))
                                {
                                    commands.AddCommand(new CTeOSInfCTeIdeHeaderCommand(line));

                                    Engine.AddContext(ConhecimentoIde);

                                    line = Engine.ReadLineWithCont(sr);
                                    // k holds the limit and i counts the infPercurso records read
                                    // so far.
                                    k = 25;
                                    i = 0;
                                    while (line != null && line.StartsWith(ConhecimentoIdeInfPercurso))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeIdeInfPercursoCommand(line));

                                        Engine.AddContext(ConhecimentoIdeInfPercurso);

                                        line = Engine.ReadLineWithCont(sr);
                                        i++;

                                        // The check runs after the count goes up, so the first 25
                                        // records pass and each further record adds one error
                                        // while parsing goes on. With 27 records, the 26th and
                                        // 27th each produce an error. One is subtracted from
                                        // NumberLine because ReadLineWithCont has already been
                                        // called for the following line.
                                        if (k < i)
                                        {
                                            Engine.CreateError(new TransformError(
                                                Engine.NumberLine - 1, ConhecimentoIdeInfPercurso, "<infPercurso>", string.Empty,
                                                string.Format(ChainsConstants.msgLimitLoop, k.ToString())));
                                        }
                                    }

                                    if (line != null && line.StartsWith(ConhecimentoIdeContingency))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeIdeContingencyCommand(line));

                                        Engine.AddContext(ConhecimentoIdeContingency);

                                        line = Engine.ReadLineWithCont(sr);
                                    }


                                    // This footer carries no line. It is appended whether or not
                                    // any infPercurso or contingency record appeared.
                                    commands.AddCommand(new CTeOSInfCTeIdeFooterCommand(null));
                                }

                                // compl holds observation records: up to 10 obsCont records
                                // without error, then obsFisco records. An obsCont record that
                                // comes after an obsFisco record is not matched here.
                                if (line != null && line.StartsWith(ConhecimentoCompl))
                                {
                                    commands.AddCommand(new CTeOSInfCTeComplHeaderCommand(line));

                                    Engine.AddContext(ConhecimentoCompl);

                                    line = Engine.ReadLineWithCont(sr);
                                    k = 10;
                                    i = 0;

                                    while (line != null && line.StartsWith(ConhecimentoComplObsCont))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeComplObsContCommand(line));

                                        Engine.AddContext(ConhecimentoComplObsCont);

                                        line = Engine.ReadLineWithCont(sr);

                                        i++;
                                        if (k < i)
                                        {
                                            Engine.CreateError(new TransformError(
                                                Engine.NumberLine - 1, ConhecimentoComplObsCont, "<obsCont>", string.Empty,
                                                string.Format(ChainsConstants.msgLimitLoop, k.ToString())));
                                        }
                                    }

                                    // Here the roles swap: i holds the limit of 10 and k does the
                                    // counting, so the message formats i. The effect matches the
                                    // obsCont loop: the 11th record and each later one raise an
                                    // error.
                                    i = 10;
                                    k = 0;
                                    while (line != null && line.StartsWith(ConhecimentoComplObsFisco))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeComplObsFiscoCommand(line));

                                        Engine.AddContext(ConhecimentoComplObsFisco);

                                        line = Engine.ReadLineWithCont(sr);
                                        k++;
                                        if (k > i)
                                        {
                                            Engine.CreateError(new TransformError(
                                                Engine.NumberLine - 1, ConhecimentoComplObsFisco, "<obsFisco>",
                                                string.Empty,
                                                string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
                                        }
                                    }

                                    commands.AddCommand(new CTeOSInfCTeComplFooterCommand(null));
                                }

                                // The emit header is built from the emit line. That line is kept
                                // in tmp so the footer can be built from it too.
                                if (line != null && line.StartsWith(ConhecimentoEmit))
                                {
                                    commands.AddCommand(new CTeOSInfCTeEmitHeaderCommand(line));

                                    var tmp = line;
                                    // n1 keeps the engine line number of the emit record before
                                    // the optional address read moves it on.
                                    var n1 = Engine.NumberLine;
                                    Engine.AddContext(ConhecimentoEmit);

                                    line = Engine.ReadLineWithCont(sr);
                                    if (line != null && line.StartsWith(ConhecimentoEmitEnderEmit))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeEmitEnderEmitCommand(line));

                                        Engine.AddContext(ConhecimentoEmitEnderEmit);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    // NumberLine is set back to the emit record only while the
                                    // footer command is built. It is then restored to n2, so later
                                    // reads and error positions carry on from the real position.
                                    var n2 = Engine.NumberLine;
                                    Engine.NumberLine = n1;
                                    commands.AddCommand(new CTeOSInfCTeEmitFooterCommand(tmp));
                                    Engine.NumberLine = n2;
                                }

                                // The toma header and footer are both built from the same toma
                                // line. The optional enderToma record sits between them.
                                if (line.StartsWith(ConhecimentoToma))
                                {
                                    var tmp = line;
                                    commands.AddCommand(new CTeOSInfCTeTomaHeaderCommand(tmp));

                                    Engine.AddContext(ConhecimentoToma);

                                    line = Engine.ReadLineWithCont(sr);
                                    if (line != null && line.StartsWith(ConhecimentoTomaEnderToma))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeTomaEnderTomaCommand(line));

                                        Engine.AddContext(ConhecimentoTomaEnderToma);

                                        line = Engine.ReadLineWithCont(sr);
                                    }


                                    commands.AddCommand(new CTeOSInfCTeTomaFooterCommand(tmp));
                                }

                                // vPrest is a header built from its own line, any number of Comp
                                // records, then a footer without a line.
                                if (line.StartsWith(ConhecimentoVPrest))
                                {
                                    commands.AddCommand(new CTeOSInfCTeVPrestHeaderCommand(line));

                                    Engine.AddContext(ConhecimentoVPrest);

                                    line = Engine.ReadLineWithCont(sr);
                                    while (line != null && line.StartsWith(ConhecimentoVPrestComp))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeVPrestCompCommand(line));

                                        Engine.AddContext(ConhecimentoVPrestComp);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    commands.AddCommand(new CTeOSInfCTeVPrestFooterCommand(null));
                                }

                                // The imp header is built without a line. The tax group reads at
                                // most one ICMS variant record, followed by optional trailing
                                // records.
                                if (line.StartsWith(ConhecimentoImp))
                                {
                                    commands.AddCommand(new CTeOSInfCTeImpHeaderCommand(null));

                                    Engine.AddContext(ConhecimentoImp);

                                    line = Engine.ReadLineWithCont(sr);

                                    // The ICMS variants exclude each other. The first matching
                                    // test decides the command, in the order 00, 20, 45, 90,
                                    // OutraUF, SN. A line that matches none of them leaves the
                                    // ICMS group without a variant.
                                    if (line != null && line.StartsWith(ConhecimentoImpICMS00))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeImpICMS00Command(line));

                                        Engine.AddContext(ConhecimentoImpICMS00);

                                        line = Engine.ReadLineWithCont(sr);
                                    }
                                    else if (line != null && line.StartsWith(ConhecimentoImpICMS20))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeImpICMS20Command(line));

                                        Engine.AddContext(ConhecimentoImpICMS20);

                                        line = Engine.ReadLineWithCont(sr);
                                    }
                                    else if (line != null && line.StartsWith(ConhecimentoImpICMS45))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeImpICMS45Command(line));

                                        Engine.AddContext(ConhecimentoImpICMS45);

                                        line = Engine.ReadLineWithCont(sr);
                                    }
                                    else if (line != null && line.StartsWith(ConhecimentoImpICMS90))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeImpICMS90Command(line));

                                        Engine.AddContext(ConhecimentoImpICMS90);

                                        line = Engine.ReadLineWithCont(sr);
                                    }
                                    else if (line != null && line.StartsWith(ConhecimentoImpICMSOutraUF))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeImpICMSOutraUFCommand(line));

                                        Engine.AddContext(ConhecimentoImpICMSOutraUF);

                                        line = Engine.ReadLineWithCont(sr);
                                    }
                                    else if (line != null && line.StartsWith(ConhecimentoImpICMSSN))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeImpICMSSNCommand(line));

                                        Engine.AddContext(ConhecimentoImpICMSSN);

                                        line = Engine.ReadLineWithCont(sr);
                                    }
                                    // The ICMS footer is appended even when no variant matched.
                                    commands.AddCommand(new CTeOSInfCTeImpICMSFooterCommand(null));

                                    // After the ICMS group come optional middle, UFFim and
                                    // infTribFed records. Each is tested once, in this fixed
                                    // order, before the imp footer closes the group.
                                    if (line != null && line.StartsWith(ConhecimentoImpMiddle))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeImpMiddleCommand(line));

                                        Engine.AddContext(ConhecimentoImpMiddle);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    if (line != null && line.StartsWith(ConhecimentoImpICMSUFFim))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeImpICMSUFFimCommand(line));

                                        Engine.AddContext(ConhecimentoImpICMSUFFim);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    if (line != null && line.StartsWith(ConhecimentoImpInfTribFed))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeimpInfTribFedCommand(line));

                                        Engine.AddContext(ConhecimentoImpInfTribFed);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    commands.AddCommand(new CTeOSInfCTeImpFooterCommand(null));
                                }

                                // Only one of infCTeNorm, infCteComp and infCteAnu is handled,
                                // because the three tests form an if/else-if chain.
                                if (line != null && line.StartsWith(ConhecimentoInfCTeNorm))
                                {
                                    // tmp keeps the infCTeNorm line. The header itself gets no
                                    // line, and tmp later builds the middle command placed after
                                    // the substitution group.
                                    var tmp = line;
                                    commands.AddCommand(new CTeOSInfCTeInfCTeNormHeaderCommand(null));
                                    Engine.AddContext(ConhecimentoInfCTeNorm);

                                    line = Engine.ReadLineWithCont(sr);

                                    // infServico is bracketed by a header and a footer built from
                                    // the same line, with at most one infQ record inside.
                                    if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfServico))
                                    {
                                        var tmpServico = line;
                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormInfServicoHeaderCommand(tmpServico));

                                        Engine.AddContext(ConhecimentoInfCTeNormInfServico);

                                        line = Engine.ReadLineWithCont(sr);

                                        if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfServicoInfQ))
                                        {
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfServicoInfQCommand(line));

                                            Engine.AddContext(ConhecimentoInfCTeNormInfServicoInfQ);

                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        commands.AddCommand(
                                            new CTeOSInfCTeInfCTeNormInfServicoFooterCommand(tmpServico));
                                    }

                                    // Any number of docRef records come first, then any number of
                                    // seg records. A docRef that follows a seg is not matched.
                                    while (line != null && line.StartsWith(ConhecimentoInfCTeNormInfDocRef))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormInfDocRefCommand(line));

                                        Engine.AddContext(ConhecimentoInfCTeNormInfDocRef);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    while (line != null && line.StartsWith(ConhecimentoInfCTeNormSeg))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormSegCommand(line));

                                        Engine.AddContext(ConhecimentoInfCTeNormSeg);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    // infModal wraps at most one rodoOS group. That group holds an
                                    // optional veic group, with at most one prop record, followed
                                    // by an optional infFretamento record. Each level appends its
                                    // footer whether or not its children appeared.
                                    if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfModal))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalHeaderCommand(line));

                                        Engine.AddContext(ConhecimentoInfCTeNormInfModal);

                                        line = Engine.ReadLineWithCont(sr);

                                        if (line != null && line.StartsWith(ConhecimentoRodoOS))
                                        {
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSHeaderCommand(line));

                                            Engine.AddContext(ConhecimentoRodoOS);

                                            line = Engine.ReadLineWithCont(sr);

                                            if (line != null && line.StartsWith(ConhecimentoRodoOSVeic))
                                            {
                                                var tmpVeic = line;
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSVeicHeaderCommand(tmpVeic));

                                                Engine.AddContext(ConhecimentoRodoOSVeic);

                                                line = Engine.ReadLineWithCont(sr);

                                                if (line != null && line.StartsWith(ConhecimentoRodoOSVeicProp))
                                                {
                                                    commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSVeicPropCommand(line));

                                                    Engine.AddContext(ConhecimentoRodoOSVeicProp);

                                                    line = Engine.ReadLineWithCont(sr);
                                                }
                                                commands.AddCommand(
                                                    new CTeOSInfCTeInfCTeNormInfModalRodoOSVeicFooterCommand(tmpVeic));
                                            }

                                            if (line != null && line.StartsWith(ConhecimentoRodoOSInfFretamento))
                                            {
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSInfFretamentoCommand(line));

                                                Engine.AddContext(ConhecimentoRodoOSInfFretamento);

                                                line = Engine.ReadLineWithCont(sr);
                                            }

                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSFooterCommand(null));
                                        }

                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalFooterCommand(null));
                                    }

                                    // infCteSub holds an optional refCteAnu record, then an
                                    // optional tomaICMS group that carries one of refNFe, refNF or
                                    // refCte.
                                    if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfCteSub))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubHeaderCommand(line));

                                        Engine.AddContext(ConhecimentoInfCTeNormInfCteSub);

                                        line = Engine.ReadLineWithCont(sr);

                                        if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfCteSubRefCteAnu))
                                        {
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubRefCteAnuCommand(line));

                                            Engine.AddContext(ConhecimentoInfCTeNormInfCteSubRefCteAnu);

                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        // The group is entered only when the line matches one of
                                        // the three references, so one branch of the inner else-if
                                        // chain takes the line.
                                        if (line != null && (line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNFe) ||
                                                             line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF) ||
                                                             line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefCte)))
                                        {
                                            // The header is built from the reference line without
                                            // registering context or reading on. The same line is
                                            // then consumed by the matching reference branch.
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubTomaICMSHeaderCommand(line));

                                            if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNFe))
                                            {
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand(line));

                                                Engine.AddContext(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNFe);

                                                line = Engine.ReadLineWithCont(sr);
                                            }
                                            else if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF))
                                            {
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFCommand(line));

                                                Engine.AddContext(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF);

                                                line = Engine.ReadLineWithCont(sr);

                                            }
                                            else if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefCte))
                                            {
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefCteCommand(line));

                                                Engine.AddContext(ConhecimentoInfCTeNormInfCteSubTomaICMSRefCte);

                                                line = Engine.ReadLineWithCont(sr);
                                            }

                                            // This footer receives the current line, which by now
                                            // is the record after the reference, not the reference
                                            // itself.
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubTomaICMSFooterCommand(line));
                                        }
                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubFooterCommand(null));
                                    }

                                    // The middle command, built from the infCTeNorm line kept in
                                    // tmp, is queued after the substitution group and before any
                                    // cobr groups.
                                    commands.AddCommand(new CTeOSInfCTeInfCTeNormMiddleCommand(tmp));

                                    // Each cobr record opens a new group: header, at most one fat,
                                    // any number of dup records, then a footer. Consecutive cobr
                                    // records produce consecutive groups.
                                    while (line != null && line.StartsWith(ConhecimentoInfCTeNormCobr))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormCobrHeaderCommand(null));

                                        Engine.AddContext(ConhecimentoInfCTeNormCobr);

                                        line = Engine.ReadLineWithCont(sr);

                                        if (line != null && line.StartsWith(ConhecimentoInfCTeNormCobrFat))
                                        {
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormCobrFatCommand(line));

                                            Engine.AddContext(ConhecimentoInfCTeNormCobrFat);

                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        while (line != null && line.StartsWith(ConhecimentoInfCTeNormCobrDup))
                                        {
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormCobrDupCommand(line));

                                            Engine.AddContext(ConhecimentoInfCTeNormCobrDup);

                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormCobrFooterCommand(null));
                                    }

                                    commands.AddCommand(new CTeOSInfCTeInfCTeNormFooterCommand(null));
                                }
                                else if (line.StartsWith(ConhecimentoInfCteComp))
                                {
                                    commands.AddCommand(new CTeOSInfCTeInfCTeCompCommand(line));

                                    Engine.AddContext(ConhecimentoInfCteComp);

                                    line = Engine.ReadLineWithCont(sr);
                                }
                                else if (line != null && line.StartsWith(ConhecimentoInfCteAnu))
                                {
                                    commands.AddCommand(new CTeOSInfCTeInfCTeAnuCommand(line));

                                    Engine.AddContext(ConhecimentoInfCteAnu);

                                    line = Engine.ReadLineWithCont(sr);
                                }

                                // Up to 10 autXML records are accepted without error, with the
                                // counter reset here. Each further record adds an error, as in the
                                // other bounded loops.
                                if (line != null && line.StartsWith(ConhecimentoAutXml))
                                {
                                    k = 10;
                                    i = 0;

                                    while (line != null && line.StartsWith(ConhecimentoAutXml))
                                    {
                                        commands.AddCommand(new CTeOSInfCTeAutXMLCommand(line));

                                        Engine.AddContext(ConhecimentoAutXml);

                                        line = Engine.ReadLineWithCont(sr);
                                        i++;
                                        if (k < i)
                                        {
                                            Engine.CreateError(new TransformError(
                                                Engine.NumberLine - 1, ConhecimentoAutXml, "<autXML>", string.Empty,
                                                string.Format(ChainsConstants.msgLimitLoop, k.ToString())));
                                        }
                                    }
                                }

                                // At most one infRespTec record, tested after the autXML records.
                                if (line != null && line.StartsWith(ConhecimentoInfRespTec))
                                {
                                    commands.AddCommand(new CTeOSInfCTeInfRespTecCommand(line));

                                    Engine.AddContext(ConhecimentoInfRespTec);

                                    line = Engine.ReadLineWithCont(sr);
                                }

                                // The dadosAdic group is bracketed by a header and a footer that
                                // take no line. Its children are tested in the fixed order below.
                                if (line != null && line.StartsWith(DadosAdic))
                                {
                                    commands.AddCommand(new CTeOSDadosAdicHeaderCommand(null));

                                    Engine.AddContext(DadosAdic);

                                    line = Engine.ReadLineWithCont(sr);
                                    // Each B2B record may be followed directly by one FileType
                                    // record, and the pair may repeat.
                                    while (line != null && line.StartsWith(DadosAdicB2B))
                                    {
                                        commands.AddCommand(new CTeOSDadosAdicB2BCommand(line));

                                        Engine.AddContext(DadosAdicB2B);

                                        line = Engine.ReadLineWithCont(sr);

                                        if (line != null && line.StartsWith(DadosAdicB2BFileType))
                                        {
                                            commands.AddCommand(new CTeOSDadosAdicB2BFileTypeCommand(line));

                                            Engine.AddContext(DadosAdicB2BFileType);

                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                    }

                                    // B2BDirectory records are accepted up to 10 with their own
                                    // counter reset. The 11th and each later one add an error.
                                    k = 10;
                                    i = 0;
                                    while (line != null && line.StartsWith(DadosAdicB2BDirectory))
                                    {
                                        commands.AddCommand(new CTeOSDadosAdicB2BDirectoryCommand(line));

                                        Engine.AddContext(DadosAdicB2BDirectory);

                                        line = Engine.ReadLineWithCont(sr);

                                        i++;
                                        if (k < i)
                                        {
                                            Engine.CreateError(new TransformError(
                                                Engine.NumberLine - 1, DadosAdicB2BDirectory, "<B2BDirectory>", string.Empty,
                                                string.Format(ChainsConstants.msgLimitLoop, k.ToString())));
                                        }
                                    }

                                    // B2BPDFDirectory gets the same limit of 10 and a fresh count,
                                    // independent of the directory loop above.
                                    k = 10;
                                    i = 0;
                                    while (line != null && line.StartsWith(DadosAdicB2BPDFDirectory))
                                    {
                                        commands.AddCommand(new CTeOSDadosAdicB2BPDFDirectoryCommand(line));

                                        Engine.AddContext(DadosAdicB2BPDFDirectory);

                                        line = Engine.ReadLineWithCont(sr);

                                        i++;
                                        if (k < i)
                                        {
                                            Engine.CreateError(new TransformError(
                                                Engine.NumberLine - 1, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", string.Empty,
                                                string.Format(ChainsConstants.msgLimitLoop, k.ToString())));
                                        }
                                    }

                                    // Any number of observation records, followed by optional
                                    // ErpControl and PrinterKey records in that order.
                                    while (line != null && line.StartsWith(DadosAdicObs))
                                    {
                                        commands.AddCommand(new CTeOSDadosAdicObsDadosAdicCommand(line));

                                        Engine.AddContext(DadosAdicObs);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    if (line != null && line.StartsWith(DadosAdicErpControl))
                                    {
                                        commands.AddCommand(new CTeOSDadosAdicErpControlCommand(line));

                                        Engine.AddContext(DadosAdicErpControl);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    if (line != null && line.StartsWith(DadosAdicPrinterKey))
                                    {
                                        commands.AddCommand(new CTeOSDadosAdicPrinterKeyCommand(line));

                                        Engine.AddContext(DadosAdicPrinterKey);

                                        line = Engine.ReadLineWithCont(sr);
                                    }
                                    
                                    // NaoImprimirDocumento and BloquearImpressao exclude each
                                    // other: only the first such record is taken, and
                                    // NaoImprimirDocumento is preferred when a line matches both
                                    // prefixes.
                                    if (line != null && (line.StartsWith(DadosAdicNaoImprimirDocumento) || line.StartsWith(DadosAdicBloquearImpressao)))
                                    {
                                        if (line.StartsWith(DadosAdicNaoImprimirDocumento))
                                        {
                                            commands.AddCommand(new CTeOSDadosAdicNaoImprimirDocumentoCommand(line));

                                            Engine.AddContext(DadosAdicNaoImprimirDocumento);

                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        else if (line.StartsWith(DadosAdicBloquearImpressao))
                                        {
                                            commands.AddCommand(new CTeOSDadosAdicBloquearImpressaoCommand(line));

                                            Engine.AddContext(DadosAdicBloquearImpressao);

                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                    }


                                    // Any number of contingency printer keys, then optional
                                    // EPrintServerAddress and BaseForm records before the footer.
                                    while (line != null && line.StartsWith(DadosAdicContingencyPrinterKey))
                                    {
                                        commands.AddCommand(new CTeOSDadosAdicContingencyPrinterKeyCommand(line));

                                        Engine.AddContext(DadosAdicContingencyPrinterKey);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    if (line != null && line.StartsWith(DadosAdicEPrintServerAddress))
                                    {
                                        commands.AddCommand(new CTeOSDadosAdicEPrintServerAddressCommand(line));

                                        Engine.AddContext(DadosAdicEPrintServerAddress);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    if (line != null && line.StartsWith(DadosAdicBaseForm))
                                    {
                                        commands.AddCommand(new CTeOSDadosAdicBaseFormCommand(line));

                                        Engine.AddContext(DadosAdicBaseForm);

                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    commands.AddCommand(new CTeOSDadosAdicFooterCommand(null));
                                }

                                // Documento records are looked for only after the infCte content.
                                // DocumentoCommand returns the first line it did not consume, so
                                // the outer loop can test it.
                                if (line != null && line.StartsWith(Documento))
                                {
                                    line = DocumentoCommand(sr, line);
                                }

                                // Goes back to the loop test with the current line, which is
                                // checked again for another Conhecimento record.
                                continue;
                            }

                            // Reached when Conhecimento is not followed by InfCTe, including at
                            // end of input. Parsing stops, but the footer below is still appended.
                            Engine.CreateError(new TransformError(Engine.NumberLine, "", "<infCte>", "",
                                "Incorreto. Esperando por um registro ID " + InfCTe, ""));
                            break;
                        }

                        // Handles lines that do not open a document. In connector-service mode, a
                        // non-validating run records a formatting error here.
                        if (Engine.IsConnectorSrv && !validating)
                        {
                            Engine.CreateError(new TransformError(
                                Engine.NumberLine, "", "<infCte>", "", "Arquivo com Formação Incorreta", ""));
                        }

                        // Registers as context the part of the stray line before the first
                        // Separator, or the whole line if it has none, and then moves past it.
                        var pIdx = line.IndexOf(Separator);
                        Engine.AddContext(pIdx == -1 ? line : line.Substring(0, pIdx));
                        line = Engine.ReadLineWithCont(sr);

                        // In connector-service mode, parsing stops after the first stray line.
                        // Otherwise stray lines are skipped one by one until a Conhecimento record
                        // or the end of input.
                        if (Engine.IsConnectorSrv)
                            break;
                    }
                }
                catch (System.Exception e)
                {
                    // The error carries the exception's message as detail. Commands appended
                    // before the exception stay in the list.
                    Engine.CreateError(new TransformError(
                        Engine.NumberLine, "", "", "", "Arquivo com Formação Incorreta", e.Message));
                }

                // This sits outside the try, so every fill, including empty input or one cut short
                // by an exception, ends with exactly one document footer.
                commands.AddCommand(new CTeOSFooterCommand(null));
            }
        }

        /// <summary>
        /// Handles a run of consecutive Documento records. It wraps the whole run in one Documentos
        /// header and footer and each record in its own Documento pair. It takes the current
        /// Documento line and returns the first line outside the run, or null at end of input.
        /// </summary>
        private string DocumentoCommand(StringReader sr, string line)
        {
            commands.AddCommand(new CTeOSDocumentosHeaderCommand(null));

            while (line != null && line.StartsWith(Documento))
            {
                Engine.AddContext(Documento);

                // The per-document header is built without a line. The Documento line itself is
                // only registered as context.
                commands.AddCommand(new CTeOSDocumentoHeaderCommand(null));

                line = Engine.ReadLineWithCont(sr);
                // Barcode and data records are read only after a Formulario record. Without one,
                // the document is closed empty and the next line is checked for another Documento.
                if (line != null && line.StartsWith(DocumentoFormulario))
                {
                    commands.AddCommand(new CTeOSDocumentoFormularioCommand(line));

                    Engine.AddContext(DocumentoFormulario);

                    line = Engine.ReadLineWithCont(sr);
                    // Any number of barcode records, then any number of data records. A barcode
                    // that follows a data record ends this document's reading.
                    while (line != null && line.StartsWith(DocumentoCodigoBarra))
                    {
                        commands.AddCommand(new CTeOSDocumentoCodigoBarraCommand(line));

                        Engine.AddContext(DocumentoCodigoBarra);

                        line = Engine.ReadLineWithCont(sr);
                    }

                    while (line != null && line.StartsWith(DocumentoDados))
                    {
                        commands.AddCommand(new CTeOSDocumentoCamposCommand(line));

                        Engine.AddContext(DocumentoDados);

                        line = Engine.ReadLineWithCont(sr);
                    }
                }
                commands.AddCommand(new CTeOSDocumentoFooterCommand(null));
            }
            // The Documentos footer is appended once, after the last document in the run.
            commands.AddCommand(new CTeOSDocumentosFooterCommand(null));

            // The caller carries on with this line, so no record is lost between the two methods.
            return line;
        }
    }
}
