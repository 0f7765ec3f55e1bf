/*
 * Turns the record-per-line text of a CTe OS document into an ordered list of commands that
 * produce XML, and then either verifies that list or writes it into a StringBuilder. Verify and
 * Execute both build the list through one parser. It reads Data with a StringReader, moves forward
 * through the engine's line reader and matches each record by its leading ID in a fixed nesting
 * order. For each record it appends header, detail and footer commands, so output elements open
 * and close in document order. The list is parsed only while it is empty, so whichever entry point
 * runs first fixes the contents for both. Over-long repeating groups, a missing infCte record and
 * thrown exceptions are recorded on the engine instead of reaching the caller.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using JalvaTec.eForms.DataServices.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400
{
    public class CTeOSCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Ordered list of commands shared by Verify and Execute. FillConhecimentoCommands fills it
        /// once, and later calls reuse it, because that method does nothing while the list is not
        /// empty.
        /// </summary>
        private TransformToXmlCommandList commands;

        /// <summary>
        /// The raw text goes to the base class and is read back below as Data. The engine given
        /// here is used only to build the command list.
        /// </summary>
        public CTeOSCommand(String data, AbstractTransformToXmlEngine engine) : base(data)
        {
            commands = new TransformToXmlCommandList(engine);
        }

        /// <summary>
        /// Builds the list with validating set to false, which allows the connector-mode
        /// malformed-file error, then runs every command into sb in the order it was added. If
        /// Verify ran first, the list is not rebuilt and its existing commands run as they stand.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            FillConhecimentoCommands(false);
            commands.ExecuteCommands(sb);
        }

        /// <summary>
        /// Builds the list in validating mode, so in connector-service mode an unexpected record
        /// stops parsing without the malformed-file error. The filled list is then passed to the
        /// base class's Verify overload.
        /// </summary>
        public override void Verify()
        {
            FillConhecimentoCommands(true);
            Verify(commands);
        }

        /// <summary>
        /// Walks the text once and appends commands in output order. Every block follows one
        /// pattern: test the current line's prefix, add its command, register the record ID with
        /// Engine.AddContext, then read the next line. On leaving a block, line therefore already
        /// holds the first record of whatever comes next. Optional records are single if tests and
        /// repeating groups are while loops. A block that does not match leaves line untouched for
        /// the next test.
        /// </summary>
        private void FillConhecimentoCommands(Boolean validating)
        {
            // This guard makes parsing happen once per instance. A later call, such as Execute
            // after Verify, keeps the commands from the first call, including the effect of the
            // validating flag used then.
            if (commands.Empty)
            {
                using (StringReader sr = new StringReader(this.Data))
                {
                    // cont holds the allowed count for the current limited group and max the
                    // number of records seen so far. Both are reset before each limited loop.
                    Int32 cont = 0, max = 0;
                    // The first line is read straight from the reader. Every later read goes
                    // through Engine.ReadLineWithCont.
                    String line = sr.ReadLine();

                    // Any exception thrown while reading or while building a command is caught
                    // below and recorded as one engine error, so this method does not throw.
                    try
                    {
                        // Each pass handles one document that begins with a Conhecimento record.
                        // After a full document, the continue further down returns here with the
                        // line that followed it, so several documents in one text are parsed in
                        // turn.
                        while (line != null)
                        {
                            if (line != null && line.StartsWith(Conhecimento))
                            {
                                // The Conhecimento record itself produces no command. Only its ID
                                // is registered, and the InfCTe record that must come next opens
                                // the output.
                                Engine.AddContext(Conhecimento);

                                /*Linha C01*/
                                line = Engine.ReadLineWithCont(sr);
                                // Conhecimento must be followed directly by InfCTe. If it is not,
                                // the else branch records an error at the current line number, and
                                // the break after it ends parsing of the whole text.
                                if (line != null && line.StartsWith(InfCTe))
                                {
                                    commands.AddCommand(new CTeOSHeaderCommand(line));
                                    Engine.AddContext(InfCTe);
                                    /*Linha A01*/
                                    line = Engine.ReadLineWithCont(sr);

                                    // The ide group is optional. When present, it may hold
                                    // infPercurso records and then one contingency record, and its
                                    // footer is added only inside this group.
                                    if (line != null && line.StartsWith(ConhecimentoIde))
                                    {
                                         commands.AddCommand(new CTeOSInfCTeIdeHeaderCommand(line));
		                                 Engine.AddContext(ConhecimentoIde);
                                        /*Linha A02*/
		                                line = Engine.ReadLineWithCont(sr);

                                        // infPercurso is capped at 25. With 27 such records, max
                                        // reaches 26 and then 27, and cont < max holds on both, so
                                        // two errors are created. All 27 commands are still added
                                        // and parsing goes on.
                                        cont = 25;
                                        max = 0;
                                        while (line != null && line.StartsWith(ConhecimentoIdeInfPercurso))
                                        {
                                            commands.AddCommand(new CTeOSInfCTeIdeInfPercursoCommand(line));
                                            Engine.AddContext(ConhecimentoIdeInfPercurso);
                                            line = Engine.ReadLineWithCont(sr);
                                            max++;
                                            // The error is tagged with Engine.NumberLine - 1,
                                            // taken after the read just above, and uses the shared
                                            // limit message formatted with the cap.
                                            if (cont < max)
                                                Engine.CreateError(
                                                    new TransformError(Engine.NumberLine - 1, ConhecimentoIdeInfPercurso, "<infPercurso>", "", String.Format(ChainsConstants.msgLimitLoop, cont.ToString()))
                                                );
                                        }

		                                //Block - Conhecimento Identification Contingency
		                                if (line != null && line.StartsWith(ConhecimentoIdeContingency))
		                                {
                                            // At most one contingency record is taken, and only
                                            // after every infPercurso record has been read.
                                            commands.AddCommand(new CTeOSInfCTeIdeContingencyCommand(line));
			                                Engine.AddContext(ConhecimentoIdeContingency);
			                                /*Linha S02*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }
                                        // This footer takes no line. It is added whether or not
                                        // infPercurso or contingency records were present.
                                        commands.AddCommand(new CTeOSInfCTeIdeFooterCommand(null));
                                    }

		                            //Block - Conhecimento Complement
		                            if (line != null && line.StartsWith(ConhecimentoCompl))
		                            {
                                        // Complement group. obsCont and obsFisco are each capped
                                        // at 10 and counted like infPercurso. All obsCont records
                                        // are read before any obsFisco, so an obsCont record that
                                        // follows an obsFisco record is left for the later checks.
                                        commands.AddCommand(new CTeOSInfCTeComplHeaderCommand(line));
                                        Engine.AddContext(ConhecimentoCompl);
                                        /*Linha B02*/
		                                line = Engine.ReadLineWithCont(sr);

		                                //Block -- Conhecimento Complement Notes
		                                cont = 10;
		                                max = 0;
		                                while (line != null && line.StartsWith(ConhecimentoComplObsCont))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeComplObsContCommand(line));
			                                Engine.AddContext(ConhecimentoComplObsCont);
			                                /*Linha BJ*/
			                                line = Engine.ReadLineWithCont(sr);
			                                max++;
                                            if (cont < max)
                                                Engine.CreateError(
                                                    new TransformError(Engine.NumberLine - 1, ConhecimentoComplObsCont, "<obsCont>", "", String.Format(ChainsConstants.msgLimitLoop, cont.ToString()))
                                                );
		                                }

		                                //Block -- Conhecimento Complement Notes
		                                cont = 10;
		                                // Resetting max, together with cont just above, gives
		                                // obsFisco its own count of 10 instead of continuing the
		                                // obsCont tally.
		                                max = 0;
		                                while (line != null && line.StartsWith(ConhecimentoComplObsFisco))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeComplObsFiscoCommand(line));
			                                Engine.AddContext(ConhecimentoComplObsFisco);
			                                /*Linha BK*/
			                                line = Engine.ReadLineWithCont(sr);
			                                max++;
			                                if (cont < max)
			                                    Engine.CreateError(
			                                        new TransformError(Engine.NumberLine - 1, ConhecimentoComplObsFisco, "<obsFisco>", "", String.Format(ChainsConstants.msgLimitLoop, cont.ToString()))
			                                    );
		                                }
		                                // The complement footer is added once per complement
		                                // group, whether or not it held any observation records.
		                                commands.AddCommand(new CTeOSInfCTeComplFooterCommand(null));
                                    }

		                            //Block - Emitter
		                            if (line != null && line.StartsWith(ConhecimentoEmit))
		                            {
                                        // The header's line and the engine's line number at this
                                        // point are saved. The footer is built only after the
                                        // optional address record has been read, but it is created
                                        // with the header's text and under the header's line
                                        // number.
                                        commands.AddCommand(new CTeOSInfCTeEmitHeaderCommand(line));
                                        String strFooter = line;
		                                Int32 posFooter = Engine.NumberLine;
		                                Engine.AddContext(ConhecimentoEmit);
		                                /*Linha C02*/
		                                line = Engine.ReadLineWithCont(sr);

		                                //Block -- Emitter Address
		                                if (line != null && line.StartsWith(ConhecimentoEmitEnderEmit))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeEmitEnderEmitCommand(line));
			                                Engine.AddContext(ConhecimentoEmitEnderEmit);
			                                /*Linha C03*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }
		                                // The engine's line number is set back to the header's
		                                // position only while the footer is built, then restored
		                                // so reading resumes from the real position. Building the
		                                // footer outside this pair would leave it seeing the
		                                // current line number instead.
		                                Int32 posTemp = Engine.NumberLine;
		                                Engine.NumberLine = posFooter;
                                        commands.AddCommand(new CTeOSInfCTeEmitFooterCommand(strFooter));
                                        Engine.NumberLine = posTemp;
                                    }

		                            //Block - Service taker
		                            if (line.StartsWith(ConhecimentoToma))
		                            {
		                                // The taker record's text is given to both header and
		                                // footer, so the footer has it even though line has
		                                // already moved past the optional address record.
		                                String eToma = line;
                                        commands.AddCommand(new CTeOSInfCTeTomaHeaderCommand(eToma));
                                        Engine.AddContext(ConhecimentoToma);
		                                /*Linha G02*/
		                                line = Engine.ReadLineWithCont(sr);

		                                //Block - Address
		                                if (line != null && line.StartsWith(ConhecimentoTomaEnderToma))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeTomaEnderTomaCommand(line));
			                                Engine.AddContext(ConhecimentoTomaEnderToma);
			                                /*Linha H02*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }
		                                commands.AddCommand(new CTeOSInfCTeTomaFooterCommand(eToma));
                                    }

		                            //Block - Values Provision
		                            if (line.StartsWith(ConhecimentoVPrest))
		                            {
                                        // Value group. The component records that follow repeat
                                        // with no count limit, unlike the percurso and observation
                                        // groups.
                                        commands.AddCommand(new CTeOSInfCTeVPrestHeaderCommand(line));
		                                Engine.AddContext(ConhecimentoVPrest);
		                                /*Linha KA*/
		                                line = Engine.ReadLineWithCont(sr);

		                                while (line != null && line.StartsWith(ConhecimentoVPrestComp))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeVPrestCompCommand(line));
				                            Engine.AddContext(ConhecimentoVPrestComp);
				                            /*Linha KB*/
				                            line = Engine.ReadLineWithCont(sr);
			                            }
                                        commands.AddCommand(new CTeOSInfCTeVPrestFooterCommand(null));
                                    }

		                            //Block - Taxes
		                            if (line.StartsWith(ConhecimentoImp))
		                            {
		                                commands.AddCommand(new CTeOSInfCTeImpHeaderCommand(null));
                                        Engine.AddContext(ConhecimentoImp);
		                                /*Linha L01*/
		                                line = Engine.ReadLineWithCont(sr);

		                                //Block - ICMS
		                                if (line != null && line.StartsWith(ConhecimentoImpICMS00))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeImpICMS00Command(line));
			                                Engine.AddContext(ConhecimentoImpICMS00);
			                                /*Linha L02*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }
		                                else if (line != null && line.StartsWith(ConhecimentoImpICMS20))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeImpICMS20Command(line));
                                            Engine.AddContext(ConhecimentoImpICMS20);
			                                /*Linha L03*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }
		                                else if (line != null && line.StartsWith(ConhecimentoImpICMS45))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeImpICMS45Command(line));
                                            Engine.AddContext(ConhecimentoImpICMS45);
			                                /*Linha L04*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }
		                                else if (line != null && line.StartsWith(ConhecimentoImpICMS90))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeImpICMS90Command(line));
                                            Engine.AddContext(ConhecimentoImpICMS90);
			                                /*Linha L06*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }
		                                else if (line != null && line.StartsWith(ConhecimentoImpICMSOutraUF))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeImpICMSOutraUFCommand(line));
                                            Engine.AddContext(ConhecimentoImpICMSOutraUF);
			                                /*Linha L07*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }
		                                else if (line != null && line.StartsWith(ConhecimentoImpICMSSN))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeImpICMSSNCommand(line));
                                            Engine.AddContext(ConhecimentoImpICMSSN);
			                                /*Linha L07*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }
		                                // Added whether or not any ICMS variant matched, so each
		                                // tax group gets exactly one ICMS footer.
		                                commands.AddCommand(new CTeOSInfCTeImpICMSFooterCommand(null));

		                                //Block - Middle
		                                if (line != null && line.StartsWith(ConhecimentoImpMiddle))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeImpMiddleCommand(line));
			                                Engine.AddContext(ConhecimentoImpMiddle);
			                                /*Linha L08*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }

		                                //Block - ICMSUFFim
		                                if (line != null && line.StartsWith(ConhecimentoImpICMSUFFim))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeImpICMSUFFimCommand(line));
			                                Engine.AddContext(ConhecimentoImpICMSUFFim);
			                                /*Linha L09*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }

		                                //Block - Tax Information Included
		                                if (line != null && line.StartsWith(ConhecimentoImpInfTribFed))
		                                {
                                            // Last optional record of the tax group. Anything
                                            // after it that is not one of the following block IDs
                                            // is left for the outer loop.
                                            commands.AddCommand(new CTeOSInfCTeimpInfTribFedCommand(line));
			                                Engine.AddContext(ConhecimentoImpInfTribFed);
			                                /*Linha L10*/
			                                line = Engine.ReadLineWithCont(sr);
		                                }
		                                commands.AddCommand(new CTeOSInfCTeImpFooterCommand(null));
                                    }

		                            //Block - Information Transport of Conhecimento
		                            if (line != null && line.StartsWith(ConhecimentoInfCTeNorm))
		                            {
		                                // The infCTeNorm line is not given to its header. It is
		                                // kept and passed to the middle command, which is added
		                                // after the modal and substitution groups and before the
		                                // billing groups.
		                                String strInfCTeNorm = line;
                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormHeaderCommand(null));
		                                Engine.AddContext(ConhecimentoInfCTeNorm);
		                                /*Linha T01*/
		                                line = Engine.ReadLineWithCont(sr);

		                                //Block - Service Information
                                        if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfServico))
		                                {
			                                // The service line goes to both header and footer, so
			                                // the footer still has it after the optional infQ
			                                // record has been consumed.
			                                String eInfServico = line;
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfServicoHeaderCommand(eInfServico));
			                                Engine.AddContext(ConhecimentoInfCTeNormInfServico);
			                                /*Linha U01*/
			                                line = Engine.ReadLineWithCont(sr);

			                                if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfServicoInfQ))
			                                {
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfServicoInfQCommand(line));
			                                    Engine.AddContext(ConhecimentoInfCTeNormInfServicoInfQ);
			                                    /*Linha U02*/
			                                    line = Engine.ReadLineWithCont(sr);
		                                    }
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfServicoFooterCommand(eInfServico));
                                        }

		                                //Block - Documents referenced by Conhecimento
                                        while (line != null && line.StartsWith(ConhecimentoInfCTeNormInfDocRef))
                                        {
                                            // Any number of referenced-document records, then any
                                            // number of insurance records, are read here. Each
                                            // becomes one command with no header or footer around
                                            // it.
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfDocRefCommand(line));
                                            Engine.AddContext(ConhecimentoInfCTeNormInfDocRef);
                                            /*Linha V01*/
                                            line = Engine.ReadLineWithCont(sr);
                                        }

		                                //Block - Insurance Information
                                        while (line != null && line.StartsWith(ConhecimentoInfCTeNormSeg))
                                        {
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormSegCommand(line));
                                            Engine.AddContext(ConhecimentoInfCTeNormSeg);
                                            /*Linha ZB*/
                                            line = Engine.ReadLineWithCont(sr);
                                        }
		                                
                                        //Block - Modal specific information for transporting cargo
		                                if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfModal))
                                        {
                                            // The modal group opens with its record's line, may
                                            // hold one rodoOS group and always closes with its own
                                            // footer. rodoOS in turn may hold one vehicle group,
                                            // which may hold one owner record, and then one
                                            // charter record.
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalHeaderCommand(line));
                                            Engine.AddContext(ConhecimentoInfCTeNormInfModal);
			                                /*Inha AA01*/
			                                line = Engine.ReadLineWithCont(sr);

			                                //Block - Conhecimento Road Otherwise
                                            if (line != null && line.StartsWith(ConhecimentoRodoOS))
			                                {
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSHeaderCommand(line));
				                                Engine.AddContext(ConhecimentoRodoOS);
				                                /*Linha AC01*/
				                                line = Engine.ReadLineWithCont(sr);

				                                //Block - Vehicle
				                                if (line != null && line.StartsWith(ConhecimentoRodoOSVeic))
				                                {
					                                String eVeic = line;
                                                    // The vehicle line is kept in eVeic, so the vehicle
                                                    // footer gets the same text after the owner record
                                                    // has moved line on.
                                                    commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSVeicHeaderCommand(eVeic));
					                                Engine.AddContext(ConhecimentoRodoOSVeic);
					                                /*Linha AD01*/
					                                line = Engine.ReadLineWithCont(sr);

					                                //Block - Owner Vehicle
					                                if (line != null && line.StartsWith(ConhecimentoRodoOSVeicProp))
					                                {
                                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSVeicPropCommand(line));
						                                Engine.AddContext(ConhecimentoRodoOSVeicProp);
						                                /*Inha AD10*/
						                                line = Engine.ReadLineWithCont(sr);
                                                    }
                                                    commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSVeicFooterCommand(eVeic));
                                                }

				                                // The charter record is checked only after the
				                                // vehicle group, so a charter record placed before
				                                // the vehicle record is not picked up here.
				                                if (line != null && line.StartsWith(ConhecimentoRodoOSInfFretamento))
				                                {
                                                    commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSInfFretamentoCommand(line));
					                                Engine.AddContext(ConhecimentoRodoOSInfFretamento);
					                                /*Linha AE01*/
					                                line = Engine.ReadLineWithCont(sr);

				                                }
                                                // The rodoOS footer is added before the modal
                                                // footer, so the closing commands come in the
                                                // reverse order of their headers.
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalRodoOSFooterCommand(null));
                                            }
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfModalFooterCommand(null));
                                        }
		                                //Block - CTe number being replaced / amended
		                                if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfCteSub))
		                                {
                                            // Substitution group. An optional refCteAnu record is
                                            // followed by an optional tomaICMS group, which needs
                                            // one of three reference records to open.
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubHeaderCommand(line));
                                            Engine.AddContext(ConhecimentoInfCTeNormInfCteSub);
			                                /*Linha AF01*/
			                                line = Engine.ReadLineWithCont(sr);

			                                if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfCteSubRefCteAnu))
			                                {
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubRefCteAnuCommand(line));
				                                Engine.AddContext(ConhecimentoInfCTeNormInfCteSubRefCteAnu);
				                                /*Linha AF03*/
				                                line = Engine.ReadLineWithCont(sr);
                                            }

			                                //Block - Data Block presetador service tax collection including the client responsible
			                                if (line != null && 
                                                (
                                                    line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNFe) || 
                                                    line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF) || 
                                                    line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefCte)
                                                ))
			                                {
                                                // The tomaICMS header is built from the reference
                                                // line itself and registers no context of its own.
                                                // The same line is then consumed by whichever branch
                                                // below matches, so one record yields both the
                                                // header and the reference command. The outer test
                                                // ensures exactly one branch runs.
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubTomaICMSHeaderCommand(line));

				                                if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNFe))
				                                {
                                                    commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFeCommand(line));
					                                Engine.AddContext(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNFe);
					                                /*Linha AG10*/
					                                line = Engine.ReadLineWithCont(sr);
				                                }
				                                else if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF))
				                                {
                                                    commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefNFCommand(line));
					                                Engine.AddContext(ConhecimentoInfCTeNormInfCteSubTomaICMSRefNF);
					                                /*Linha AG30*/
					                                line = Engine.ReadLineWithCont(sr);
				                                }
				                                else if (line != null && line.StartsWith(ConhecimentoInfCTeNormInfCteSubTomaICMSRefCte))
				                                {
                                                    commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubTomaICMSRefCteCommand(line));
					                                Engine.AddContext(ConhecimentoInfCTeNormInfCteSubTomaICMSRefCte);
					                                /*Linha AG40*/
					                                line = Engine.ReadLineWithCont(sr);
				                                }
                                                // Unlike most footers here, this one receives the
                                                // current line. At this point that is the record
                                                // after the reference, or null at the end of the
                                                // text.
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubTomaICMSFooterCommand(line));
                                            }
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormInfCteSubFooterCommand(null));
                                        }
                                        // The middle command carries the infCTeNorm line saved
                                        // earlier. It is added even if none of the inner groups
                                        // matched.
                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormMiddleCommand(strInfCTeNorm));

                                        // Each cobr record starts a new group with its own header
                                        // and footer: an optional fat record, then any number of
                                        // dup records. Consecutive cobr records therefore produce
                                        // separate groups rather than one merged group.
                                        while (line != null && line.StartsWith(ConhecimentoInfCTeNormCobr))
		                                {
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormCobrHeaderCommand(null));
			                                Engine.AddContext(ConhecimentoInfCTeNormCobr);
			                                /*Linha FA*/
			                                line = Engine.ReadLineWithCont(sr);
			                                /*Linha FA*/
			                                if (line != null && line.StartsWith(ConhecimentoInfCTeNormCobrFat))
			                                {
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormCobrFatCommand(line));
				                                Engine.AddContext(ConhecimentoInfCTeNormCobrFat);
				                                /*Linha FB*/
				                                line = Engine.ReadLineWithCont(sr);
			                                }
			                                /*Linha FC*/
			                                while (line != null && line.StartsWith(ConhecimentoInfCTeNormCobrDup))
			                                {
                                                commands.AddCommand(new CTeOSInfCTeInfCTeNormCobrDupCommand(line));
				                                Engine.AddContext(ConhecimentoInfCTeNormCobrDup);
				                                /*Linha FC*/
				                                line = Engine.ReadLineWithCont(sr);
			                                }
                                            commands.AddCommand(new CTeOSInfCTeInfCTeNormCobrFooterCommand(null));
                                        }
                                        // Closes the normal-document group after all billing
                                        // groups.
                                        commands.AddCommand(new CTeOSInfCTeInfCTeNormFooterCommand(null));
                                    }
		                            else if (line != null && line.StartsWith(ConhecimentoInfCteComp))
		                            {
                                        // infCteComp is capped at 10. An 11th consecutive record
                                        // creates an error, and each further record one more, but
                                        // every record still gets its command.
                                        cont = 10;
			                            max = 0;
			                            while (line != null && line.StartsWith(ConhecimentoInfCteComp))
			                            {
                                            commands.AddCommand(new CTeOSInfCTeInfCTeCompCommand(line));
				                            Engine.AddContext(ConhecimentoInfCteComp);
				                            /*Linha GA*/
				                            line = Engine.ReadLineWithCont(sr);
				                            max++;
                                            if (cont < max)
                                                Engine.CreateError(
                                                    new TransformError(Engine.NumberLine - 1, ConhecimentoInfCteComp, "<infCteComp>", "", String.Format(ChainsConstants.msgLimitLoop, cont.ToString()))
                                                );
			                            }
		                            }

		                            //Block - XML Authorized Downloads
		                            if (line != null && line.StartsWith(ConhecimentoAutXml))
		                            {
                                        // autXML records are capped at 10, with the same counting
                                        // as infCteComp.
                                        cont = 10;
			                            max = 0;
			                            while (line != null && line.StartsWith(ConhecimentoAutXml))
			                            {
                                            commands.AddCommand(new CTeOSInfCTeAutXMLCommand(line));
				                            Engine.AddContext(ConhecimentoAutXml);
				                            /*Linha GB*/
				                            line = Engine.ReadLineWithCont(sr);
				                            max++;
                                            if (cont < max)
                                                Engine.CreateError(
                                                    new TransformError(Engine.NumberLine - 1, ConhecimentoAutXml, "<autXML>", "", String.Format(ChainsConstants.msgLimitLoop, cont.ToString()))
                                                );
			                            }
		                            }

		                            //Block - Person responsible for technical
		                            if (line != null && line.StartsWith(ConhecimentoInfRespTec))
		                            {
                                        // At most one technical-responsible record is taken, just
                                        // before the additional-data group.
                                        commands.AddCommand(new CTeOSInfCTeInfRespTecCommand(line));
                                        Engine.AddContext(ConhecimentoInfRespTec);
		                                /*Linha 00*/
		                                line = Engine.ReadLineWithCont(sr);
		                            }
		                            
		                            //Block - Additional Information
		                            if (line != null && line.StartsWith(DadosAdic))
		                            {
                                        // Additional-data group. Each record group below is
                                        // optional and read in a fixed order. A record that
                                        // arrives out of that order is not matched here and is
                                        // left for the checks after the group.
                                        commands.AddCommand(new CTeOSDadosAdicHeaderCommand(null));
		                                Engine.AddContext(DadosAdic);
		                                /*Linha Z01*/
		                                line = Engine.ReadLineWithCont(sr);

                                        // Each B2B record may be followed by at most one file-type
                                        // record before the next B2B record. The loop repeats
                                        // while B2B records keep coming.
                                        while (line != null && line.StartsWith(DadosAdicB2B))
		                                {
                                            commands.AddCommand(new CTeOSDadosAdicB2BCommand(line));
			                                Engine.AddContext(DadosAdicB2B);
			                                /*Linha Z01 B2B*/
			                                line = Engine.ReadLineWithCont(sr);

			                                if (line != null && line.StartsWith(DadosAdicB2BFileType))
			                                {
                                                commands.AddCommand(new CTeOSDadosAdicB2BFileTypeCommand(line));
				                                Engine.AddContext(DadosAdicB2BFileType);
				                                /*Linha Z01 B2B FT*/
				                                line = Engine.ReadLineWithCont(sr);
			                                }
		                                }

			                            cont = 10;
			                            max = 0;
			                            // The B2B directory and B2B PDF directory groups are each
			                            // capped at 10. They are counted separately because cont
			                            // and max are reset before each loop.
			                            while (line != null && line.StartsWith(DadosAdicB2BDirectory))
			                            {
                                            commands.AddCommand(new CTeOSDadosAdicB2BDirectoryCommand(line));
				                            Engine.AddContext(DadosAdicB2BDirectory);
				                            /*Linha Z01 B2B D*/
				                            line = Engine.ReadLineWithCont(sr);
				                            max++;
                                            if (cont < max)
                                                Engine.CreateError(
                                                    new TransformError(Engine.NumberLine - 1, DadosAdicB2BDirectory, "<B2BDirectory>", "", String.Format(ChainsConstants.msgLimitLoop, cont.ToString()))
                                                );
			                            }

			                            cont = 10;
			                            max = 0;
			                            while (line != null && line.StartsWith(DadosAdicB2BPDFDirectory))
			                            {
                                            commands.AddCommand(new CTeOSDadosAdicB2BPDFDirectoryCommand(line));
                                            Engine.AddContext(DadosAdicB2BPDFDirectory);
				                            /*Linha Z01 B2B PDF D*/
				                            line = Engine.ReadLineWithCont(sr);
				                            max++;
                                            if (cont < max)
                                                Engine.CreateError(
                                                    new TransformError(Engine.NumberLine - 1, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", String.Format(ChainsConstants.msgLimitLoop, cont.ToString()))
                                                );
			                            }

			                            // Observation records repeat with no count limit.
			                            while (line != null && line.StartsWith(DadosAdicObs))
			                            {
                                            commands.AddCommand(new CTeOSDadosAdicObsDadosAdicCommand(line));
				                            Engine.AddContext(DadosAdicObs);
				                            /*Linha Z02*/
				                            line = Engine.ReadLineWithCont(sr);
			                            }

			                            // ErpControl, PrinterKey, the print-suppression pair,
			                            // contingency printer keys, server address and base form
			                            // follow in this order. Each is a single record except the
			                            // contingency printer keys, which may repeat.
			                            if (line != null && line.StartsWith(DadosAdicErpControl))
			                            {
                                            commands.AddCommand(new CTeOSDadosAdicErpControlCommand(line));
				                            Engine.AddContext(DadosAdicErpControl);
				                            /*Linha Z02 ErpControl*/
				                            line = Engine.ReadLineWithCont(sr);
			                            }

			                            if (line != null && line.StartsWith(DadosAdicPrinterKey))
			                            {
                                            commands.AddCommand(new CTeOSDadosAdicPrinterKeyCommand(line));
				                            Engine.AddContext(DadosAdicPrinterKey);
				                            /*Linha Z02 PrinterKey*/
				                            line = Engine.ReadLineWithCont(sr);
			                            }

			                            // Only one of the two print-suppression records is taken.
			                            // If both appear, the second one is not matched here.
			                            if (line != null && (line.StartsWith(DadosAdicNaoImprimirDocumento) || line.StartsWith(DadosAdicBloquearImpressao)))
			                            {
				                            if (line.StartsWith(DadosAdicNaoImprimirDocumento))
				                            {
                                                commands.AddCommand(new CTeOSDadosAdicNaoImprimirDocumentoCommand(line));
					                            Engine.AddContext(DadosAdicNaoImprimirDocumento);
					                            /*Linha Z02 NaoImprimirDocumento*/
					                            line = Engine.ReadLineWithCont(sr);
				                            }
				                            else if (line.StartsWith(DadosAdicBloquearImpressao))
				                            {
                                                commands.AddCommand(new CTeOSDadosAdicBloquearImpressaoCommand(line));
					                            Engine.AddContext(DadosAdicBloquearImpressao);
					                            /*Linha Z02 BloquearImpressao*/
					                            line = Engine.ReadLineWithCont(sr);
				                            }
			                            }

			                            while (line != null && line.StartsWith(DadosAdicContingencyPrinterKey))
			                            {
                                            commands.AddCommand(new CTeOSDadosAdicContingencyPrinterKeyCommand(line));
				                            Engine.AddContext(DadosAdicContingencyPrinterKey);
				                            /*Linha Z02 ContingencyPrinterKey*/
				                            line = Engine.ReadLineWithCont(sr);
			                            }

			                            if (line != null && line.StartsWith(DadosAdicEPrintServerAddress))
			                            {
                                            commands.AddCommand(new CTeOSDadosAdicEPrintServerAddressCommand(line));
				                            Engine.AddContext(DadosAdicEPrintServerAddress);
				                            /*Linha Z02 EPrintServerAddress*/
				                            line = Engine.ReadLineWithCont(sr);
			                            }

			                            if (line != null && line.StartsWith(DadosAdicBaseForm))
			                            {
                                            commands.AddCommand(new CTeOSDadosAdicBaseFormCommand(line));
				                            Engine.AddContext(DadosAdicBaseForm);
				                            /*Linha Z02 BaseForm*/
				                            line = Engine.ReadLineWithCont(sr);
			                            }
                                        // The additional-data footer is added once the last
                                        // optional record has been tried.
                                        commands.AddCommand(new CTeOSDadosAdicFooterCommand(null));
                                    }

		                            //Block - Document Printing Model SPEC
		                            if (line != null && line.StartsWith(Documento))
			                            line = DocumentoCommand(sr, line);
                                    // Returns to the outer loop with the line that follows the
                                    // document, skipping the code below. Another Conhecimento
                                    // record starts a new document; any other line is handled as
                                    // an unexpected record.
                                    continue;
                                }
                                else
                                    Engine.CreateError(
                                            new TransformError(Engine.NumberLine, "", "<infCte>", "", 
                                            "Incorreto. Esperando por um registro ID " + InfCTe, "")
                                        );
                                // Reached only when the record after Conhecimento is not InfCTe,
                                // because the matched branch ends with continue. Parsing of the
                                // whole text stops after that error.
                                break;
                            }

                            // A line that does not start a document is unexpected. In
                            // connector-service mode outside validation it raises the
                            // malformed-file error. In every mode its ID is registered as context
                            // and the line is skipped.
                            if (Engine.IsConnectorSrv && !validating)
                                Engine.CreateError(
                                    new TransformError(Engine.NumberLine, "", "<infCte>", "", 
                                    "Arquivo com Formação Incorreta", "")
                                );

                            // pos is -1 when the line has no separator, and then the whole line is
                            // used as the ID. Otherwise only the text before the first separator
                            // is used.
                            int pos = line.IndexOf(AbstractTransformToXml.Separator);

                            Engine.AddContext(pos == -1 ? line : line.Substring(0, pos));
                            line = Engine.ReadLineWithCont(sr);

                            // In connector-service mode one unexpected line ends parsing.
                            // Otherwise the loop carries on, so stray lines between documents are
                            // passed over.
                            if (Engine.IsConnectorSrv)
                                break;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Commands added before the exception stay in the list, and the
                        // exception's message is attached to the recorded error.
                        Engine.CreateError(new TransformError(Engine.NumberLine, "", "", "", 
                            "Arquivo com Formação Incorreta", ex.Message));
                    }
                    // Appended after every first parse, whether it finished, broke off or caught
                    // an exception, so that list always ends with this closing command. Later
                    // calls skip it because of the Empty guard.
                    commands.AddCommand(new CTeOSFooterCommand(null));
                }
            }
        }

        /// <summary>
        /// Reads a run of Documento records into one documents wrapper and returns the first line
        /// after it, so the caller's line stays in step. Each Documento record yields a header
        /// built without its line, an optional form group and a footer. The caller invokes it only
        /// when line starts with Documento, so the wrapper holds at least one document.
        /// </summary>
        private String DocumentoCommand(StringReader sr, String line)
        {
            commands.AddCommand(new CTeOSDocumentosHeaderCommand(null));
            while (line != null && line.StartsWith(Documento))
            {
                Engine.AddContext(Documento);
                commands.AddCommand(new CTeOSDocumentoHeaderCommand(null));
                line = Engine.ReadLineWithCont(sr);

                // Barcode and data records are read only after a form record, barcodes first and
                // both without a count limit. A data record with no form record before it does not
                // match anything here and ends the documents run.
                if (line != null && line.StartsWith(DocumentoFormulario))
                {
                    commands.AddCommand(new CTeOSDocumentoFormularioCommand(line));
                    Engine.AddContext(DocumentoFormulario);
                    /*Linha RN01*/
                    line = Engine.ReadLineWithCont(sr);
                    /*Linha RN02*/
                    while (line != null && line.StartsWith(DocumentoCodigoBarra))
                    { 
                        commands.AddCommand(new CTeOSDocumentoCodigoBarraCommand(line));
                        Engine.AddContext(DocumentoCodigoBarra);
                        line = Engine.ReadLineWithCont(sr);
                    }
                    /*Linha RN04*/
                    while (line != null && line.StartsWith(DocumentoDados))
                    { 
                        commands.AddCommand(new CTeOSDocumentoCamposCommand(line));
                        Engine.AddContext(DocumentoDados);
                        line = Engine.ReadLineWithCont(sr);
                    }
                }

                // Added for every Documento record, whether or not a form group was present.
                commands.AddCommand(new CTeOSDocumentoFooterCommand(null));
            }
            commands.AddCommand(new CTeOSDocumentosFooterCommand(null));

            // Null when the text ended inside the documents run, in which case the caller's loop
            // stops.
            return line;
        }
    }
}
