/*
 * Turns the text in Data into an ordered list of commands for an MDFe 3.00 manifest, then either
 * runs that list or verifies it. FillManifestoCommands makes a single pass over the lines. It
 * tests each line against a fixed sequence of record prefixes with StartsWith. For every match it
 * appends a command, calls Engine.AddContext and advances with Engine.ReadLineWithCont, so header,
 * middle and footer commands bracket each block's child records purely by the order they are
 * added. Execute and Verify share one list that is filled only while it is empty, so whichever of
 * them runs first decides the validating flag. Two helpers parse the technical-responsible and
 * document blocks and return the first line they did not consume.
 */
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300
{

	/// <summary>
	/// Data, Engine, Separator and every record prefix constant used below are inherited members,
	/// not declared here.
	/// </summary>
	public class ManifestoCommand: AbstractTransformToXmlMDFe300 , ITransformToXmlCommand
	{
		/// <summary>
		/// Commands collected by FillManifestoCommands. The closing commands are always added, so
		/// the list is never empty after a fill, and its Empty state is the only guard against
		/// parsing twice.
		/// </summary>
		TransformToXmlCommandList commands;

		#region CONSTRUTOR

		/// <summary>
		/// The raw text goes to the base class as Data. The engine goes only to the command list,
		/// and commands.Engine is what the QR code command later receives.
		/// </summary>
		public ManifestoCommand(string data, AbstractTransformToXmlEngine engine) : base(data)
		{
			commands = new TransformToXmlCommandList(engine);
		}

		#endregion CONSTRUTOR

		#region Public Methods

		/// <summary>
		/// Builds the list in non-validating mode, unless an earlier Verify already filled it. It
		/// then has the list execute each command into sb in the order the commands were added.
		/// </summary>
		public void Execute(StringBuilder sb)
		{
			FillManifestoCommands( false );
			commands.ExecuteCommands(sb);
		}


		/// <summary>
		/// Fills the list with validating set to true and hands it to the base Verify. Because the
		/// list is now non-empty, a later Execute reuses these same commands.
		/// </summary>
		public override void Verify()
		{
			FillManifestoCommands( true );
			Verify( commands );
		}


		#endregion Public Methods
		
		#region Private Methods

		/// <summary>
		/// Optional records use if and repeatable ones use while. After each step the variable line
		/// holds the first record not yet consumed. A prefix that arrives outside its expected
		/// place is not matched there and falls through to later checks or to the outer loop.
		/// </summary>
		void FillManifestoCommands( bool validating )
		{
			// Returns at once when commands already exist, so repeated Execute or Verify calls
			// never append a second copy.
			if ( !commands.Empty )
			{
				return;
			}

			// All reads after the first go through Engine.ReadLineWithCont with this reader, and
			// the reader is disposed when the block ends.
			using ( StringReader sr = new StringReader(Data) )
			{
				// A shared limit and counter for the capped repeating groups: i holds the maximum
				// and j the number seen. Each group resets both before its loop.
				int i = 0;
				int j = 0;
				// Limits and counters for the infDoc section. nInfRemessa counts infMunDescarga
				// groups, while i counts the documents within one municipality.
				int nInfCTe = 0;
				int nInfMunDescarga = 0;
				int nInfRemessa = 0;
				// Holds the InfMDFeSupl line. It is not turned into a command where it appears,
				// only after the loop, between the InfMDFe footer and the MDFe footer.
				string qrCode = string.Empty;
				// The first line is read straight from the reader, not through the engine.
				string line = sr.ReadLine(); 
				try 
				{ 
					// Each pass either consumes a whole Manifesto block and continues with the
					// line after it, or skips one unrecognized line.
					while (line != null) 
					{
						if (line != null && line.StartsWith(Manifesto)) 
						{
							Engine.AddContext(Manifesto);
							line = Engine.ReadLineWithCont(sr);
							// An InfMDFe record must come directly after Manifesto. Otherwise the
							// error after this block is raised and the loop ends.
							if (line != null && line.StartsWith(InfMDFe)) 
							{
								commands.AddCommand(new MDFeHeaderCommand(line));
								Engine.AddContext(InfMDFe);
								line = Engine.ReadLineWithCont(sr);
								// The ide line is kept in ide because it feeds both the header
								// here and the footer added after the loading municipalities and
								// route entries.
								if ( line != null && line.StartsWith(ManifestoIde) ) 
								{
									string ide = line;
									commands.AddCommand(new MDFeIdeHeaderCommand(ide));
									Engine.AddContext(ManifestoIde);
									line = Engine.ReadLineWithCont(sr);
									// Define o número máximo de entradas para o loop
									i = 50;
									j = 0;
									// Up to 50 infMunCarrega records are accepted without error.
									// Reading continues past the limit, and j counts every record.
									while ( line != null && line.StartsWith(ManifestoIdeInfMunCarrega) ) 
									{
										commands.AddCommand(new MDFeIdeInfMunCarregaCommand(line));
										Engine.AddContext(ManifestoIdeInfMunCarrega);
										line = Engine.ReadLineWithCont(sr);
										j++;
										// With i = 50, the 51st record makes j = 51 and raises an
										// error, and every further record raises another. Each
										// error is reported at Engine.NumberLine - 1 with the
										// limit in the message.
										if (i < j)
										{
											Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoIdeInfMunCarrega, "<infMunCarrega>", "",
													string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
										}
									}
									// Same scheme for infPercurso with a limit of 25, so the 26th
									// and each later entry produce an error.
									i = 25;
									j = 0;
									while ( line != null && line.StartsWith(ManifestoIdeInfPercurso) )
									{
										commands.AddCommand(new MDFeIdeInfPercursoCommand(line));
										Engine.AddContext(ManifestoIdeInfPercurso );
										line = Engine.ReadLineWithCont(sr);
										j++;
										if (i < j)
										{
											Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoIdeInfPercurso, "<infPercurso>", "",
													string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
										}
									}
									// When the ide line splits into fewer than 19 fields, one
									// empty trailing field is appended. For example, 18 fields
									// become 19, but 17 fields only become 18, because a single
									// separator is added.
									if ( ide.Split( Separator ).Length < 19 )
									{
										ide += Separator;
									}
									// The footer is built from the saved ide line, not from the
									// current line, which by now points past the route entries.
									commands.AddCommand(new MDFeIdeFooterCommand(ide));
								}

								// emit is optional and may be followed by its address record. The
								// emit footer is added whenever the emit header was.
								if ( line != null && line.StartsWith(ManifestoEmit) )
								{
									commands.AddCommand(new MDFeEmitHeaderCommand(line));
									Engine.AddContext(ManifestoEmit);
									line = Engine.ReadLineWithCont(sr);

									if ( line != null && line.StartsWith(ManifestoEmitEnderEmit) )
									{
										commands.AddCommand(new MDFeEmitEnderEmitCommand(line));
										Engine.AddContext(ManifestoEmitEnderEmit);
										line = Engine.ReadLineWithCont(sr);
									}
									// Footers built with null receive no line data and pair with
									// the header added above.
									commands.AddCommand(new MDFeEmitFooterCommand( null ));
								}

								// infModal may hold road, air, waterway and rail sections, tested
								// in that order. Each is an independent if, so every section
								// present is processed, and one infModal footer follows them all.
								if ( line != null && line.StartsWith(ManifestoInfModal) )
								{
									commands.AddCommand(new MDFeInfModalHeaderCommand(line));
									Engine.AddContext(ManifestoInfModal);
									line = Engine.ReadLineWithCont(sr);

									// rodo is saved because the rodo middle command, added after
									// the traction and trailer vehicles, is built from the same
									// line.
									if ( line != null && line.StartsWith(ManifestoInfModalRodo) )
									{
										string rodo = line;
										commands.AddCommand(new MDFeInfModalRodoHeaderCommand(line));
										Engine.AddContext(ManifestoInfModalRodo);
										line = Engine.ReadLineWithCont(sr);
										// infANTT holds CIOT entries, an optional toll-voucher
										// block, contracting parties and payment groups,
										// recognized only in that order.
										if ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTT) )
										{
											commands.AddCommand(new MDFeInfModalRodoInfANTTHeaderCommand(line));
											Engine.AddContext(ManifestoInfModalRodoInfANTT);
											line = Engine.ReadLineWithCont(sr);
											while ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTInfCIOT) )
											{
												commands.AddCommand(new MDFeInfModalRodoInfANTTInfCIOTCommand(line));
												Engine.AddContext(ManifestoInfModalRodoInfANTTInfCIOT);
												line = Engine.ReadLineWithCont(sr);
											}
											// Inside valePed, disp entries come first and an
											// optional categCombVeic line after them. That
											// categCombVeic line is the one used to build
											// MDFeInfModalRodoInfANTTValePedCommand.
											if ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTValePed) )
											{
												commands.AddCommand(new MDFeInfModalRodoInfANTTValePedHeaderCommand(line));
												Engine.AddContext(ManifestoInfModalRodoInfANTTValePed);
												line = Engine.ReadLineWithCont(sr);
												while ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTValePedDisp) )
												{
													commands.AddCommand(new MDFeInfModalRodoInfANTTValePedDispCommand(line));
													Engine.AddContext(ManifestoInfModalRodoInfANTTValePedDisp);
													line = Engine.ReadLineWithCont(sr);
												}
												if ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTValePedcategCombVeic) )
												{
													commands.AddCommand(new MDFeInfModalRodoInfANTTValePedCommand(line));
													Engine.AddContext(ManifestoInfModalRodoInfANTTValePedcategCombVeic);
													line = Engine.ReadLineWithCont(sr);
												}
												commands.AddCommand(new MDFeInfModalRodoInfANTTValePedFooterCommand( null ));
											}

											// Each contratante may carry one infContrato and gets
											// its own footer, so repeated contracting parties
											// produce repeated command-footer pairs.
											while ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTInfContratante) )
											{
												commands.AddCommand(new MDFeInfModalRodoInfANTTInfContratanteCommand(line));
												Engine.AddContext(ManifestoInfModalRodoInfANTTInfContratante);
												line = Engine.ReadLineWithCont(sr);
												if ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTInfContratanteInfContrato) )
												{
													commands.AddCommand(new MDFeInfModalRodoInfANTTInfContratanteInfContratoCommand(line));
													Engine.AddContext(ManifestoInfModalRodoInfANTTInfContratanteInfContrato);
													line = Engine.ReadLineWithCont(sr);
												}
												commands.AddCommand(new MDFeInfModalRodoInfContratanteFooterCommand( null ));
											}

											// A payment group's own line, kept in info, is used
											// three times: for the header, for the middle command
											// after its Comp entries, and for the tpAntecip
											// command after its infPrazo entries. Its fields are
											// therefore written in pieces around the child
											// records.
											while ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTInfPag) )
											{
												commands.AddCommand(new MDFeInfModalRodoInfANTTInfPagHeaderCommand(line));
												Engine.AddContext(ManifestoInfModalRodoInfANTTInfPag);
												string info = line;
												line = Engine.ReadLineWithCont(sr);
												while ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTInfPagComp) )
												{
													commands.AddCommand(new MDFeInfModalRodoInfANTTInfPagCompCommand(line));
													Engine.AddContext(ManifestoInfModalRodoInfANTTInfPagComp);
													line = Engine.ReadLineWithCont(sr);
												}
												commands.AddCommand(new MDFeInfModalRodoInfANTTInfPagMiddleCommand(info));
												while ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTInfPagInfPrazo) )
												{
													commands.AddCommand(new MDFeInfModalRodoInfANTTInfPagInfPrazoCommand(line));
													Engine.AddContext(ManifestoInfModalRodoInfANTTInfPagInfPrazo);
													line = Engine.ReadLineWithCont(sr);
												}
												commands.AddCommand(new MDFeInfModalRodoInfANTTInfPagTpAntecipCommand(info));
												// The bank lines are tested in the order Cod,
												// CnpjIpef, Pix. Each is optional and any of them
												// may appear, provided they keep that order.
												if ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTInfPagInfBancCod) )
												{
													commands.AddCommand(new MDFeInfModalRodoInfANTTInfPagInfBancCodCommand(line));
													Engine.AddContext(ManifestoInfModalRodoInfANTTInfPagInfBancCod);
													line = Engine.ReadLineWithCont(sr);
												}
												if ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTInfPagInfBancCnpjIpef) )
												{
													commands.AddCommand(new MDFeInfModalRodoInfANTTInfPagInfBancCnpjIpefCommand(line));
													Engine.AddContext(ManifestoInfModalRodoInfANTTInfPagInfBancCnpjIpef);
													line = Engine.ReadLineWithCont(sr);
												}
												if ( line != null && line.StartsWith(ManifestoInfModalRodoInfANTTInfPagInfBancPix) )
												{
													commands.AddCommand(new MDFeInfModalRodoInfANTTInfPagInfBancPixCommand(line));
													Engine.AddContext(ManifestoInfModalRodoInfANTTInfPagInfBancPix);
													line = Engine.ReadLineWithCont(sr);
												}
												commands.AddCommand(new MDFeInfModalRodoInfANTTInfPagFooterCommand( null ));
											}
											commands.AddCommand(new MDFeInfModalRodoInfANTTFooterCommand( null ));
										}

										// veicTracao is kept so the footer added after the prop
										// and condutor entries can be built from it.
										if ( line != null && line.StartsWith(ManifestoInfModalRodoVeicTracao) )
										{
											string veicTracao = line;
											commands.AddCommand(new MDFeInfModalRodoVeicTracaoHeaderCommand(veicTracao));
											// Captures the engine's line number while it still
											// refers to the veicTracao record, before AddContext
											// and the next read.
											int nInfConditor = Engine.NumberLine;
											Engine.AddContext(ManifestoInfModalRodoVeicTracao);
											line = Engine.ReadLineWithCont(sr);
											if ( line != null && line.StartsWith(ManifestoInfModalRodoVeicTracaoProp) )
											{
												commands.AddCommand(new MDFeInfModalRodoVeicTracaoPropCommand(line));
												Engine.AddContext(ManifestoInfModalRodoVeicTracaoProp);
												line = Engine.ReadLineWithCont(sr);
											}
											// Define o número máximo de entradas para o loop
											i = 10;
											j = 0;
											// Up to 10 condutor entries are allowed. The 11th and
											// each later one add a limit error.
											while ( line != null && line.StartsWith(ManifestoInfModalRodoVeicTracaoCondutor) )
											{
												commands.AddCommand(new MDFeInfModalRodoVeicTracaoCondutorCommand(line));
												Engine.AddContext(ManifestoInfModalRodoVeicTracaoCondutor);
												line = Engine.ReadLineWithCont(sr);
												j++;
												if (i < j)
												{
													Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoInfModalRodoVeicTracaoCondutor, "<condutor>", "",
															string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
												}
											}
											// The engine's line number is rewound to the value
											// saved above while the footer is constructed, then
											// set back. The footer is therefore created with the
											// engine pointing at the veicTracao record instead of
											// at the line after the last condutor.
											int rtm = Engine.NumberLine;
											Engine.NumberLine = nInfConditor;
											commands.AddCommand(new MDFeInfModalRodoVeicTracaoFooterCommand(veicTracao));
											Engine.NumberLine = rtm;
										}
										// Define o número máximo de entradas para o loop
										i = 3;
										j = 0;
										// Up to 3 veicReboque groups, each with an optional prop
										// line. The 4th and each later group raise a limit error
										// after their footer is added.
										while ( line != null && line.StartsWith(ManifestoInfModalRodoVeicReboque) )
										{
											string veicReboque = line;
											commands.AddCommand(new MDFeInfModalRodoVeicReboqueHeaderCommand(veicReboque));
											// Same rewind as for veicTracao: rt is taken before
											// the read, and nInfReboque records how far reading
											// has got so it can be restored after the footer is
											// built.
											int rt = Engine.NumberLine;
											Engine.AddContext(ManifestoInfModalRodoVeicReboque);
											line = Engine.ReadLineWithCont(sr);
											if ( line != null && line.StartsWith(ManifestoInfModalRodoVeicReboqueProp) )
											{
												commands.AddCommand(new MDFeInfModalRodoVeicReboquePropCommand(line));
												Engine.AddContext(ManifestoInfModalRodoVeicReboqueProp);
												line = Engine.ReadLineWithCont(sr);
											}
											int nInfReboque = Engine.NumberLine;
											Engine.NumberLine = rt;
											commands.AddCommand(new MDFeInfModalRodoVeicReboqueFooterCommand(veicReboque));
											Engine.NumberLine = nInfReboque;
											j++;
											if (i < j)
											{
												Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoInfModalRodoVeicReboque, "<veicReboque>", "",
														string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
											}
										}
										// Closes the vehicle part of rodo with data from the rodo
										// line. lacRodo seal entries follow, and the rodo footer
										// ends the block.
										commands.AddCommand(new MDFeInfModalRodoMiddleCommand(rodo));

										while ( line != null && line.StartsWith(ManifestoInfModalRodoLacRodo) )
										{
											commands.AddCommand(new MDFeInfModalRodoLacRodoCommand(line));
											Engine.AddContext(ManifestoInfModalRodoLacRodo);
											line = Engine.ReadLineWithCont(sr);
										}
										commands.AddCommand(new MDFeInfModalRodoFooterCommand( null ));
									}

									// The air section is a single line with no child records.
									if ( line != null && line.StartsWith(ManifestoInfModalAereo) )
									{
										commands.AddCommand(new MDFeInfModalAereoCommand(line));
										Engine.AddContext(ManifestoInfModalAereo);
										line = Engine.ReadLineWithCont(sr);
									}

									// aquav has three capped lists: loading terminals (5),
									// unloading terminals (5) and convoy vessels (30). These are
									// followed by uncapped lists of empty cargo units and empty
									// transport units, then a footer built from the aquav line
									// itself.
									if ( line != null && line.StartsWith(ManifestoInfModalAquav) )
									{
										string aquav = line;
										commands.AddCommand(new MDFeInfModalAquavHeaderCommand(line));
										Engine.AddContext(ManifestoInfModalAquav);
										line = Engine.ReadLineWithCont(sr);
										// Define o número máximo de entradas para o loop
										i = 5;
										j = 0;
										while ( line != null && line.StartsWith(ManifestoInfModalAquavInfTermCarrega) )
										{
											commands.AddCommand(new MDFeInfModalAquavInfTermCarregCommand(line));
											Engine.AddContext(ManifestoInfModalAquavInfTermCarrega);
											line = Engine.ReadLineWithCont(sr);
											j++;
											if (i < j)
											{
												Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoInfModalAquavInfTermCarrega, "<infTermCarreg>", "",
														string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
											}
										}
										// Define o número máximo de entradas para o loop
										i = 5;
										j = 0;
										while ( line != null && line.StartsWith(ManifestoInfModalAquavInfTermDescarrega) )
										{
											commands.AddCommand(new MDFeInfModalAquavInfTermDescarregCommand(line));
											Engine.AddContext(ManifestoInfModalAquavInfTermDescarrega);
											line = Engine.ReadLineWithCont(sr);
											j++;
											if (i < j)
											{
												Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoInfModalAquavInfTermDescarrega, "<infTermDescarreg>", "",
													   string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
											}
										}
										// Define o número máximo de entradas para o loop
										i = 30;
										j = 0;
										while ( line != null && line.StartsWith(ManifestoInfModalAquavInfEmbComb) )
										{
											commands.AddCommand(new MDFeInfModalAquavInfEmbCombCommand(line));
											Engine.AddContext(ManifestoInfModalAquavInfEmbComb);
											line = Engine.ReadLineWithCont(sr);
											j++;
											if (i < j)
											{
												Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoInfModalAquavInfEmbComb, "<infEmbComb>", "",
													   string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
											}
										}
										while ( line != null && line.StartsWith(ManifestoInfModalAquavInfUnidCargaVazia) )
										{
											commands.AddCommand(new MDFeInfModalAquavInfUnidCargaVaziaCommand(line));
											Engine.AddContext(ManifestoInfModalAquavInfUnidCargaVazia);
											line = Engine.ReadLineWithCont(sr);
										}
										while ( line != null && line.StartsWith(ManifestoInfModalAquavInfUnidTranspVazia) )
										{
											commands.AddCommand(new MDFeInfModalAquavInfUnidTranspVaziaCommand(line));
											Engine.AddContext(ManifestoInfModalAquavInfUnidTranspVazia);
											line = Engine.ReadLineWithCont(sr);
										}

										commands.AddCommand(new MDFeInfModalAquavFooterCommand(aquav));
									}

									// Rail holds an optional train line and any number of wagon
									// lines between its header and footer.
									if ( line != null && line.StartsWith(ManifestoInfModalFerrov) )
									{
										commands.AddCommand(new MDFeInfModalFerrovHeaderCommand(line));
										Engine.AddContext(ManifestoInfModalFerrov);
										line = Engine.ReadLineWithCont(sr);
										if ( line != null && line.StartsWith(ManifestoInfModalFerrovTrem) )
										{
											commands.AddCommand(new MDFeInfModalFerrovTremCommand(line));
											Engine.AddContext(ManifestoInfModalFerrovTrem);
											line = Engine.ReadLineWithCont(sr);
										}
										while ( line != null && line.StartsWith(ManifestoInfModalFerrovVag) )
										{
											commands.AddCommand(new MDFeInfModalFerrovVagCommand(line));
											Engine.AddContext(ManifestoInfModalFerrovVag);
											line = Engine.ReadLineWithCont(sr);
										}
										commands.AddCommand(new MDFeInfModalFerrovFooterCommand( null ));
									}
									// Added whenever infModal was opened, even if none of the
									// modal sections matched.
									commands.AddCommand(new MDFeInfModalFooterCommand( null ));
								}

								// infDoc nests municipalities of unloading, each holding CTe, then
								// NFe, then MDFeTransp documents. Each document can carry
								// transport units, cargo units and seal lists at fixed depths.
								if ( line != null && line.StartsWith(ManifestoInfDoc) )
								{
									commands.AddCommand(new MDFeInfDocHeaderCommand(line));
									Engine.AddContext(ManifestoInfDoc);
									line = Engine.ReadLineWithCont(sr);
									// Define o número máximo de entradas para o loop
									nInfMunDescarga = 1000;
									// nInfRemessa counts infMunDescarga groups across the whole
									// infDoc block against a limit of 1000, so the 1001st and each
									// later group raise an error.
									nInfRemessa = 0;
									while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescarga) )
									{
										commands.AddCommand(new MDFeInfDocInfMunDescargaHeaderCommand(line));
										Engine.AddContext(ManifestoInfDocInfMunDescarga);
										line = Engine.ReadLineWithCont(sr);
										// Define o número máximo de entradas para o loop
										nInfCTe = 20000;
										// i restarts for every municipality, and the NFe and
										// MDFeTransp loops reset it again. The 20000 cap therefore
										// applies per municipality and per document kind.
										i = 0;
										while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfCTe) )
										{
											commands.AddCommand(new MDFeInfDocInfMunDescargaInfCTeCommand(line));
											Engine.AddContext(ManifestoInfDocInfMunDescargaInfCTe);
											line = Engine.ReadLineWithCont(sr);
											// Each transport unit keeps its line as info for its
											// footer. Its seals come first, then its cargo units,
											// and each cargo unit keeps its line as info2 for its
											// own footer after its seals.
											while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfCTeInfUnidTransp) )
											{
												commands.AddCommand(new MDFeInfDocInfCTeInfMunDescargaInfUnidTranspCommand(line));
												Engine.AddContext(ManifestoInfDocInfMunDescargaInfCTeInfUnidTransp );
												string info = line;
												line = Engine.ReadLineWithCont(sr);
												while ( line != null && line.StartsWith( ManifestoInfDocInfMunDescargaInfCTeInfUnidTranspLacUnidTransp ) )
												{
													commands.AddCommand(new MDFeInfDocInfCTeInfMunDescargaInfUnidTranspLacUnidTranspCommand(line));
													Engine.AddContext(ManifestoInfDocInfMunDescargaInfCTeInfUnidTranspLacUnidTransp );
													line = Engine.ReadLineWithCont(sr);
												}
												while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfCTeInfUnidTranspInfUnidCarga) )
												{
													commands.AddCommand(new MDFeInfDocInfCTeInfMunDescargaInfUnidTranspInfUnidCargaCommand(line));
													Engine.AddContext(ManifestoInfDocInfMunDescargaInfCTeInfUnidTranspInfUnidCarga );
													string info2 = line;
													line = Engine.ReadLineWithCont(sr);
													while ( line != null && line.StartsWith( ManifestoInfDocInfMunDescargaInfCTeInfUnidTranspInfUnidCargaLacUnidCarga ) )
													{
														commands.AddCommand(new MDFeInfDocInfCTeInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand(line));
														Engine.AddContext(ManifestoInfDocInfMunDescargaInfCTeInfUnidTranspInfUnidCargaLacUnidCarga );
														line = Engine.ReadLineWithCont(sr);
													}
													commands.AddCommand(new MDFeInfDocInfCTeInfMunDescargaInfUnidTranspInfUnidCargaFooterCommand(info2));
												}
												commands.AddCommand(new MDFeInfDocInfCTeInfMunDescargaInfUnidTranspFooterCommand(info));
											}

											// peri entries for this CTe. The same
											// MDFeInfDocInfMunDescargaPeriCommand class is also
											// used for the NFe and MDFeTransp peri records below.
											while ( line != null && line.StartsWith( ManifestoInfDocInfMunDescargaInfCTePeri ) )
											{
												commands.AddCommand(new MDFeInfDocInfMunDescargaPeriCommand(line));
												Engine.AddContext(ManifestoInfDocInfMunDescargaInfCTePeri );
												line = Engine.ReadLineWithCont(sr);
											}
											// After peri come an optional partial-delivery line
											// and an optional partial-service indicator line, then
											// any number of NFe-under-partial-service lines.
											if ( line != null && line.StartsWith( ManifestoInfDocInfMunDescargaInfCTeInfEntregaParcial ) )
											{
												commands.AddCommand(new MDFeInfDocInfMunDescargaInfEntregaParcialCommand(line));
												Engine.AddContext(ManifestoInfDocInfMunDescargaInfCTeInfEntregaParcial);
												line = Engine.ReadLineWithCont(sr);
											}
											if ( line != null && line.StartsWith( ManifestoInfDocInfMunDescargaInfCTeIndPrestacaoParcial ) )
											{
												commands.AddCommand(new MDFeInfDocInfMunDescargaInfCTeIndPrestacaoParcialCommand(line));
												Engine.AddContext(ManifestoInfDocInfMunDescargaInfCTeIndPrestacaoParcial );
												line = Engine.ReadLineWithCont(sr);
											}
											while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfCTeInfNFePrestParcial ) )
											{
												commands.AddCommand(new MDFeInfDocInfMunDescargaInfCTeInfNFePrestParcialCommand(line));
												Engine.AddContext(ManifestoInfDocInfMunDescargaInfCTeInfNFePrestParcial);
												line = Engine.ReadLineWithCont(sr);
											}
											commands.AddCommand(new MDFeInfDocInfMunDescargaInfCTeFooterCommand( null ));
											i++;
											// With nInfCTe = 20000, the check fires from the
											// 20001st CTe of one municipality onward, once per
											// extra CTe.
											if (nInfCTe < i)
											{
												Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoInfDocInfMunDescargaInfCTe, "<infCTe>", "",
													   string.Format(ChainsConstants.msgLimitLoop, nInfCTe.ToString())));
											}
										}
										i = 0;
										while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfNFe) )
										{
											commands.AddCommand(new MDFeInfDocInfMunDescargaInfNFeCommand(line));
											Engine.AddContext(ManifestoInfDocInfMunDescargaInfNFe);
											line = Engine.ReadLineWithCont(sr);
											while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfNFeInfUnidTransp) )
											{
												commands.AddCommand(new MDFeInfDocInfNFeInfMunDescargaInfUnidTranspCommand(line));
												Engine.AddContext(ManifestoInfDocInfMunDescargaInfNFeInfUnidTransp );
												string info = line;
												line = Engine.ReadLineWithCont(sr);
												while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfNFeInfUnidTranspLacUnidTransp) )
												{
													commands.AddCommand(new MDFeInfDocInfNFeInfMunDescargaInfUnidTranspLacUnidTranspCommand(line));
													Engine.AddContext(ManifestoInfDocInfMunDescargaInfNFeInfUnidTranspLacUnidTransp );
													line = Engine.ReadLineWithCont(sr);
												}
												while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfNFeInfUnidTranspInfUnidCarga) )
												{
													commands.AddCommand(new MDFeInfDocInfNFeInfMunDescargaInfUnidTranspInfUnidCargaCommand(line));
													Engine.AddContext(ManifestoInfDocInfMunDescargaInfNFeInfUnidTranspInfUnidCarga );
													string info2 = line;
													line = Engine.ReadLineWithCont(sr);
													while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfNFeInfUnidTranspInfUnidCargaLacUnidCarga) )
													{
														commands.AddCommand(new MDFeInfDocInfNFeInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand(line));
														Engine.AddContext(ManifestoInfDocInfMunDescargaInfNFeInfUnidTranspInfUnidCargaLacUnidCarga );
														line = Engine.ReadLineWithCont(sr);
													}
													commands.AddCommand(new MDFeInfDocInfNFeInfMunDescargaInfUnidTranspInfUnidCargaFooterCommand(info2));
												}
												commands.AddCommand(new MDFeInfDocInfNFeInfMunDescargaInfUnidTranspFooterCommand(info));
											}
											while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfNFePeri) )
											{
												commands.AddCommand(new MDFeInfDocInfMunDescargaPeriCommand(line));
												Engine.AddContext(ManifestoInfDocInfMunDescargaInfNFePeri);
												line = Engine.ReadLineWithCont(sr);
											}
											commands.AddCommand(new MDFeInfDocInfMunDescargaInfNFeFooterCommand( null ));
											i++;
											// NFe entries reuse nInfCTe as their limit, so each
											// municipality may also hold 20000 of them before
											// errors start.
											if (nInfCTe < i)
											{
												Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoInfDocInfMunDescargaInfNFe, "<infNFe>", "",
													   string.Format(ChainsConstants.msgLimitLoop, nInfCTe.ToString())));
											}
										}
										i = 0;
										// MDFeTransp documents repeat the NFe structure (transport
										// units, cargo units, seals, peri, footer) and count
										// against the same 20000 limit.
										while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfMDFeTransp) )
										{
											commands.AddCommand(new MDFeInfDocInfMunDescargaInfMDFeTranspCommand(line));
											Engine.AddContext(ManifestoInfDocInfMunDescargaInfMDFeTransp);
											line = Engine.ReadLineWithCont(sr);
											while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTransp ) )
											{
												commands.AddCommand(new MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspCommand(line));
												Engine.AddContext(ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTransp);
												string info = line;
												line = Engine.ReadLineWithCont(sr);
												while ( line != null && line.StartsWith( ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTranspLacUnidTransp) )
												{
													commands.AddCommand(new MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspLacUnidTranspCommand(line));
													Engine.AddContext(ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTranspLacUnidTransp );
													line = Engine.ReadLineWithCont(sr);
												}
												while ( line != null && line.StartsWith(ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTranspInfUnidCarga ) )
												{
													commands.AddCommand(new MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspInfUnidCargaCommand(line));
													Engine.AddContext(ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTranspInfUnidCarga );
													string info2 = line;
													line = Engine.ReadLineWithCont(sr);
													while ( line != null && line.StartsWith( ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTranspInfUnidCargaLacUnidCarga ) )
													{
														commands.AddCommand(new MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspInfUnidCargaLacUnidCargaCommand(line));
														Engine.AddContext(ManifestoInfDocInfMunDescargaInfMDFeTranspInfUnidTranspInfUnidCargaLacUnidCarga );
														line = Engine.ReadLineWithCont(sr);
													}
													commands.AddCommand(new MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspInfUnidCargaFooterCommand(info2));
												}
												commands.AddCommand(new MDFeInfDocInfMDFeTranspInfMunDescargaInfUnidTranspFooterCommand(info));
											}
											while ( line != null && line.StartsWith( ManifestoInfDocInfMunDescargaInfMDFeTranspPeri ) )
											{
												commands.AddCommand(new MDFeInfDocInfMunDescargaPeriCommand(line));
												Engine.AddContext(ManifestoInfDocInfMunDescargaInfMDFeTranspPeri);
												line = Engine.ReadLineWithCont(sr);
											}
											commands.AddCommand(new MDFeInfDocInfMunDescargaInfMDFeTranspFooterCommand( null ));
											i++;
											if (nInfCTe < i)
											{
												Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoInfDocInfMunDescargaInfMDFeTransp, "<infMDFeTransp>", "",
													   string.Format(ChainsConstants.msgLimitLoop, nInfCTe.ToString())));
											}
										}
										// The municipality footer is added before the count check,
										// so a group over the limit is still closed and kept.
										commands.AddCommand(new MDFeInfDocInfMunDescargaFooterCommand( null ));
										nInfRemessa++;
										if (nInfMunDescarga < nInfRemessa)
										{
											Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoInfDocInfMunDescarga, "<infMunDescarga>", "",
												   string.Format(ChainsConstants.msgLimitLoop, nInfMunDescarga.ToString())));
										}
									}
									commands.AddCommand(new MDFeInfDocFooterCommand( null ));
								}

								// Each seg group keeps its line in seg for the middle command.
								// That command is placed after the optional infResp and infSeg
								// records and before the nAver entries.
								while ( line != null && line.StartsWith(ManifestoSeg) )
								{
									string seg = line;
									commands.AddCommand(new MDFeSegHeaderCommand(line));
									Engine.AddContext(ManifestoSeg);
									line = Engine.ReadLineWithCont(sr);
									if ( line != null && line.StartsWith(ManifestoSegInfResp) )
									{
										commands.AddCommand(new MDFeSegInfRespCommand(line));
										Engine.AddContext(ManifestoSegInfResp);
										line = Engine.ReadLineWithCont(sr);
									}
									if ( line != null && line.StartsWith(ManifestoSegInfSeg) )
									{
										commands.AddCommand(new MDFeSegInfSegCommand(line));
										Engine.AddContext(ManifestoSegInfSeg);
										line = Engine.ReadLineWithCont(sr);
									}
									commands.AddCommand(new MDFeSegMiddleCommand(seg));
									while ( line != null && line.StartsWith(ManifestoSegNAver) )
									{
										commands.AddCommand(new MDFeSegNAverCommand(line));
										Engine.AddContext(ManifestoSegNAver);
										line = Engine.ReadLineWithCont(sr);
									}
									commands.AddCommand(new MDFeSegFooterCommand( null ));
								}

								// Each prodPred group may carry infLotacao and four location
								// lines: Cep then latLong for loading, Cep then latLong for
								// unloading. Each is optional but recognized only in that order.
								while ( line != null && line.StartsWith(ManifestoProdPred) )
								{
									commands.AddCommand(new MDFeProdPredHeaderCommand(line));
									Engine.AddContext(ManifestoProdPred);
									line = Engine.ReadLineWithCont(sr);
									if ( line != null && line.StartsWith(ManifestoProdPredInfLotacao) )
									{
										commands.AddCommand(new MDFeProdPredInfLotacaoHeaderCommand(line));
										Engine.AddContext(ManifestoProdPredInfLotacao);
										line = Engine.ReadLineWithCont(sr);
									}
									if ( line != null && line.StartsWith(ManifestoProdPredInfLotacaoInfCarregaCep) )
									{
										commands.AddCommand(new MDFeProdPredInfLotacaoInfCargaCepCommand(line));
										Engine.AddContext(ManifestoProdPredInfLotacaoInfCarregaCep);
										line = Engine.ReadLineWithCont(sr);
									}
									if ( line != null && line.StartsWith(ManifestoProdPredInfLotacaoInfCarregalatLong) )
									{
										commands.AddCommand(new MDFeProdPredInfLotacaoInfCargaLatLongCommand(line));
										Engine.AddContext(ManifestoProdPredInfLotacaoInfCarregalatLong);
										line = Engine.ReadLineWithCont(sr);
									}
									if ( line != null && line.StartsWith(ManifestoProdPredInfLotacaoInfDescarregaCep) )
									{
										commands.AddCommand(new MDFeProdPredInfLotacaoInfDescargaCepCommand(line));
										Engine.AddContext(ManifestoProdPredInfLotacaoInfDescarregaCep);
										line = Engine.ReadLineWithCont(sr);
									}
									if ( line != null && line.StartsWith(ManifestoProdPredInfLotacaoInfDescarregaLatLong) )
									{
										commands.AddCommand(new MDFeProdPredInfLotacaoInfDescargaLatLongCommand(line));
										Engine.AddContext(ManifestoProdPredInfLotacaoInfDescarregaLatLong);
										line = Engine.ReadLineWithCont(sr);
									}
									commands.AddCommand(new MDFeProdPredFooterCommand( null ));
								}

								// tot, lacres, autXML, infAdic and infRespTec follow at the top
								// level of infMDFe. Of these, only autXML is capped, at 10
								// entries.
								if ( line != null && line.StartsWith(ManifestoTot) )
								{
									commands.AddCommand(new MDFeTotCommand(line));
									Engine.AddContext(ManifestoTot);
									line = Engine.ReadLineWithCont(sr);
								}
								while ( line != null && line.StartsWith(ManifestoLacres)  )
								{
									commands.AddCommand( new MDFeLacresCommand( line ));
									Engine.AddContext( ManifestoLacres );
									line = Engine.ReadLineWithCont(sr);
								}
								// Define o número máximo de entradas para o loop
								i = 10;
								j = 0;
								while (line != null && line.StartsWith(ManifestoAutXml))
								{
									commands.AddCommand( new MDFeAutXmlCommand( line ));
									Engine.AddContext( ManifestoAutXml );
									line = Engine.ReadLineWithCont(sr);
									j++;
									// With i = 10, the 11th autXML line and each later one add a
									// limit error.
									if (i < j)
									{
										Engine.CreateError(new TransformError(Engine.NumberLine - 1, ManifestoAutXml, "<autXML>", "",
											   string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
									}
								}
								if ( line != null && line.StartsWith(ManifestoInfAdic) )
								{
									commands.AddCommand(new MDFeInfAdicCommand( line ));
									Engine.AddContext(ManifestoInfAdic );
									line = Engine.ReadLineWithCont(sr);
								}
								if ( line != null && line.StartsWith(ManifestoInfRespTec) )
								{
									commands.AddCommand(new MDFeInfRespTecCommand(line));
									Engine.AddContext(ManifestoInfRespTec);
									line = Engine.ReadLineWithCont(sr);
								}
								// The InfMDFeSupl line gets no AddContext call and no command
								// here. It is stored in qrCode and used once parsing has ended,
								// and when several manifests are present the last one read
								// remains.
								if ( line != null && line.StartsWith(ManifestoInfMDFeSupl) )
								{
									qrCode = line;
									line = Engine.ReadLineWithCont(sr);
								}
								// DadosAdic opens with a header that carries no data. Its
								// sub-records are tested in the fixed order below, and the
								// technical-responsible block is parsed by
								// ResponsavelTecnicoCommand before the footer.
								if ( line != null && line.StartsWith(DadosAdic) )
								{
									commands.AddCommand(new MDFeDadosAdicHeaderCommand( null ));
									Engine.AddContext(DadosAdic);
									line = Engine.ReadLineWithCont(sr);
									while ( line != null && line.StartsWith(DadosAdicB2B) ) // Asks if there is B2B data
									{
										commands.AddCommand(new MDFeDadosAdicB2BCommand(line));
										Engine.AddContext(DadosAdicB2B); 
										line = Engine.ReadLineWithCont(sr);
										// A FileType line is recognized only directly after a B2B
										// line, and at most one per B2B line.
										if ( line != null && line.StartsWith(DadosAdicB2BFileType))
										{
											commands.AddCommand(new MDFeDadosAdicB2BFileTypeCommand(line));
											Engine.AddContext(DadosAdicB2BFileType);
											line = Engine.ReadLineWithCont(sr);
										}
									}
									// Define o número máximo de entradas para o loop
									i = 10;
									j = 0;
									// B2BDirectory and B2BPDFDirectory each allow 10 lines. The
									// 11th and each later line of either kind add an error.
									while (line != null && line.StartsWith(DadosAdicB2BDirectory))
									{
										commands.AddCommand(new MDFeDadosAdicB2BDirectoryCommand(line));
										Engine.AddContext(DadosAdicB2BDirectory);
										line = Engine.ReadLineWithCont(sr);
										j++;
										if (i < j)
										{
											Engine.CreateError(new TransformError(Engine.NumberLine - 1, DadosAdicB2BDirectory, "<B2BDirectory>", "",
												   string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
										}
									}
									// Define o número máximo de entradas para o loop
									i = 10;
									j = 0;
									while (line != null && line.StartsWith(DadosAdicB2BPDFDirectory))
									{
										commands.AddCommand(new MDFeDadosAdicB2BPDFDirectoryCommand(line));
										Engine.AddContext(DadosAdicB2BPDFDirectory);
										line = Engine.ReadLineWithCont(sr);
										j++;
										if (i < j)
										{
											Engine.CreateError(new TransformError(Engine.NumberLine - 1, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "",
												   string.Format(ChainsConstants.msgLimitLoop, i.ToString())));
										}
									}
									while (line != null && line.StartsWith(DadosAdicObs))
									{
										commands.AddCommand(new MDFeDadosAdicObsDadosAdicCommand( line ));
										Engine.AddContext(DadosAdicObs);
										line = Engine.ReadLineWithCont(sr);
									}
									if ( line != null && line.StartsWith(DadosAdicErpControl) )
									{
										commands.AddCommand(new MDFeDadosAdicErpControlCommand( line ));
										Engine.AddContext(DadosAdicErpControl);
										line = Engine.ReadLineWithCont(sr);
									}
									if ( line != null && line.StartsWith(DadosAdicPrinterKey) )
									{
										commands.AddCommand(new MDFeDadosAdicPrinterKeyCommand( line ));
										Engine.AddContext(DadosAdicPrinterKey);
										line = Engine.ReadLineWithCont(sr);
									}
									// At most one of NaoImprimirDocumento and BloquearImpressao is
									// taken. A line starting with the first prefix wins, and a
									// following line of the other kind is not matched here.
									if ( line != null && (line.StartsWith(DadosAdicNaoImprimirDocumento) || 
										line.StartsWith(DadosAdicBloquearImpressao)) )
									{
										if ( line.StartsWith(DadosAdicNaoImprimirDocumento) )
										{
											commands.AddCommand(new MDFeDadosAdicNaoImprimirDocumentoCommand(line));
											Engine.AddContext(DadosAdicNaoImprimirDocumento);
											line = Engine.ReadLineWithCont(sr);
										}
										else if ( line.StartsWith(DadosAdicBloquearImpressao) )
										{
											commands.AddCommand(new MDFeDadosAdicBloquearImpressaoCommand(line));
											Engine.AddContext(DadosAdicBloquearImpressao);
											line = Engine.ReadLineWithCont(sr);
										}
									}
									if ( line != null && line.StartsWith(DadosAdicContingencyPrinterKey) )
									{
										commands.AddCommand(new MDFeDadosAdicContingencyPrinterKeyCommand( line ));
										Engine.AddContext(DadosAdicContingencyPrinterKey);
										line = Engine.ReadLineWithCont(sr);
									}
									if ( line != null && line.StartsWith(DadosAdicEPrintServerAddress) )
									{
										commands.AddCommand(new MDFeDadosAdicEPrintServerAddressCommand( line ));
										Engine.AddContext(DadosAdicEPrintServerAddress);
										line = Engine.ReadLineWithCont(sr);
									}
									if ( line != null && line.StartsWith(DadosAdicBaseForm) )
									{
										commands.AddCommand(new MDFeDadosAdicBaseFormCommand( line ));
										Engine.AddContext(DadosAdicBaseForm);
										line = Engine.ReadLineWithCont(sr);
									}
									// The helper consumes every consecutive ResponsavelTecnico
									// line and returns the first line after them, which the checks
									// below continue from.
									if ( line != null && line.StartsWith(ResponsavelTecnico) )
									{
										line = ResponsavelTecnicoCommand(sr, line);
									}
									commands.AddCommand(new MDFeDadosAdicFooterCommand( null ));
								}
								// A Documento block, if present, comes after DadosAdic and is
								// parsed by DocumentoCommand, which also returns the next unread
								// line.
								if ( line != null && line.StartsWith(Documento) )
								{
									line = DocumentoCommand(sr, line);
								}

								// Goes back to the outer loop test with the line that ended this
								// manifest. Another Manifesto line would start a new pass through
								// the same sequence, sharing the same counters and qrCode
								// variable.
								continue;
							}
							// Reached only when Manifesto is not followed by InfMDFe. The error
							// uses the current line number and the loop ends.
							Engine.CreateError(new TransformError(Engine.NumberLine, "", "<infMDFe>", "", "Incorreto. Esperando por um registro ID " + InfMDFe, ""));
							break;
						}
						// In connector-server mode, any line outside a Manifesto block is reported
						// as an error, but only when not validating.
						if ( Engine.IsConnectorSrv && !validating )
						{
							Engine.CreateError(new TransformError(Engine.NumberLine, "", "<infMDFe>", "", "Arquivo com Formação Incorreta", ""));
						}
						// The context is the text before the first separator, or the whole line if
						// it has none. line cannot be null here because of the loop condition.
						string func = line;
						int num = func.IndexOf( Separator );
						Engine.AddContext( num == -1 ? func : func.Substring( 0, num ) );
						line = Engine.ReadLineWithCont(sr);
						// In connector-server mode parsing stops after the first unrecognized
						// line. Otherwise such lines are skipped one at a time.
						if ( Engine.IsConnectorSrv )
						{
							break;
						}
					}
				}
				catch ( System.Exception exception )
				{
					// Any exception ends parsing. The commands added so far stay in the list, and
					// the exception message is attached to the error.
					Engine.CreateError(new TransformError(Engine.NumberLine, "", "", "", 
						"Arquivo com Formação Incorreta", exception.Message));
				}

				// The closing commands are added once, after the loop, whether or not a manifest
				// was found or an exception was caught.
				commands.AddCommand(new InfMDFeFooterCommand( null ));

				if ( !string.IsNullOrEmpty( qrCode ) )
				{
					// The QR code command receives the stored InfMDFeSupl line and the list's
					// engine, and sits between the InfMDFe footer and the MDFe footer.
					commands.AddCommand(new QrCodeCommand(qrCode, commands.Engine));
				}
				commands.AddCommand(new MDFeFooterCommand( null ));
			}
		}

		/// <summary>
		/// Handles the run of ResponsavelTecnico lines that begins at line: a header, one command
		/// per line, then a footer. It returns the first line that does not start with
		/// ResponsavelTecnico, or null at the end of input, so the caller carries on from there.
		/// </summary>
		string ResponsavelTecnicoCommand(StringReader sr, string line)
		{
			commands.AddCommand(new MDFeDadosAdicResponsavelTecnicoHeaderCommand( null ));
			Engine.AddContext(ResponsavelTecnico);
			// Define o número máximo de entradas para o loop
			int nRespTecContingencias = 4;
			int i = 0;
			// Up to 4 records pass without error. The 5th makes i = 5, which exceeds 4, and it and
			// each later record produce a limit error.
			while ( line != null && line.StartsWith(ResponsavelTecnico))
			{
				commands.AddCommand(new MDFeDadosAdicResponsavelTecnicoCommand(line));
				Engine.AddContext(ResponsavelTecnico);
				line = Engine.ReadLineWithCont(sr);
				i++;
				if (nRespTecContingencias < i)
				{
					Engine.CreateError(new TransformError(Engine.NumberLine - 1, ResponsavelTecnico, "<RespTecContingencias>", "",
							string.Format(ChainsConstants.msgLimitLoop, nRespTecContingencias.ToString())));
				}

			}
			commands.AddCommand(new MDFeDadosAdicResponsavelTecnicoFooterCommand(null));
			return line;
		}

		/// <summary>
		/// Wraps one or more consecutive Documento groups in a single Documentos header and footer.
		/// It returns the first line that belongs to none of them.
		/// </summary>
		string DocumentoCommand(StringReader sr, string line)
		{
			commands.AddCommand(new MDFeDocumentosHeaderCommand(null));
			while ( line != null && line.StartsWith(Documento))
			{
				Engine.AddContext(Documento);

				// The Documento line itself is not passed to any command; only its child lines
				// carry data.
				commands.AddCommand(new MDFeDocumentoHeaderCommand(null));

				line = Engine.ReadLineWithCont(sr);
				// CodigoBarra and Dados lines are read only when a Formulario line follows the
				// Documento line. Without one, the Documento footer is added right away and the
				// next Documento, if any, is tested.
				if ( line != null && line.StartsWith(DocumentoFormulario ) )
				{
					commands.AddCommand(new MDFeDocumentoFormularioCommand(line));
					Engine.AddContext(DocumentoFormulario);
					line = Engine.ReadLineWithCont(sr);
					while ( line != null && line.StartsWith(DocumentoCodigoBarra) )
					{
						commands.AddCommand(new MDFeDocumentoCodigoBarraCommand(line));
						Engine.AddContext(DocumentoCodigoBarra);
						line = Engine.ReadLineWithCont(sr);
					}
					while ( line != null && line.StartsWith( DocumentoDados ) )
					{
						commands.AddCommand(new MDFeDocumentoCamposCommand(line));
						Engine.AddContext(DocumentoDados);
						line = Engine.ReadLineWithCont(sr);
					}
				}
				commands.AddCommand(new MDFeDocumentoFooterCommand(null));
			}
			// Added once, after the last consecutive Documento group.
			commands.AddCommand(new MDFeDocumentosFooterCommand(null));
			return line;
		}

    
		#endregion Private Methods
	}
}
