/*
 * Turns one flat text file into a list of XML-building commands for a simplified CT-e (version
 * 4.00 layout) and then runs that list. Lines are read one at a time through the engine. Each
 * record's id prefix decides which command is queued, so the fixed order of checks defines the
 * grammar: ide, compl, emit, toma, carga, det, modal, cobr, sub, imp, pgto, total, autXML,
 * respTec, QR code, dadosAdic, documentos. Execute and Verify share one lazily built command list,
 * so whichever runs first builds it. Later calls reuse it. Repeat limits and malformed input
 * become TransformError entries on the engine rather than exceptions.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.Chains;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400
{
    /// <summary>
    /// Acts both as a verifiable unit, through the base Verify override, and as an executable
    /// command that writes into a StringBuilder. All of its output comes from the child commands it
    /// queues in the commands field.
    /// </summary>
    public class ConhecimentoCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Holds the ordered child commands for every document found in Data. It is filled at most
        /// once per instance, because FillConhecimentoCommands returns early when the list is not
        /// empty.
        /// </summary>
        private TransformToXmlCommandList commands;

        /// <summary>
        /// The engine given here goes only to the command list, and QrCodeCommand later reads it
        /// back through commands.Engine. Reading and error reporting during the fill go through the
        /// inherited Engine property.
        /// </summary>
        public ConhecimentoCommand(string data, AbstractTransformToXmlEngine engine)
            : base(data)
        {
            commands = new TransformToXmlCommandList(engine);
        }

        /// <summary>
        /// Builds the list with validating set to false, so on connector-service input a first
        /// non-ide line is reported as an error. It then lets the list write every queued command
        /// into sb. If Verify ran first, the list built there is reused unchanged.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            FillConhecimentoCommands(false);
            commands.ExecuteCommands(sb);
        }

        /// <summary>
        /// Builds the list with validating set to true, which suppresses only the connector-service
        /// format error. It then passes the list to the base class's Verify. A later Execute reuses
        /// this same list.
        /// </summary>
        public override void Verify()
        {
            FillConhecimentoCommands(true);
            Verify(commands);
        }

        /// <summary>
        /// Parses Data top-down into commands. Each section checks the current line's prefix,
        /// queues a header, consumes its child records and queues a footer. The last line read is
        /// then handed on to the next section. A record that arrives out of the expected order is
        /// not consumed by its section. It falls through every later check and reaches the outer
        /// loop's skip path at the bottom. So misplaced records are dropped from the XML instead of
        /// being placed.
        /// </summary>
        private void FillConhecimentoCommands(Boolean validating)
        {
            // Makes the build idempotent. A second call finds the list non-empty and does nothing,
            // even when it passes a different validating value. Even an empty Data leaves the list
            // non-empty, because the footers below are always queued.
            if (commands.Empty)
            {
                using (var sr = new StringReader(Data))
                {
                    // maxRepeat and cRepeat are shared by every limited loop. Each loop resets
                    // both before it starts counting.
                    int maxRepeat;
                    int cRepeat = 0;
                    string infNFeHeader = String.Empty;
                    // Declared outside the outer loop, so det numbering keeps counting across
                    // several ide blocks in the same Data instead of restarting at 1 for each
                    // document.
                    int numDet = 0;
                    // Keeps the QR code record. It is not queued where it is read but after the
                    // infCte footer at the end, and only when a QR line was actually seen.
                    string Command_cte_InfCTeSupl_qrCodCte_context = string.Empty;

                    // Primes the loop with the first line. From here on, every branch that
                    // consumes a record must read the next one itself, or the same line would be
                    // processed forever.
                    var line = sr.ReadLine();
                    try
                    {
                        // Each pass either parses one full document starting at an ide record and
                        // continues with the line that ended it, or skips one line that is not an
                        // ide record.
                        while (line != null)
                        {
                            // Only an ide record can start a document. Everything up to the
                            // continue below consumes lines strictly in section order.
                            if (line != null && line.StartsWith(ConhecimentoIde))
                            {
                                if (line != null && line.StartsWith(ConhecimentoIde))
                                {
                                    commands.AddCommand(new CTeIdeHeaderCommand(line));
                                    Engine.AddContext(ConhecimentoIde);
                                    // The ide line is kept because the middle command needs it
                                    // too. That command is queued only after the optional
                                    // contingency and compraGov groups, so it comes after them in
                                    // the list.
                                    var cteVersao = line;
                                    line = Engine.ReadLineWithCont(sr);

                                    // The contingency record is optional and allowed once, and it
                                    // is only recognised directly after the ide line.
                                    if (line != null && line.StartsWith(ConhecimentoIdeContingency))
                                    {
                                        commands.AddCommand(new CTeIdeContingencyCommand(line));
                                        Engine.AddContext(ConhecimentoIdeContingency);
                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    // An optional compraGov group. Any number of refDFeAnt records
                                    // may follow its header, and the footer is queued even when
                                    // none are present.
                                    if (line != null && line.StartsWith(ConhecimentoIdeCompraGov))
                                    {
                                        commands.AddCommand(new CTeIdeCompraGovHeaderCommand(line));
                                        Engine.AddContext(ConhecimentoIdeCompraGov);
                                        line = Engine.ReadLineWithCont(sr);

                                        while (line != null && line.StartsWith(ConhecimentoIdeCompraGovRefDFeAnt))
                                        {
                                            commands.AddCommand(new CTeIdeCompraGovRefDFeAntCommand(line));
                                            Engine.AddContext(ConhecimentoIdeCompraGovRefDFeAnt);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        commands.AddCommand(new CTeIdeCompraGovFooterCommand(null));
                                    }


                                    // Queued with the saved ide line, not the current line. This
                                    // lets the ide data be split around the compraGov group that
                                    // sits between header and middle.
                                    commands.AddCommand(new CTeIdeMiddleCommand(cteVersao));


                                    // The header is queued only when at least one pagAnt record is
                                    // present. The loop then takes all consecutive ones, and a
                                    // group with zero entries is never produced.
                                    if (line != null && line.StartsWith(ConhecimentoIdeChPagAnt))
                                    {
                                        commands.AddCommand(new CTeIdePagAntecipadoHeaderCommand(null));                                        
                                        while (line != null && line.StartsWith(ConhecimentoIdeChPagAnt))
                                        {                                            
                                            commands.AddCommand(new CTeIdeChPagAntecipadoCommand(line));
                                            Engine.AddContext(ConhecimentoIdeChPagAnt);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        commands.AddCommand(new CTeIdePagAntecipadoFooterCommand(null));
                                    }

                                    // Closes ide unconditionally, whether or not any optional
                                    // sub-group was present.
                                    commands.AddCommand(new CTeIdeFooterCommand(null));

                                    // Compl uses a header plus a body command that both receive
                                    // the same compl line. The body is queued only after the fluxo
                                    // group, so the compl fields follow fluxo in the list.
                                    if (line != null && line.StartsWith(ConhecimentoCompl))
                                    {
                                        commands.AddCommand(new CTeComplHeaderCommand(line));
                                        var complBodyCommand = line;
                                        // The compl record's line number is kept so the body
                                        // command, queued several reads later, can be created
                                        // while NumberLine again points at the compl record.
                                        var complBodyNumLinhaCommand = Engine.NumberLine;
                                        Engine.AddContext(ConhecimentoCompl);

                                        line = Engine.ReadLineWithCont(sr);
                                        // An optional fluxo group inside compl, with any number of
                                        // pass records. Its footer gets the fluxo header line so
                                        // the header's data can be reused after the passes.
                                        if (line != null && line.StartsWith(ConhecimentoComplFluxo))
                                        {
                                            commands.AddCommand(new CTeComplFluxoHeaderCommand(line));
                                            var complFluxoHeaderCommandLine = line;
                                            var complFluxoHeaderNumLinha = Engine.NumberLine;
                                            Engine.AddContext(ConhecimentoComplFluxo);

                                            line = Engine.ReadLineWithCont(sr);
                                            while (line != null && line.StartsWith(ConhecimentoComplFluxoPass))
                                            {
                                                commands.AddCommand(new CTeComplFluxoPassCommand(line));
                                                Engine.AddContext(ConhecimentoComplFluxoPass);
                                                line = Engine.ReadLineWithCont(sr);
                                            }

                                            // NumberLine is switched back to the fluxo header's
                                            // line only while its footer is created and added,
                                            // then restored. Reading then continues to count from
                                            // the true current position.
                                            var complCurrNumLine = Engine.NumberLine;
                                            Engine.NumberLine = complFluxoHeaderNumLinha;

                                            commands.AddCommand(new CTeComplFluxoFooterCommand(complFluxoHeaderCommandLine));

                                            Engine.NumberLine = complCurrNumLine;
                                        }
                                        // The same save, swap and restore pattern, here for the
                                        // compl body. Without the restore, later records would be
                                        // counted from the compl line.
                                        var endNumLine = Engine.NumberLine;
                                        Engine.NumberLine = complBodyNumLinhaCommand;
                                        commands.AddCommand(new CTeComplBodyCommand(complBodyCommand));
                                        Engine.NumberLine = endNumLine;

                                        // At most 10 obsCont records are expected. All records are
                                        // still queued, but each one beyond the limit adds an
                                        // error. With 12 records, cRepeat reaches 11 and 12, and
                                        // two errors are created.
                                        maxRepeat = 10;
                                        cRepeat = 0;
                                        while (line != null && line.StartsWith(ConhecimentoComplObsCont))
                                        {
                                            commands.AddCommand(new CTeComplObsContCommand(line));
                                            Engine.AddContext(ConhecimentoComplObsCont);
                                            line = Engine.ReadLineWithCont(sr);
                                            cRepeat++;
                                            if (maxRepeat < cRepeat)
                                            {
                                                // The code treats NumberLine as already advanced by
                                                // the read above, so it reports NumberLine - 1 to
                                                // point at the record just queued.
                                                Engine.CreateError(new TransformError(Engine.NumberLine - 1, ConhecimentoComplObsCont, "<obsCont>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                                            }
                                        }

                                        maxRepeat = 10;
                                        cRepeat = 0;
                                        // Same limit of 10 as obsCont, with the counter reset so
                                        // the two loops are counted separately. obsFisco is only
                                        // recognised after all obsCont records.
                                        while (line != null && line.StartsWith(ConhecimentoComplObsFisco))
                                        {
                                            commands.AddCommand(new CTeComplObsFiscoCommand(line));
                                            Engine.AddContext(ConhecimentoComplObsFisco);
                                            line = Engine.ReadLineWithCont(sr);
                                            cRepeat++;
                                            if (maxRepeat < cRepeat)
                                            {
                                                Engine.CreateError(new TransformError(Engine.NumberLine - 1, ConhecimentoComplObsFisco, "<obsFisco>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                                            }
                                        }

                                        commands.AddCommand(new CTeComplFooterCommand(null));
                                    }

                                    // Emit follows the compl pattern. The header and the footer
                                    // both get the emit line, and the footer is created while
                                    // NumberLine points back at the emit record.
                                    if (line != null && line.StartsWith(ConhecimentoEmit))
                                    {
                                        commands.AddCommand(new CTeEmitHeaderCommand(line));
                                        var emitCommand = line;
                                        var emitNumLinha = Engine.NumberLine;
                                        Engine.AddContext(ConhecimentoEmit);
                                        line = Engine.ReadLineWithCont(sr);

                                        // At most one address record is taken. The literal tag
                                        // passed to the command names the XML element to build.
                                        if (line != null && line.StartsWith(ConhecimentoEmitEnderEmit))
                                        {
                                            commands.AddCommand(new CTeEmitEnderEmitCommand(line, "<enderEmit>"));
                                            Engine.AddContext(ConhecimentoEmitEnderEmit);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        // The current line number is kept before the footer is
                                        // queued at the emit header's line, and then put back for
                                        // the reads that follow.
                                        var emitCurrNumLine = Engine.NumberLine;
                                        Engine.NumberLine = emitNumLinha;

                                        commands.AddCommand(new CTeEmitFooterCommand(emitCommand));

                                        Engine.NumberLine = emitCurrNumLine;
                                    }

                                    // The toma section mirrors emit, with its own optional address
                                    // record and the same line-number swap around its footer.
                                    if (line != null && line.StartsWith(ConhecimentoToma))
                                    {
                                        commands.AddCommand(new CTeTomaHeaderCommand(line));
                                        var tomaCommand = line;
                                        var tomaNumLinha = Engine.NumberLine;
                                        Engine.AddContext(ConhecimentoToma);
                                        line = Engine.ReadLineWithCont(sr);

                                        if (line != null && line.StartsWith(ConhecimentoTomaEnderToma))
                                        {
                                            commands.AddCommand(new CTeTomaEnderTomaCommand(line, "<enderToma>"));
                                            Engine.AddContext(ConhecimentoTomaEnderToma);
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        var tomaCurrNumLine = Engine.NumberLine;
                                        Engine.NumberLine = tomaNumLinha;
                                        commands.AddCommand(new CTeTomaFooterCommand(tomaCommand));
                                        Engine.NumberLine = tomaCurrNumLine;
                                    }

                                    // The carga header line goes to both header and footer. Any
                                    // number of infQ records in between are queued without a
                                    // limit.
                                    if (line != null && line.StartsWith(ConhecimentoInfCarga))
                                    {
                                        var infCTeNormInfCargaHeader = line;
                                        commands.AddCommand(new CTeInfCTeNormInfCargaHeaderCommand(infCTeNormInfCargaHeader));
                                        Engine.AddContext(ConhecimentoInfCarga);
                                        line = Engine.ReadLineWithCont(sr);
                                        while (line != null && line.StartsWith(ConhecimentoInfQ))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormInfCargaInfQHeaderCommand(line));
                                            Engine.AddContext(ConhecimentoInfQ);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        commands.AddCommand(new CTeInfCTeNormInfCargaFooterCommand(infCTeNormInfCargaHeader));
                                    }

                                    #region Detalhes

                                    // Up to 999 det groups are expected. Every extra one is still
                                    // queued and adds one error each, counted per ide block
                                    // because cRepeat is reset here.
                                    maxRepeat = 999;
                                    cRepeat = 0;

                                    while (line != null && line.StartsWith(ConhecimentoDet))
                                    {
                                        // Pre-increment numbers the groups from 1. With three det
                                        // records in one Data, the headers receive 1, 2 and 3, and
                                        // a second document would continue at 4.
                                        commands.AddCommand(new CTeDetHeaderCommand(line, ++numDet));
                                        Engine.AddContext(ConhecimentoDet);
                                        line = Engine.ReadLineWithCont(sr);

                                        // Comp records must come right after their det line and
                                        // before any document reference.
                                        while (line != null && line.StartsWith(ConhecimentoDetComp))
                                        {
                                            commands.AddCommand(new CTeDetCompCommand(line));
                                            Engine.AddContext(ConhecimentoDetComp);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        // A det holds either infNFe groups or infDocAnt groups.
                                        // The infNFe check comes first, and once it matches, any
                                        // infDocAnt records that follow are not consumed here.
                                        if (line != null && line.StartsWith(ConhecimentoDetInfNFe))
                                        {
                                            while (line != null && line.StartsWith(ConhecimentoDetInfNFe))
                                            {
                                                commands.AddCommand(new CTeDetInfNFeHeaderCommand(line));
                                                Engine.AddContext(ConhecimentoDetInfNFe);
                                                var detInfNFeHeader = line;
                                                line = Engine.ReadLineWithCont(sr);

                                                // Within one infNFe, all unidCarga groups must come
                                                // before any unidTransp group. Each unidCarga gets
                                                // its own lacre records and a footer that carries
                                                // its header line.
                                                while (line != null && line.StartsWith(ConhecimentoDetInfNFeInfUnidCarga))
                                                {
                                                    commands.AddCommand(new CTeDetInfInfUnidCargaNFeHeaderCommand(line));
                                                    Engine.AddContext(ConhecimentoDetInfNFeInfUnidCarga);
                                                    var detInfNFeunidCargaFooter = line;
                                                    line = Engine.ReadLineWithCont(sr);

                                                    while (line != null && line.StartsWith(ConhecimentoDetInfNFeInfUnidCargaLacUnidCarga))
                                                    {
                                                        commands.AddCommand(new CTeDetInfInfUnidCargaLacUnidCargaCommand(line));
                                                        Engine.AddContext(ConhecimentoDetInfNFeInfUnidCargaLacUnidCarga);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    commands.AddCommand(new CTeDetInfInfUnidCargaNFeFooterCommand(detInfNFeunidCargaFooter));
                                                }

                                                // Each unidTransp group takes its lacre records
                                                // first and then its nested unidCarga groups. The
                                                // nested groups have their own lacre records too.
                                                while (line != null && line.StartsWith(ConhecimentoDetInfNFeInfUnidTransp))
                                                {
                                                    commands.AddCommand(new CTeDetInfUnidTranspNFeHeaderCommand(line));
                                                    Engine.AddContext(ConhecimentoDetInfNFeInfUnidTransp);
                                                    var detInfUnidTranspNFeHeaderCommand = line;
                                                    line = Engine.ReadLineWithCont(sr);

                                                    while (line != null && line.StartsWith(ConhecimentoDetInfNFeInfUnidTranspLacUnidTransp))
                                                    {
                                                        commands.AddCommand(new CTeDetInfUnidTranspLacUnidTranspCommand(line));
                                                        Engine.AddContext(ConhecimentoDetInfNFeInfUnidTranspLacUnidTransp);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }

                                                    // This nested unidCarga uses a different command set
                                                    // from the top-level one above, so the same kind of
                                                    // content is queued under the unidTransp element.
                                                    while (line != null && line.StartsWith(ConhecimentoDetInfNFeInfUnidTranspInfUnidCarga))
                                                    {
                                                        commands.AddCommand(new CTeDetInfUnidTranspInfUnidCargaNFeHeaderCommand(line));
                                                        Engine.AddContext(ConhecimentoDetInfNFeInfUnidTranspInfUnidCarga);
                                                        var detInfUnidcargaNFeFooter = line;
                                                        line = Engine.ReadLineWithCont(sr);

                                                        while (line != null && line.StartsWith(ConhecimentoDetInfNFeInfUnidTranspInfUnidCargaLacUnidCarga))
                                                        {
                                                            commands.AddCommand(new CTeDetInfUnidTranspInfUnidCargaLacUnidCargaCommand(line));
                                                            Engine.AddContext(ConhecimentoDetInfNFeInfUnidTranspInfUnidCargaLacUnidCarga);
                                                            line = Engine.ReadLineWithCont(sr);
                                                        }
                                                        commands.AddCommand(new CTeDetInfUnidTranspInfUnidCargaNFeFooterCommand(detInfUnidcargaNFeFooter));
                                                    }
                                                    commands.AddCommand(new CTeDetInfUnidTranspNFeFooterCommand(detInfUnidTranspNFeHeaderCommand));
                                                }
                                                // The infNFe footer receives the header line kept
                                                // before the unit loops, so its data can be reused
                                                // after all nested units.
                                                commands.AddCommand(new CTeDetInfNFeFooterCommand(detInfNFeHeader));
                                            }
                                        }
                                        else if (line != null && line.StartsWith(ConhecimentoDetInfDocAnt))
                                        {
                                            // Any number of infDocAnt groups, each followed by
                                            // zero or more partial-transport records.
                                            while (line != null && line.StartsWith(ConhecimentoDetInfDocAnt))
                                            {
                                                commands.AddCommand(new CTeDetInfDocAntNFeHeaderCommand(line));
                                                Engine.AddContext(ConhecimentoDetInfDocAnt);
                                                line = Engine.ReadLineWithCont(sr);
                                                while (line != null && line.StartsWith(ConhecimentoDetInfDocAntInfNFeTranspParcial))
                                                {
                                                    commands.AddCommand(new CTeDetInfDocAntinfNFeTranspParcialCommand(line));
                                                    Engine.AddContext(ConhecimentoDetInfDocAntInfNFeTranspParcial);
                                                    line = Engine.ReadLineWithCont(sr);
                                                }
                                                // Unlike most footers, this one receives the line
                                                // that ended the group, which may be the next record
                                                // or null at the end of input, not the infDocAnt
                                                // header.
                                                commands.AddCommand(new CTeDetInfDocAntNFeFooterCommand(line));
                                            }
                                        }

                                        // The det footer also gets the line that ended the group
                                        // rather than the det header.
                                        commands.AddCommand(new CTeDetFooterCommand(line));
                                        cRepeat++;
                                        if (maxRepeat < cRepeat)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1, ConhecimentoDet, "<det>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                                        }
                                    }

                                    #endregion

                                    // Modal holds at most one of rodo, aereo or aquav, tried in
                                    // that order. Its footer is queued whether or not any of them
                                    // matched.
                                    if (line != null && line.StartsWith(ConhecimentoInfModal))
                                    {
                                        commands.AddCommand(new CTeInfModalHeaderCommand(line));
                                        Engine.AddContext(ConhecimentoInfModal);
                                        line = Engine.ReadLineWithCont(sr);

                                        // The rodo group allows up to 10 occ records. Each may
                                        // carry one emiOcc and always gets its own footer.
                                        if (line != null && line.StartsWith(ConhecimentoRodo))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormRodoHeaderCommand(line));
                                            Engine.AddContext(ConhecimentoRodo);
                                            line = Engine.ReadLineWithCont(sr);

                                            maxRepeat = 10;
                                            cRepeat = 0;
                                            // The limit of 10 is counted per occ header. emiOcc
                                            // records are not counted, so 10 occ groups with
                                            // emiOcc each stay within the limit.
                                            while (line != null && line.StartsWith(ConhecimentoRodoOcc))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormRodoOccHeaderCommand(line));
                                                Engine.AddContext(ConhecimentoRodoOcc);
                                                line = Engine.ReadLineWithCont(sr);
                                                if (line != null && line.StartsWith(ConhecimentoRodoEmiOcc))
                                                {
                                                    commands.AddCommand(new CTeInfCTeNormRodoOccEmiOccCommand(line));
                                                    Engine.AddContext(ConhecimentoRodoEmiOcc);
                                                    line = Engine.ReadLineWithCont(sr);
                                                }
                                                commands.AddCommand(new CTeInfCTeNormRodoOccFooterCommand(null));
                                                cRepeat++;
                                                if (maxRepeat < cRepeat)
                                                {
                                                    Engine.CreateError(new TransformError(Engine.NumberLine - 1, ConhecimentoRodoOcc, "<occ>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                                                }
                                            }

                                            commands.AddCommand(new CTeInfCTeNormRodoFooterCommand(null));
                                        }
                                        else if (line != null && line.StartsWith(ConhecimentoAereo))
                                        {
                                            // The aereo order is: optional natCarga with its
                                            // cInfManu list, then optional tarifa, then any number
                                            // of peri groups.
                                            commands.AddCommand(new CTeInfCTeNormAereoHeaderCommand(line));
                                            Engine.AddContext(ConhecimentoAereo);
                                            line = Engine.ReadLineWithCont(sr);

                                            if (line != null && line.StartsWith(ConhecimentoAereoNatCarga))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormNatCargaHeaderCommand(line));
                                                Engine.AddContext(ConhecimentoAereoNatCarga);
                                                line = Engine.ReadLineWithCont(sr);

                                                while (line != null && line.StartsWith(ConhecimentoAereoNatCargaCInfManu))
                                                {
                                                    commands.AddCommand(new CTeInfCTeNormNatCargaCInfManuCommand(line));
                                                    Engine.AddContext(ConhecimentoAereoNatCargaCInfManu);
                                                    line = Engine.ReadLineWithCont(sr);
                                                }
                                                commands.AddCommand(new CTeInfCTeNormNatCargaFooterCommand(null));
                                            }

                                            if (line != null && line.StartsWith(ConhecimentoAereoTarifa))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormAereoTarifaCommand(line));
                                                Engine.AddContext(ConhecimentoAereoTarifa);
                                                line = Engine.ReadLineWithCont(sr);
                                            }

                                            // Each peri group may have one infTotAP. Its footer
                                            // gets whatever line ended the group.
                                            while (line != null && line.StartsWith(ConhecimentoAereoPeri))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormAereoPeriHeaderCommand(line));
                                                Engine.AddContext(ConhecimentoAereoPeri);
                                                line = Engine.ReadLineWithCont(sr);

                                                if (line != null && line.StartsWith(ConhecimentoAereoPeriInfTotAP))
                                                {
                                                    commands.AddCommand(new CTeInfCTeNormAereoPeriInfTotAPCommand(line));
                                                    Engine.AddContext(ConhecimentoAereoPeriInfTotAP);
                                                    line = Engine.ReadLineWithCont(sr);
                                                }

                                                commands.AddCommand(new CTeInfCTeNormAereoPeriFooterCommand(line));
                                            }
                                            commands.AddCommand(new CTeInfCTeNormAereoFooterCommand(null));
                                        }
                                        else if (line != null && line.StartsWith(ConhecimentoAquav))
                                        {
                                            // The aquav header line is kept because it also feeds
                                            // the middle and footer commands after the balsa
                                            // records have been read.
                                            infNFeHeader = line;
                                            commands.AddCommand(new CTeInfCTeNormAquavHeaderCommand(infNFeHeader));
                                            Engine.AddContext(ConhecimentoAquav);
                                            line = Engine.ReadLineWithCont(sr);

                                            // At most 3 balsa records are expected. Each extra one
                                            // adds one error.
                                            maxRepeat = 3;
                                            cRepeat = 0;
                                            while (line != null && line.StartsWith(ConhecimentoAquavBalsa))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormAquavBalsaCommand(line));
                                                Engine.AddContext(ConhecimentoAquavBalsa);
                                                line = Engine.ReadLineWithCont(sr);
                                                cRepeat++;
                                                if (maxRepeat < cRepeat)
                                                {
                                                    Engine.CreateError(new TransformError(Engine.NumberLine - 1, ConhecimentoAquavBalsa, "<balsa>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                                                }
                                            }

                                            // Makes sure the header line splits into at least 8
                                            // fields. A line with 7 fields, and so 6 separators,
                                            // gets one more separator and then yields 8, the last
                                            // one empty. Only one separator is ever added, so a
                                            // 5-field line becomes 6 fields.
                                            if (infNFeHeader.Split(Separator).Length < 8)
                                            {
                                                infNFeHeader += Separator.ToString();
                                            }

                                            // The middle command and the footer both see the
                                            // padded header, while the header command above got
                                            // the unpadded line.
                                            commands.AddCommand(new CTeInfCTeNormAquavMiddleCommand(infNFeHeader));

                                            while (line != null && line.StartsWith(ConhecimentoAquavDetCont))
                                            {
                                                commands.AddCommand(new CTeInfCTeNormAquavDetContHeaderCommand(line));
                                                Engine.AddContext(ConhecimentoAquavDetCont);
                                                line = Engine.ReadLineWithCont(sr);

                                                // The lacre limit of 3 is applied per detCont,
                                                // because the counter is reset for every container.
                                                maxRepeat = 3;
                                                cRepeat = 0;
                                                while (line != null && line.StartsWith(ConhecimentoAquavDetContLacre))
                                                {
                                                    commands.AddCommand(new CTeInfCTeNormAquavDetContLacreCommand(line));
                                                    Engine.AddContext(ConhecimentoAquavDetContLacre);
                                                    line = Engine.ReadLineWithCont(sr);
                                                    cRepeat++;
                                                    if (maxRepeat < cRepeat)
                                                    {
                                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1, ConhecimentoAquavDetContLacre, "<lacre>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                                                    }
                                                }

                                                // In the optional infDoc group of a container, all
                                                // infNF records come before any infNFe records. Its
                                                // footer is queued whenever the header was seen.
                                                if (line != null && line.StartsWith(ConhecimentoAquavDetContInfDoc))
                                                {
                                                    commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocHeaderCommand(line));
                                                    Engine.AddContext(ConhecimentoAquavDetContInfDoc);
                                                    line = Engine.ReadLineWithCont(sr);

                                                    while (line != null && line.StartsWith(ConhecimentoAquavDetContInfDocInfNF))
                                                    {
                                                        commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocInfNFCommand(line));
                                                        Engine.AddContext(ConhecimentoAquavDetContInfDocInfNF);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    while (line != null && line.StartsWith(ConhecimentoAquavDetContInfDocInfNFe))
                                                    {
                                                        commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocInfNFeCommand(line));
                                                        Engine.AddContext(ConhecimentoAquavDetContInfDocInfNFe);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }

                                                    commands.AddCommand(new CTeInfCTeNormAquavDetContInfDocFooterCommand(null));
                                                }


                                                commands.AddCommand(new CTeInfCTeNormAquavDetContFooterCommand(null));
                                            }


                                            commands.AddCommand(new CTeInfCTeNormAquavFooterCommand(infNFeHeader));
                                        }

                                        // The modal footer is given the line that ended the modal
                                        // group.
                                        commands.AddCommand(new CTeInfModalFooterCommand(line));
                                    }

                                    // Cobr allows one fat record and then any number of dup
                                    // records without a limit.
                                    if (line != null && line.StartsWith(ConhecimentoCobr))
                                    {
                                        commands.AddCommand(new CTeInfCTeNormCobrHeaderCommand(line));
                                        Engine.AddContext(ConhecimentoCobr);
                                        line = Engine.ReadLineWithCont(sr);

                                        if (line != null && line.StartsWith(ConhecimentoCobrFat))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormCobrFatCommand(line));
                                            Engine.AddContext(ConhecimentoCobrFat);
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        while (line != null && line.StartsWith(ConhecimentoCobrDup))
                                        {
                                            commands.AddCommand(new CTeInfCTeNormCobrDupCommand(line));
                                            Engine.AddContext(ConhecimentoCobrDup);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        commands.AddCommand(new CTeInfCTeNormCobrFooterCommand(null));
                                    }

                                    // The substitution record is taken once, and only with its
                                    // header command.
                                    if (line != null && line.StartsWith(ConhecimentoinfCteSub))
                                    {
                                        commands.AddCommand(new CTeInfCteSubHeaderCommand(line));
                                        Engine.AddContext(ConhecimentoinfCteSub);
                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    // The header is queued with null. The imp line itself is kept
                                    // and used later for the infAdFisco command.
                                    if (line != null && line.StartsWith(ConhecimentoImp))
                                    {
                                        commands.AddCommand(new CTeImpHeaderCommand(null));
                                        // Keeping this line lets the imp record's own fields be
                                        // queued after the ICMS group rather than before it.
                                        var infAdFiscoCommand = line;
                                        Engine.AddContext(ConhecimentoImp);
                                        line = Engine.ReadLineWithCont(sr);

                                        // Exactly one ICMS variant is consumed, the first whose
                                        // prefix matches in this order. A second ICMS record is
                                        // left for later sections and ends up on the skip path.
                                        if (line != null && line.StartsWith(ConhecimentoImpICMS00))
                                        {
                                            commands.AddCommand(new CTeImpIcmsICMS00Command(line));
                                            Engine.AddContext(ConhecimentoImpICMS00);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        else if (line != null && line.StartsWith(ConhecimentoImpICMS20))
                                        {
                                            commands.AddCommand(new CTeImpIcmsICMS20Command(line));
                                            Engine.AddContext(ConhecimentoImpICMS20);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        else if (line != null && line.StartsWith(ConhecimentoImpICMS45))
                                        {
                                            commands.AddCommand(new CTeImpIcmsICMS45Command(line));
                                            Engine.AddContext(ConhecimentoImpICMS45);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        else if (line != null && line.StartsWith(ConhecimentoImpICMS60))
                                        {
                                            commands.AddCommand(new CTeImpIcmsICMS60Command(line));
                                            Engine.AddContext(ConhecimentoImpICMS60);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        else if (line != null && line.StartsWith(ConhecimentoImpICMS90))
                                        {
                                            commands.AddCommand(new CTeImpIcmsICMS90Command(line));
                                            Engine.AddContext(ConhecimentoImpICMS90);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        else if (line != null && line.StartsWith(ConhecimentoImpICMSOutraUF))
                                        {
                                            commands.AddCommand(new CTeImpIcmsICMSOutraUfCommand(line));
                                            Engine.AddContext(ConhecimentoImpICMSOutraUF);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        else if (line != null && line.StartsWith(ConhecimentoImpICMSSN))
                                        {
                                            commands.AddCommand(new CTeImpIcmsICMSSNCommand(line));
                                            Engine.AddContext(ConhecimentoImpICMSSN);
                                            line = Engine.ReadLineWithCont(sr);
                                        }
                                        // The ICMS footer is queued even when no variant matched,
                                        // and the infAdFisco command built from the saved imp line
                                        // always follows it.
                                        commands.AddCommand(new CTeImpICMSFooterCommand(null));
                                        commands.AddCommand(new CTeImpInfAdFiscoCommand(infAdFiscoCommand));

                                        if (line != null && line.StartsWith(ConhecimentoImpICMSUFFim))
                                        {
                                            commands.AddCommand(new CTeImpICMSUFFimCommand(line));
                                            Engine.AddContext(ConhecimentoImpICMSUFFim);
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        // IBSCBS is optional. Inside it, the gIBSCBS block and the
                                        // estornoCred record are each optional and each appear at
                                        // most once.
                                        if (line != null && line.StartsWith(ConhecimentoImpIBSCBS))
                                        {
                                            commands.AddCommand(new CTeImpIBSCBSCommand(line));
                                            Engine.AddContext(ConhecimentoImpIBSCBS);
                                            line = Engine.ReadLineWithCont(sr);

                                            // Inside gIBSCBS, each part is optional and checked
                                            // once in this fixed order: gIBSUF, gIBSMun, vIBS,
                                            // gCBS, gTribRegular, gTribCompraGov.
                                            if (line != null && line.StartsWith(ConhecimentoImpGIBSCBS))
                                            {
                                                commands.AddCommand(new CTeImpGIBSCBSCommand(line));
                                                Engine.AddContext(ConhecimentoImpGIBSCBS);
                                                line = Engine.ReadLineWithCont(sr);

                                                // gIBSUF takes an optional gDif, gDevTrib and gRed
                                                // in that order. Its footer reuses the gIBSUF line
                                                // kept in curCommandLine.
                                                if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgIBSUF))
                                                {
                                                    commands.AddCommand(new CTeImpGIBSCBSgIBSUFHeaderCommand(line));
                                                    Engine.AddContext(ConhecimentoImpGIBSCBSgIBSUF);
                                                    var curCommandLine = line;
                                                    line = Engine.ReadLineWithCont(sr);

                                                    if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgIBSUFgDif))
                                                    {
                                                        commands.AddCommand(new CTeImpGIBSCBSgIBSUFgDifCommand(line));
                                                        Engine.AddContext(ConhecimentoImpGIBSCBSgIBSUFgDif);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgIBSUFgDevTrib))
                                                    {
                                                        commands.AddCommand(new CTeImpGIBSCBSgIBSUFgDevTribCommand(line));
                                                        Engine.AddContext(ConhecimentoImpGIBSCBSgIBSUFgDevTrib);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgIBSUFgRed))
                                                    {
                                                        commands.AddCommand(new CTeImpGIBSCBSgIBSUFgRedCommand(line));
                                                        Engine.AddContext(ConhecimentoImpGIBSCBSgIBSUFgRed);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    commands.AddCommand(new CTeImpGIBSCBSgIBSUFFooterCommand(curCommandLine));
                                                }

                                                // gIBSMun follows the same pattern as gIBSUF with
                                                // its own record ids. curCommandLine is a new local
                                                // in each block.
                                                if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgIBSMun))
                                                {
                                                    commands.AddCommand(new CTeImpGIBSCBSgIBSMunHeaderCommand(line));
                                                    Engine.AddContext(ConhecimentoImpGIBSCBSgIBSMun);
                                                    var curCommandLine = line;
                                                    line = Engine.ReadLineWithCont(sr);

                                                    if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgIBSMungDif))
                                                    {
                                                        commands.AddCommand(new CTeImpGIBSCBSgIBSMungDifCommand(line));
                                                        Engine.AddContext(ConhecimentoImpGIBSCBSgIBSMungDif);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgIBSMungDevTrib))
                                                    {
                                                        commands.AddCommand(new CTeImpGIBSCBSgIBSMungDevTribCommand(line));
                                                        Engine.AddContext(ConhecimentoImpGIBSCBSgIBSMungDevTrib);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgIBSMungRed))
                                                    {
                                                        commands.AddCommand(new CTeImpGIBSCBSgIBSMungRedCommand(line));
                                                        Engine.AddContext(ConhecimentoImpGIBSCBSgIBSMungRed);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    commands.AddCommand(new CTeImpGIBSCBSgIBSMunFooterCommand(curCommandLine));
                                                }

                                                if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSvIBS))
                                                {
                                                    commands.AddCommand(new CTeImpGIBSCBSvIBSCommand(line));
                                                    Engine.AddContext(ConhecimentoImpGIBSCBSvIBS);
                                                    line = Engine.ReadLineWithCont(sr);
                                                }

                                                // gCBS takes the same three optional records as the
                                                // IBS groups plus an optional gALCZFMCBS last.
                                                if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgCBS))
                                                {
                                                    commands.AddCommand(new CTeImpGIBSCBSgCBSHeaderCommand(line));
                                                    Engine.AddContext(ConhecimentoImpGIBSCBSgCBS);
                                                    var curCommandLine = line;
                                                    line = Engine.ReadLineWithCont(sr);

                                                    if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgCBSgDif))
                                                    {
                                                        commands.AddCommand(new CTeImpGIBSCBSgCBSgDifCommand(line));
                                                        Engine.AddContext(ConhecimentoImpGIBSCBSgCBSgDif);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgCBSgDevTrib))
                                                    {
                                                        commands.AddCommand(new CTeImpGIBSCBSgCBSgDevTribCommand(line));
                                                        Engine.AddContext(ConhecimentoImpGIBSCBSgCBSgDevTrib);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgCBSgRed))
                                                    {
                                                        commands.AddCommand(new CTeImpGIBSCBSgCBSgRedCommand(line));
                                                        Engine.AddContext(ConhecimentoImpGIBSCBSgCBSgRed);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgCBSgALCZFMCBS))
                                                    {
                                                        commands.AddCommand(new CTeImpGIBSCBSgCBSgALCZFMCBSCommand(line));
                                                        Engine.AddContext(ConhecimentoImpGIBSCBSgCBSgALCZFMCBS);
                                                        line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    commands.AddCommand(new CTeImpGIBSCBSgCBSFooterCommand(curCommandLine));
                                                }

                                                if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgTribRegular))
                                                {
                                                    commands.AddCommand(new CTeImpGIBSCBSgTribRegularCommand(line));
                                                    Engine.AddContext(ConhecimentoImpGIBSCBSgTribRegular);
                                                    line = Engine.ReadLineWithCont(sr);
                                                }

                                                if (line != null && line.StartsWith(ConhecimentoImpGIBSCBSgTribCompraGov))
                                                {
                                                    commands.AddCommand(new CTeImpGIBSCBSgTribCompraGovCommand(line));
                                                    Engine.AddContext(ConhecimentoImpGIBSCBSgTribCompraGov);
                                                    line = Engine.ReadLineWithCont(sr);
                                                }
                                                commands.AddCommand(new CTeImpGIBSCBSFooterCommand(null));
                                            }

                                            // The credit reversal record must follow the gIBSCBS
                                            // block. Its header and footer close the IBSCBS group.
                                            if (line != null && line.StartsWith(ConhecimentoImpIBSCBSgEstornoCred))
                                            {
                                                commands.AddCommand(new CTeImpIBSCBSgEstornoCredCommand(line));
                                                Engine.AddContext(ConhecimentoImpIBSCBSgEstornoCred);
                                                line = Engine.ReadLineWithCont(sr);
                                            }
                                            commands.AddCommand(new CTeImpIBSCBSFooterCommand(null));
                                        }
                                        commands.AddCommand(new CTeImpFooterCommand(null));
                                    }

                                    // Up to 99 payment records are grouped under one header with a
                                    // null argument. Each extra one adds one error.
                                    if (line != null && line.StartsWith(ConhecimentoPgtoVincPgto))
                                    {
                                        commands.AddCommand(new CTePgtoVincHeaderCommand(null));

                                        maxRepeat = 99;
                                        cRepeat = 0;
                                        while (line != null && line.StartsWith(ConhecimentoPgtoVincPgto))
                                        {
                                            commands.AddCommand(new CTePgtoVincPgtoCommand(line));
                                            Engine.AddContext(ConhecimentoPgtoVincPgto);
                                            line = Engine.ReadLineWithCont(sr);
                                            cRepeat++;
                                            if (maxRepeat < cRepeat)
                                            {
                                                Engine.CreateError(new TransformError(Engine.NumberLine - 1, ConhecimentoPgtoVincPgto, "<pgto>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                                            }
                                        }
                                        commands.AddCommand(new CTePgtoVincFooterCommand(null));
                                    }

                                    // Total produces a header from its record and an immediate
                                    // footer. No child records are read.
                                    if (line != null && line.StartsWith(ConhecimentoTotal))
                                    {
                                        commands.AddCommand(new CTeVPrestHeaderCommand(line));
                                        Engine.AddContext(ConhecimentoTotal);
                                        line = Engine.ReadLineWithCont(sr);

                                        commands.AddCommand(new CTeVPrestFooterCommand(null));
                                    }

                                    // At most 10 autXML records are expected. These are queued one
                                    // by one without any group header or footer.
                                    if (line != null && line.StartsWith(ConhecimentoAutXML))
                                    {
                                        maxRepeat = 10;
                                        cRepeat = 0;
                                        while (line != null && line.StartsWith(ConhecimentoAutXML))
                                        {
                                            commands.AddCommand(new CTeInfCTeAutXmlCommand(line));
                                            Engine.AddContext(ConhecimentoAutXML);
                                            line = Engine.ReadLineWithCont(sr);
                                            cRepeat++;
                                            if (maxRepeat < cRepeat)
                                            {
                                                Engine.CreateError(new TransformError(Engine.NumberLine - 1, ConhecimentoAquavBalsa, "<autXML>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                                            }
                                        }
                                    }

                                    if (line != null && line.StartsWith(ConhecimentoInfRespTec))
                                    {
                                        commands.AddCommand(new CTeInfRespTecCommand(line));
                                        Engine.AddContext(ConhecimentoInfRespTec);
                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    // The QR code line is only kept, with no context added and no
                                    // command queued. It is queued after the infCte footer at the
                                    // end.
                                    if (line != null && line.StartsWith(ConhecimentoQrCode))
                                    {
                                        Command_cte_InfCTeSupl_qrCodCte_context = line;
                                        line = Engine.ReadLineWithCont(sr);
                                    }

                                    // DadosAdic is a long optional tail. Each part is checked once
                                    // in a fixed order, and its header and footer take null
                                    // arguments.
                                    if (line != null && line.StartsWith(DadosAdic))
                                    {
                                        commands.AddCommand(new CTeDadosAdicHeaderCommand(null));
                                        Engine.AddContext(DadosAdic);
                                        line = Engine.ReadLineWithCont(sr);

                                        // Each B2B record may be followed by one fileType record,
                                        // and B2B pairs repeat without a limit.
                                        while (line != null && line.StartsWith(DadosAdicB2B))
                                        {
                                            commands.AddCommand(new CTeDadosAdicB2BCommand(line));
                                            Engine.AddContext(DadosAdicB2B);
                                            line = Engine.ReadLineWithCont(sr);
                                            if (line != null && line.StartsWith(DadosAdicB2BFileType))
                                            {
                                                commands.AddCommand(new CTeDadosAdicB2BFileTypeCommand(line));
                                                Engine.AddContext(DadosAdicB2BFileType);
                                                line = Engine.ReadLineWithCont(sr);
                                            }
                                        }

                                        maxRepeat = 10;
                                        cRepeat = 0;
                                        // Up to 10 directory records, and then up to 10 PDF
                                        // directory records. Each loop resets the counter and adds
                                        // an error for every record beyond 10.
                                        while (line != null && line.StartsWith(DadosAdicB2BDirectory))
                                        {
                                            commands.AddCommand(new CTeDadosAdicB2BDirectoryCommand(line));
                                            Engine.AddContext(DadosAdicB2BDirectory);
                                            line = Engine.ReadLineWithCont(sr);
                                            cRepeat++;
                                            if (maxRepeat < cRepeat)
                                            {
                                                Engine.CreateError(new TransformError(Engine.NumberLine - 1, DadosAdicB2BDirectory, "<B2BDirectory>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                                            }
                                        }

                                        maxRepeat = 10;
                                        cRepeat = 0;
                                        while (line != null && line.StartsWith(DadosAdicB2BPDFDirectory))
                                        {
                                            commands.AddCommand(new CTeDadosAdicB2BPDFDirectoryCommand(line));
                                            Engine.AddContext(DadosAdicB2BPDFDirectory);
                                            line = Engine.ReadLineWithCont(sr);
                                            cRepeat++;
                                            if (maxRepeat < cRepeat)
                                            {
                                                Engine.CreateError(new TransformError(Engine.NumberLine - 1, DadosAdicB2BDirectory, "<B2BPDFDirectory>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                                            }
                                        }

                                        while (line != null && line.StartsWith(DadosAdicObs))
                                        {
                                            commands.AddCommand(new CTeDadosAdicObsDadosAdicCommand(line));
                                            Engine.AddContext(DadosAdicObs);
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        while (line != null && line.StartsWith(DadosAdicCodigoBarra))
                                        {
                                            commands.AddCommand(new CTeDadosAdicCodigoBarraCommand(line));
                                            Engine.AddContext(DadosAdicCodigoBarra);
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        if (line != null && line.StartsWith(DadosAdicErpControl))
                                        {
                                            commands.AddCommand(new CTeDadosAdicErpControlCommand(line));
                                            Engine.AddContext(DadosAdicErpControl);
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        if (line != null && line.StartsWith(DadosAdicPrinterKey))
                                        {
                                            commands.AddCommand(new CTeDadosAdicPrinterKeyCommand(line));
                                            Engine.AddContext(DadosAdicPrinterKey);
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        // At most one of these two records is taken, with
                                        // NaoImprimirDocumento preferred. Having both in a row
                                        // leaves the second one unconsumed here.
                                        if (line != null && (line.StartsWith(DadosAdicNaoImprimirDocumento) || line.StartsWith(DadosAdicBloquearImpressao)))
                                        {
                                            if (line.StartsWith(DadosAdicNaoImprimirDocumento))
                                            {
                                                commands.AddCommand(new CTeDadosAdicNaoImprimirDocumentoCommand(line));
                                                Engine.AddContext(DadosAdicNaoImprimirDocumento);
                                                line = Engine.ReadLineWithCont(sr);
                                            }
                                            else if (line.StartsWith(DadosAdicBloquearImpressao))
                                            {
                                                commands.AddCommand(new CTeDadosAdicBloquearImpressaoCommand(line));
                                                Engine.AddContext(DadosAdicBloquearImpressao);
                                                line = Engine.ReadLineWithCont(sr);
                                            }
                                        }

                                        // Any number of contingency printer key records are
                                        // accepted, with no repeat limit.
                                        while (line != null && line.StartsWith(DadosAdicContingencyPrinterKey))
                                        {
                                            commands.AddCommand(new CTeDadosAdicContingencyPrinterKeyCommand(line));
                                            Engine.AddContext(DadosAdicContingencyPrinterKey);
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        if (line != null && line.StartsWith(DadosAdicEPrintServerAddress))
                                        {
                                            commands.AddCommand(new CTeDadosAdicEPrintServerAddressCommand(line));
                                            Engine.AddContext(DadosAdicEPrintServerAddress);
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        if (line != null && line.StartsWith(DadosAdicBaseForm))
                                        {
                                            commands.AddCommand(new CTeDadosAdicBaseFormCommand(line));
                                            Engine.AddContext(DadosAdicBaseForm);
                                            line = Engine.ReadLineWithCont(sr);
                                        }

                                        // The helper consumes all consecutive responsible-tech
                                        // records and returns the first line after them. That line
                                        // must be assigned back so the next checks see it.
                                        if (line != null && line.StartsWith(ResponsavelTecnico))
                                        {
                                            line = ResponsavelTecnicoCommand(sr, line);
                                        }
                                        commands.AddCommand(new CTeDadosAdicFooterCommand(null));
                                    }

                                    // Documento records come last in a document. The helper
                                    // returns the first line that is not a documento record.
                                    if (line != null && line.StartsWith(Documento))
                                    {
                                        line = DocumentoCommand(sr, line);
                                    }
                                    // Goes back to the outer loop with the line that ended this
                                    // document. That line may start another ide block, fall into
                                    // the skip path, or be null.
                                    continue;
                                }
                                else
                                {
                                    Engine.CreateError(new TransformError(Engine.NumberLine, "", "<infCte>", "", "Incorreto. Esperando por um registro ID " + InfCTe, ""));
                                    break;
                                }
                            }
                            else if (Engine.IsConnectorSrv && !validating)
                            {
                                // In connector-service mode, any non-ide line here is reported as
                                // a malformed file, except while validating.
                                Engine.CreateError(new TransformError(Engine.NumberLine, "", "<ide>", "", "Arquivo com Formação Incorreta", ""));
                            }
                            // Skips one line that did not start a document. The text before the
                            // first separator is registered as its context, or the whole line if
                            // there is no separator. With the first separator at index 3, the
                            // context is the line's first three characters.
                            var pIndex = line.IndexOf(Separator);
                            Engine.AddContext(pIndex == -1 ? line : line.Substring(0, pIndex));
                            line = Engine.ReadLineWithCont(sr);
                            // In connector-service mode, parsing stops at the first skipped line,
                            // so any ide block after it is never read.
                            if (Engine.IsConnectorSrv)
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception thrown while parsing becomes one format error carrying the
                        // exception message. Everything queued before it is kept, and the closing
                        // commands below are still added.
                        Engine.CreateError(new TransformError(Engine.NumberLine, "", "", "", "Arquivo com Formação Incorreta", ex.Message));
                    }

                    // These closing commands are queued after the loop on every path: normal end,
                    // break or exception. This is why the list is never empty after a build.
                    commands.AddCommand(new InfCteFooterCommand(null));
                    // The QR code command is added only if a QR record was seen. It is given
                    // commands.Engine, the engine passed to the constructor.
                    if (!String.IsNullOrEmpty(Command_cte_InfCTeSupl_qrCodCte_context))
                        commands.AddCommand(new QrCodeCommand(Command_cte_InfCTeSupl_qrCodCte_context, commands.Engine));
                    commands.AddCommand(new CTeFooterCommand(null));
                }
            }
        }

        /// <summary>
        /// Called only when the current line starts with ResponsavelTecnico, so the group has at
        /// least one record. It queues header, records and footer, and returns the first line after
        /// the group for the caller to continue with.
        /// </summary>
        private string ResponsavelTecnicoCommand(StringReader sr, string line)
        {
            commands.AddCommand(new CTeDadosAdicResponsavelTecnicoHeaderCommand(null));
            // Context is registered once for the group before the loop and again for each record
            // inside it.
            Engine.AddContext(ResponsavelTecnico);
            var maxRepeat = 4;
            var cRepeat = 0;
            while (line != null && line.StartsWith(ResponsavelTecnico))
            {
                commands.AddCommand(new CTeDadosAdicResponsavelTecnicoCommand(line));
                Engine.AddContext(ResponsavelTecnico);
                line = Engine.ReadLineWithCont(sr);
                cRepeat++;
                // Up to 4 records are expected. A fifth or later one is still queued and adds one
                // error each.
                if (maxRepeat < cRepeat)
                {
                    Engine.CreateError(new TransformError(Engine.NumberLine - 1, ResponsavelTecnico, "<RespTecContingencias>", "", String.Format(ChainsConstants.msgLimitLoop, maxRepeat.ToString())));
                }
            }
            commands.AddCommand(new CTeDadosAdicResponsavelTecnicoFooterCommand(null));
            return line;
        }

        /// <summary>
        /// Wraps all consecutive documento records in one outer header and footer. It returns the
        /// line that ended them, which may be null.
        /// </summary>
        private string DocumentoCommand(StringReader sr, string line)
        {
            commands.AddCommand(new CTeDocumentosHeaderCommand(null));
            while (line != null && line.StartsWith(Documento))
            {
                Engine.AddContext(Documento);
                // Each documento record produces only an empty header and footer pair. Its
                // contents are not passed to the commands, and the line is only used for the
                // prefix check.
                commands.AddCommand(new CTeDocumentoHeaderCommand(null));
                line = Engine.ReadLineWithCont(sr);
                commands.AddCommand(new CTeDocumentoFooterCommand(null));
            }
            commands.AddCommand(new CTeDocumentosFooterCommand(null));
            return line;
        }
    }
}
