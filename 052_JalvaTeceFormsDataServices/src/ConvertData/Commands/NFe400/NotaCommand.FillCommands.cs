/*
 * Builds an ordered list of command objects from the flat text in Data. It reads the text line by
 * line and matches each line's start against the prefix constants of AbstractTransformToXmlNFe400.
 * For each record it queues a command built from the line, registers the prefix with
 * Engine.AddContext and advances with Engine.ReadLineWithCont, so txtLine always holds the first
 * unconsumed record. Nested groups are bracketed by header and footer commands, and repeatable
 * records are counted so that overruns are reported through Engine.CreateError without stopping
 * the parse. Helper methods share the reader and hand back the next line, and lines that open no
 * note are skipped or, on a connector server, end the parse.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using JalvaTec.eForms.DataServices.ConvertData.Commands;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Det;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Det.Prod;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Ide;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.InfIntermed;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400
{
    public partial class NotaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        #region Private Implementation
        // Nota
        private void FillNotaCommands(bool validating)
        {
            // The method fills the shared commands collection only once: when any command is
            // already queued it returns at once, without touching Data or the engine. Because of
            // this guard, a second call with a different validating value still sees the first
            // call's list. The validating flag therefore only matters on the first call, and even
            // there it is read solely in the branch for lines that open no note.
            if (commands.Empty == false)
            {
                return;
            }
            // The StringReader is created over the whole of Data and disposed when this using
            // block ends, whether parsing finishes or the catch below records an error. The same
            // reader goes to Engine.ReadLineWithCont and to every helper such as FileNameCommand
            // or BoletoCommand. All of them advance one shared position, and none of them can
            // rewind it.
            using (System.IO.StringReader txtReader = new System.IO.StringReader(Data))
            {
                // Filling Commands for Nota
                string txtLine = txtReader.ReadLine();
                // nfeDetItem is declared outside the main loop and is only ever incremented, so
                // item numbers keep rising across every note found in Data. If the text holds two
                // notes of three items each, their item headers get 1, 2, 3 and then 4, 5, 6,
                // rather than starting again at 1 for the second note.
                int nfeDetItem = 0;
                // stringCommand is assigned only in the two B2B directory loops near the end,
                // where it carries the current line into the directory command. It is declared
                // here, outside all loops, so after those loops it still holds the last directory
                // line read.
                string stringCommand = null;
                try
                {
                    // Each pass of this loop consumes either one complete note, from its opening
                    // Nota record through NFeFooterCommand, or a single line that opens no note.
                    // The loop stops when the reader returns null at the end of Data, or when the
                    // connector-server branch at the bottom breaks out after the first stray line.
                    while (txtLine != null)
                    {
                        // The prefix test is the only switch between parsing a full note and the
                        // fallback branch at the bottom. Everything inside this branch assumes the
                        // sections appear in the fixed order in which they are checked. A section
                        // met out of that order is not consumed by its own check and falls through
                        // to the later checks.
                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.Nota)))
                        {
                            // A line that matches the Boleto prefix as well as the Nota prefix
                            // gets no NFeHeaderCommand and is not consumed here. It then passes
                            // through the section checks below with txtLine unchanged, can reach
                            // the Boleto branch near the end, which hands it to BoletoCommand, and
                            // is followed by NFeFooterCommand.
                            if (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.Boleto) == false)
                            {
                                /////////////////////////////
                                // Cabecalho Nota - NFeHeader
                                /////////////////////////////
                                commands.AddCommand(new NFeHeaderCommand(txtLine));
                                // Every consumed record follows the three steps shown here: queue
                                // a command built from the raw line, register the record's prefix
                                // as context with the engine, then read the next line. The context
                                // is registered while the engine is still on the record it names,
                                // and the read is what moves the section on.
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.Nota);
                                // From here on txtLine always holds the first line not yet
                                // consumed, or null once the input is exhausted. That is why every
                                // later section test starts with a null check before calling
                                // StartsWith.
                                txtLine = Engine.ReadLineWithCont(txtReader);
                            }

                            //////////////////////////////////
                            // Identificacao Nota - NFeIdeHeader
                            //////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIde)))
                            {
                                // Identificação Nota Header
                                commands.AddCommand(new NFeIdeHeaderCommand(txtLine));
                                // The identification line is kept in line because three commands
                                // are built from it: the header now, the middle right after, and
                                // the footer. The footer is built only once every nested
                                // identification record below has been read and txtLine has moved
                                // well past this line.
                                String line = txtLine;
                                // The engine's line number for the identification line is saved so
                                // that it can be put back while the footer is constructed at the
                                // end of this section. Without this, that construction would
                                // happen under the number of whatever line ended the section.
                                int saveNumberLine = Engine.NumberLine;
                                // Context is registered once for the identification line, even
                                // though both a header and a middle command are built from it. A
                                // single read follows, so the two commands share one consumed
                                // record.
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIde);
                                // Identificação Nota Middle
                                commands.AddCommand(new NFeIdeMiddleCommand(line));
                                // After this read the identification section looks, in a fixed
                                // order, for references, a contingency record, a
                                // government-purchase group and an advance-payment group. Each of
                                // them is optional, and a record that appears out of that order is
                                // not consumed by its section.
                                txtLine = Engine.ReadLineWithCont(txtReader);

                                #region identificação
                                /////////////////////////////////
                                // NFe Referenciadas - NFeIdeRef
                                /////////////////////////////////
                                int limitIdeRef = 999;
                                // count2 is shared by all six reference kinds below, so
                                // limitIdeRef caps their combined total rather than each kind
                                // separately. 999 references in any mix pass silently, the 1000th
                                // raises the limit error, and every reference after that raises it
                                // again. The loop is never broken, so all of them still become
                                // commands.
                                int count2 = 0;
                                // The loop keeps going while the current line starts with any of
                                // the six reference prefixes, so references of different kinds can
                                // be interleaved freely. Each pass consumes one or two records
                                // through the branches below and then re-tests whatever line came
                                // next.
                                while ((txtLine != null) && ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFe))
                                    || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFeSig))
                                    || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNF))
                                    || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFP))
                                    || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefCTe))
                                    || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefECF))))
                                {
                                    // REFERENCIAR NFE
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFe)))
                                    {
                                        // Each reference record becomes one command built from the
                                        // raw line. The prefix it matched is what gets registered
                                        // as context, so the engine's context tells which
                                        // reference kind was last consumed.
                                        commands.AddCommand(new NFeIdeRefNFeCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFe);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        // The counter is raised after the read, so the limit check
                                        // right below already includes the record just consumed.
                                        count2++;
                                        if (limitIdeRef < count2)
                                        {
                                            // The reported line is Engine.NumberLine minus one,
                                            // because the read above has already moved the engine
                                            // past the counted record. The tag text and
                                            // msgLimitLoop, formatted with the limit value, tell
                                            // the user which group overflowed and what the limit
                                            // was.
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFe, "<refNFe>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitIdeRef.ToString())));
                                        }
                                    }
                                    // NFE REFERENCIAR ASSINATURA
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFeSig)))
                                    {
                                        // The signature-reference test is a plain if placed right
                                        // after the plain-reference branch. A plain reference
                                        // followed directly by a signature reference is therefore
                                        // consumed in a single pass. The else-if chain that
                                        // follows hangs off this test and is tried only when the
                                        // current line is not a signature reference.
                                        commands.AddCommand(new NFeIdeRefNFeSigCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFeSig);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        count2++;
                                        if (limitIdeRef < count2)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFeSig, "<refNFeSig>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitIdeRef.ToString())));
                                        }
                                    }
                                    // REFERENCIAR NF
                                    else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNF)))
                                    {
                                        // From here only one of the NF, NFP, CTe and ECF kinds is
                                        // consumed per pass. The loop condition then decides, on
                                        // the new line, whether another reference of any kind
                                        // follows.
                                        commands.AddCommand(new NFeIdeRefNFCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNF);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        count2++;
                                        if (limitIdeRef < count2)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNF, "<refNF>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitIdeRef.ToString())));
                                        }
                                    }
                                    // REFERENCIAR NFP
                                    else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFP)))
                                    {
                                        // NFP references are handled exactly like the other kinds:
                                        // one command, one context, one read and one step of the
                                        // shared counter.
                                        commands.AddCommand(new NFeIdeRefNFPCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFP);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        count2++;
                                        if (limitIdeRef < count2)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefNFP, "<refNFP>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitIdeRef.ToString())));
                                        }
                                    }
                                    // REFERENCIAR CTe
                                    else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefCTe)))
                                    {
                                        commands.AddCommand(new NFeIdeRefCTeCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefCTe);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        count2++;
                                        if (limitIdeRef < count2)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefCTe, "<refCTe>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitIdeRef.ToString())));
                                        }
                                    }
                                    // REFERENCIAR ECF
                                    else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefECF)))
                                    {
                                        commands.AddCommand(new NFeIdeRefECFCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefECF);
                                        // Because the counter is shared, the tag reported on
                                        // overflow belongs to the record that crossed the limit.
                                        // If 999 NFe references are followed by one ECF reference,
                                        // the error names <refECF>, even though NFe references
                                        // used up almost the whole allowance.
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        count2++;
                                        if (limitIdeRef < count2)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeRefECF, "<refECF>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitIdeRef.ToString())));
                                        }
                                    }
                                }

                                //////////////////////////////////////
                                // Formas Contingencia - NFeIdeContingency
                                //////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeContingency)))
                                {
                                    // At most one contingency record is taken, and only when it
                                    // comes straight after the references. A second contingency
                                    // line is not consumed by this section and is left for the
                                    // checks further down.
                                    commands.AddCommand(new NFeIdeContingencyCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeContingency);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }
                                #endregion

                                #region GOV
                                /////////////////////////////////////
                                // Compras Governamentais - NFeIdeCompraGov
                                /////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeCompraGov)))
                                {
                                    // A government-purchase record opens a group that always gets
                                    // NFeIdeCompraGovFooterCommand after its reference loop. The
                                    // group is therefore closed even when no reference line
                                    // follows the opening record.
                                    commands.AddCommand(new NFeIdeCompraGovCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeCompraGov);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    #region dados da autorização
                                    // limitIde and count are local to this block, so they start
                                    // fresh for every note. 99 earlier-document references pass,
                                    // and the 100th raises the limit error tagged <gCompraGov>.
                                    int limitIde = 99;
                                    int count = 0;
                                    while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeCompraGovrefDFeAnt)))
                                    {
                                        // Referenciar NFe
                                        commands.AddCommand(new NFeIdeCompraGovrefDFeAntCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeCompraGovrefDFeAnt);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        count++;
                                        if (limitIde < count)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdeCompraGovrefDFeAnt, "<gCompraGov>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitIde.ToString())));
                                        }
                                    }
                                    // The footer is built with null, so nothing about it depends
                                    // on which record ended the group.
                                    commands.AddCommand(new NFeIdeCompraGovFooterCommand(null));
                                    #endregion
                                }
                                #endregion

                                #region antecipação
                                /////////////////////////////////////
                                // Pagamento Antecipado - NFeIdePagAntecipado
                                /////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdegPagAntecipado)))
                                {
                                    // Here the header is built with null before any record is
                                    // read, and the records themselves are consumed only by the
                                    // loop below. The loop's first pass is certain because the if
                                    // just matched the same prefix, so the group never ends up
                                    // empty.
                                    commands.AddCommand(new NFeIdePagAntecipadoHeaderCommand(null));
                                    #region dados da antecipação
                                    // With limitIdeGPag at 99, the 100th advance-payment line
                                    // raises the limit error, and the count restarts with every
                                    // note.
                                    int limitIdeGPag = 99;
                                    int count = 0;
                                    while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdegPagAntecipado)))
                                    {
                                        // Antecipação Command
                                        commands.AddCommand(new NFeIdePagAntecipadoCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdegPagAntecipado);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        count++;
                                        if (limitIdeGPag < count)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaIdegPagAntecipado, "<gPagAntecipado>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitIdeGPag.ToString())));
                                        }
                                    }
                                    // The footer closes the advance-payment group right after its
                                    // last line and still inside the identification section, so it
                                    // is queued before the identification footer below.
                                    commands.AddCommand(new NFePagAntecipadoFooterCommand(null));
                                    #endregion
                                }
                                #endregion


                                //tpImp Set Context
                                int lineNumber = Engine.NumberLine;
                                // The identification line's saved number is put back only while
                                // the footer is being constructed. In the meantime lineNumber
                                // holds the real reading position.
                                Engine.NumberLine = saveNumberLine;
                                // Identificacao Nota Footer
                                commands.AddCommand(new NFeIdeFooterCommand(line));
                                // Restoring the number matters because later records and errors
                                // read Engine.NumberLine. If the saved value stayed in place,
                                // everything after this point in the note would be tied to the
                                // identification line.
                                Engine.NumberLine = lineNumber;
                            }


                            // The NotaEmit section is optional. If the line after identification
                            // does not start with that prefix, no header, address or footer
                            // command is queued for it, and parsing goes straight on to the later
                            // sections.
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaEmit)))
                            {
                                ///////////////////////////////
                                // Cabecalho Emitente - NFeEmitHeader
                                ///////////////////////////////
                                commands.AddCommand(new NFeEmitHeaderCommand(txtLine));
                                String line = txtLine;
                                // As in the identification section, the NotaEmit line and its line
                                // number are saved. The footer can then be built from the same
                                // record, with the same number in effect, after the optional
                                // address line has been consumed.
                                int saveNumberLine = Engine.NumberLine;
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaEmit);
                                txtLine = Engine.ReadLineWithCont(txtReader);

                                /////////////////////////////
                                // Endereco - Emitente
                                /////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaEmitEndereco)))
                                {
                                    // Endereco - Emitente
                                    commands.AddCommand(new NFeEmitEnderEmitCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaEmitEndereco);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                //tpImp Set Context
                                int lineNumber = Engine.NumberLine;
                                // The footer is constructed with the NotaEmit line's number
                                // swapped in, and the real reading position is restored right
                                // after, so the swap has no effect on the records that follow.
                                Engine.NumberLine = saveNumberLine;
                                commands.AddCommand(new NFeEmitFooterCommand(line));
                                Engine.NumberLine = lineNumber;
                            }

                            ///////////////////////////////////////////
                            // Informações da Repartição Fiscal - NFeAvulsa
                            ///////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaAvulsa)))
                            {
                                // A NotaAvulsa record is taken at most once, and only between the
                                // NotaEmit and NotaDest sections. It is a single command with no
                                // header or footer of its own.
                                commands.AddCommand(new NFeAvulsaCommand(txtLine));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaAvulsa);
                                txtLine = Engine.ReadLineWithCont(txtReader);
                            }

                            //////////////////////////////////////////
                            // Identificação do destinatário da NFe - NFeDestHeader
                            //////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDest)))
                            {
                                // Destinatario Header
                                commands.AddCommand(new NFeDestHeaderCommand(txtLine));
                                String line = txtLine;
                                // The NotaDest section repeats the NotaEmit pattern: a header from
                                // the line, the saved line and number, an optional address record,
                                // then a footer built from the saved line under the saved number.
                                int saveNumberLine = Engine.NumberLine;
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDest);
                                // After this read, the optional address record is tried once. Its
                                // command receives the element name <enderDest> together with the
                                // line.
                                txtLine = Engine.ReadLineWithCont(txtReader);

                                // Endereço - Endereço do Destinatario
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDestEndereco)))
                                {
                                    // Endereco - Destinatario
                                    commands.AddCommand(new NFeDestEnderDestCommand(txtLine, "<enderDest>"));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDestEndereco);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                //tpImp Set Context
                                int lineNumber = Engine.NumberLine;
                                Engine.NumberLine = saveNumberLine;
                                // Destinatario Footer
                                commands.AddCommand(new NFeDestFooterCommand(line));
                                // This is the same restore as for NotaEmit: the footer is built
                                // under the NotaDest number, and later code sees the real one.
                                Engine.NumberLine = lineNumber;
                            }

                            /////////////////////////////////////////
                            // Dados Entrega Retirada - NFeRetirada
                            /////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaRetirada)))
                            {
                                // The Retirada command receives the element name <retirada> along
                                // with the line, and the Entrega command below receives <entrega>.
                                // Each record is optional, taken at most once, and must come in
                                // this order.
                                commands.AddCommand(new NFeRetiradaCommand(txtLine, "<retirada>"));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaRetirada);
                                txtLine = Engine.ReadLineWithCont(txtReader);
                            }

                            /////////////////////////////////////////
                            // Dados Entrega Retirada - NFeEntrega
                            /////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaEntrega)))
                            {
                                commands.AddCommand(new NFeEntregaCommand(txtLine, "<entrega>"));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaEntrega);
                                txtLine = Engine.ReadLineWithCont(txtReader);
                            }

                            ////////////////////////////////////
                            // Autorizados para download do XML - NFeAutXML
                            ////////////////////////////////////
                            int limitAutXML = 10;
                            // count3 counts every pass of the loop below. The inner test always
                            // matches because the while condition has just checked the same
                            // prefix, so each pass consumes exactly one AutXML record. With
                            // limitAutXML at 10, the 11th record raises the limit error.
                            int count3 = 0;
                            while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.AutXML)))
                            {
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.AutXML)))
                                {
                                    commands.AddCommand(new NFeAutXMLCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.AutXML);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                count3++;
                                if (limitAutXML < count3)
                                {
                                    Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                        JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.AutXML, "<autXML>", "",
                                        string.Format(ChainsConstants.msgLimitLoop, limitAutXML.ToString())));
                                }
                            }


                            #region Informações dos Itens da NFe - det

                            // limitDet and count4 belong to one note. With the limit at 990, the
                            // 991st item of a note raises the error at the end of its pass, while
                            // nfeDetItem keeps numbering across notes.
                            int limitDet = 990;
                            int count4 = 0;
                            // A pass begins on either an item product line or a NotaDetFooter
                            // line. In the second case the product block is skipped, but the item
                            // header, the tax and other checks and the closing NFeDetFooterCommand
                            // still run, so each pass queues exactly one header and one footer.
                            while ((txtLine != null) && ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDet)) ||
                                (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetFooter))))
                            {
                                /////////////////////////////////////
                                // Informações de Item da NFe
                                /////////////////////////////////////
                                commands.AddCommand(new NFeDetHeaderCommand(null, ++nfeDetItem));

                                /////////////////////////////////////
                                // Produtos e Serviços da NFe - NFeDet
                                /////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDet)))
                                {
                                    // The product line is saved because NFeDetProdMiddleCommand is
                                    // built from it later, after the DI and export groups have
                                    // moved txtLine past it.
                                    String prod = txtLine;
                                    //////////////////////////////////
                                    // Cabecalho Prod - NFeDetProd
                                    //////////////////////////////////
                                    commands.AddCommand(new NFeDetProdHeaderCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDet);
                                    txtLine = Engine.ReadLineWithCont(txtReader);

                                    #region Informações de detalhamento dos Itens da NFe - detDI
                                    // limitDI and countDI apply to one item. countDI is raised as
                                    // soon as a DI line is consumed, but the DI limit is checked
                                    // only after that DI's additions and footer have been queued.
                                    // So 999 DI groups pass, and the 1000th raises the error once
                                    // it is closed.
                                    int limitDI = 999;
                                    int countDI = 0;
                                    while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetDI)))
                                    {
                                        //////////////////////////////////
                                        // Detalhamento de item - detDI
                                        //////////////////////////////////
                                        commands.AddCommand(new NFeDetProdDIHeaderCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetDI);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        countDI++;

                                        /////////////////////////////////////
                                        // Adicoes de DI da NFe - detDIAdi
                                        /////////////////////////////////////
                                        int limitDIAdi = 999;
                                        // countDIAdi is declared inside the DI loop, so it
                                        // restarts at zero for every DI. The addition limit
                                        // therefore applies to each DI separately, not to the item
                                        // as a whole.
                                        int countDIAdi = 0;
                                        while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetDIAdi)))
                                        {
                                            commands.AddCommand(new NFeDetProdDIAdiCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetDIAdi);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                            countDIAdi++;
                                            if (limitDIAdi < countDIAdi)
                                            {
                                                Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                    JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetDIAdi, "<adi>", "",
                                                    string.Format(ChainsConstants.msgLimitLoop, limitDI.ToString())));
                                            }
                                        }
                                        // Each DI is closed with its own footer before the next DI
                                        // line is tried, so additions always belong to the DI that
                                        // most closely precedes them.
                                        commands.AddCommand(new NFeDetProdDIFooterCommand(null));
                                        if (limitDI < countDI)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetDI, "<DI>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitDI.ToString())));
                                        }
                                    }
                                    #endregion

                                    #region Informações de detalhamento Exportação da NFe - detExport
                                    // Export groups are counted per item, and with limitExport at
                                    // 500 the 501st raises the limit error. Each group is one
                                    // export line, an optional indicator line and a footer.
                                    int limitExport = 500;
                                    int countExport = 0;
                                    while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetExport)))
                                    {
                                        //////////////////////////////////
                                        // Detalhamento de exportação - NFeDetExport
                                        //////////////////////////////////
                                        commands.AddCommand(new NFeDetExportHeaderCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetExport);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        if (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaExportInd))
                                        {
                                            /////////////////////////////////
                                            // Informações de Exportação da NFE
                                            /////////////////////////////////
                                            commands.AddCommand(new NFeDetExportExportIndCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaExportInd);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        // The footer closes each export group whether or not an
                                        // indicator line was present, and it is queued before the
                                        // counter is raised.
                                        commands.AddCommand(new NFeDetExportFooterCommand(null));
                                        countExport++;
                                        if (limitExport < countExport)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetExport, "<detExport>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitExport.ToString())));
                                        }
                                    }
                                    // The middle command is queued after the DI and export groups
                                    // and before the tracking, specific-product, NRecopi and
                                    // footer records, so it divides the product's commands at this
                                    // point. It is built from the saved product line, not from the
                                    // current one.
                                    commands.AddCommand(new NFeDetProdMiddleCommand(prod));
                                    #endregion



                                    // Tracking records are counted per item, and with limitRastro
                                    // at 500 the 501st raises the limit error.
                                    int limitRastro = 500;
                                    int countRastro = 0;
                                    while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaRastro)))
                                    {
                                        //////////////////////////////////
                                        // Rastro da mercadoria - NFeDetProdRastro
                                        //////////////////////////////////
                                        commands.AddCommand(new NFeDetProdRastroCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaRastro);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        countRastro++;
                                        if (limitRastro < countRastro)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaRastro, "<rastro>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitRastro.ToString())));
                                        }
                                    }

                                    #region Veiculos/Medicamentos
                                    // Veiculos Novo 
                                    // Medicamentos
                                    int limitVMA = 500;
                                    // countVMA is raised only in the NotaDetArmamento branch, so
                                    // only those records count toward limitVMA. Vehicle, medicine
                                    // and fuel records are not limited here. With the limit at
                                    // 500, the 501st NotaDetArmamento record of an item raises the
                                    // error.
                                    int countVMA = 0;
                                    // The outer loop lets the four specific kinds appear in any
                                    // order and repeat. Each pass handles the kind of the current
                                    // line through the if-else chain below and then re-tests the
                                    // new line.
                                    while ((txtLine != null) && ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetVeiculo))
                                        || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetMedicamento))
                                        || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetArmamento))
                                        || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivel))))
                                    {
                                        // Veiculo novo
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetVeiculo)))
                                        {
                                            // All consecutive vehicle lines are consumed by this
                                            // inner loop, each producing its own command, before
                                            // control returns to the outer loop.
                                            while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetVeiculo)))
                                            {
                                                commands.AddCommand(new NFeDetProdVeicProdCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetVeiculo);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }
                                        }
                                        // Medicamento
                                        else
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetMedicamento)))
                                        {
                                            // A medicine record is consumed one per pass, so a run
                                            // of medicine lines is handled by repeated passes of
                                            // the outer loop rather than by an inner loop.
                                            commands.AddCommand(new NFeDetProdMedCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetMedicamento);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        // Armamento
                                        else
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetArmamento)))
                                        {
                                            // Consecutive NotaDetArmamento lines are consumed
                                            // here, each one raising countVMA and checking it
                                            // against the limit.
                                            while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetArmamento)))
                                            {
                                                commands.AddCommand(new NFeDetProdArmaCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetArmamento);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                                countVMA++;
                                                if (limitVMA < countVMA)
                                                {
                                                    Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                        JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetArmamento, "<arma>", "",
                                                        string.Format(ChainsConstants.msgLimitLoop, limitVMA.ToString())));
                                                }
                                            }
                                        }
                                        // Combustivel
                                        else
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivel)))
                                        {
                                            // Each fuel line opens its own frame: header, optional
                                            // Cide and Encerrante records, middle, optional origin
                                            // records and footer. The inner loop repeats the frame
                                            // for every consecutive fuel line.
                                            while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivel)))
                                            {
                                                //Combustivel Novo
                                                commands.AddCommand(new NFeDetProdCombHeaderCommand(txtLine));
                                                // The fuel line is kept for the middle command,
                                                // which is built only after the optional Cide and
                                                // Encerrante records have been read.
                                                String line = txtLine;
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivel);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivelCide)))
                                                {
                                                    commands.AddCommand(new NFeDetProdCombCideCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivelCide);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivelEncerrante)))
                                                {
                                                    // Encerrante
                                                    commands.AddCommand(new NFeDetProdCombEncerranteCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivelEncerrante);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }
                                                // The middle is built from the saved fuel line, so
                                                // it does not depend on whether the Cide or
                                                // Encerrante records were present.
                                                commands.AddCommand(new NFeDetProdCombMiddleCommand(line));
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivelOrigComb)))
                                                {
                                                    // limitCombustivelOrigComb and its counter are
                                                    // declared inside this block, so the limit of 30
                                                    // applies to each fuel line separately. The 31st
                                                    // origin record under one fuel line raises the limit
                                                    // error.
                                                    int limitCombustivelOrigComb = 30;
                                                    int countCombustivelOrigComb = 0;
                                                    while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivelOrigComb)))
                                                    {
                                                        // Origem do combustivel
                                                        commands.AddCommand(new NFeDetProdCombOrigCombCommand(txtLine));
                                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivelOrigComb);
                                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                                        countCombustivelOrigComb++;
                                                        if (limitCombustivelOrigComb < countCombustivelOrigComb)
                                                        {
                                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetCombustivelOrigComb, "<origComb>", "",
                                                                string.Format(ChainsConstants.msgLimitLoop, limitCombustivelOrigComb.ToString())));
                                                        }

                                                    }
                                                }
                                                // The fuel footer is queued for every fuel line,
                                                // whether or not any origin records followed it.
                                                commands.AddCommand(new NFeDetProdCombFooterCommand(null));
                                            }
                                        }
                                    }
                                    #endregion

                                    #region Número de recopi
                                    // Número de RECOPI
                                    if (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetProdNRecopi))
                                    {
                                        // At most one NRecopi record is taken per product, after
                                        // all specific-product records and just before the product
                                        // footer.
                                        commands.AddCommand(new NFeDetProdNRecopiCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetProdNRecopi);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }

                                    // Footer Prod
                                    commands.AddCommand(new NFeDetProdFooterCommand(null));
                                    #endregion
                                }

                                /////////////////////////////////////
                                // Tributos Incidentes - NFeDetImpostoHeader
                                /////////////////////////////////////
                                if ((txtLine != null) && (isTribute(txtLine)))
                                {
                                    // Header Imposto
                                    commands.AddCommand(new NFeDetImpostoHeaderCommand(null));

                                    /////////////////////////////////////
                                    // Valores estimados dos tributos com base na regra "De Olho no Imposto" - vTotTrib
                                    /////////////////////////////////////
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoVTotTrib)))
                                    {
                                        // The isTribute test just above decides whether a tax
                                        // block opens at all, and everything up to
                                        // NFeDetImpostoFooterCommand runs only in that case. A
                                        // vTotTrib record, if present, must come first and is
                                        // consumed before any ICMS, IPI or ISSQN record.
                                        commands.AddCommand(new NFeDetImpostoVTotTribCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoVTotTrib);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }

                                    /////////////////////////////////////
                                    // ICMS - Normal - NFeDetImpostoIcms
                                    /////////////////////////////////////
                                    if ((txtLine != null) &&
                                        ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS00)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS02)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS10)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS15)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS20)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS30)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS40)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS51)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS53)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS60)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS61)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS70)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS90)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSPart)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSST)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN101)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN102)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN201)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN202)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN500)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN900)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSPrevistoPagtoAntecip))))
                                    {
                                        // This inner test repeats the outer prefix list exactly,
                                        // so it always holds once the outer test passes. The outer
                                        // if chooses between the ICMS path, followed by optional
                                        // IPI and II records, and the else path further down,
                                        // which takes IPI and ISSQN records when no ICMS record is
                                        // present.
                                        if ((txtLine != null) && ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS00)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS02)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS10)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS15)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS20)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS30)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS40)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS51)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS53)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS60)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS61)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS70)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS90)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSPart)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSST)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN101)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN102)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN201)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN202)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN500)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN900)) ||
                                        (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSPrevistoPagtoAntecip))))
                                        {
                                            /////////////////////////////////////
                                            // ICMS Header
                                            /////////////////////////////////////
                                            commands.AddCommand(new NFeDetImpostoIcmsHeaderCommand(null));

                                            /////////////////////////////////////
                                            //    Tributação ICMS 00
                                            /////////////////////////////////////
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS00)))
                                            {
                                                // Each ICMS variant below is a single record that
                                                // becomes one command, placed between the ICMS
                                                // header queued above and the ICMS footer at the end
                                                // of this group.
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms00Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS00);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 02
                                            /////////////////////////////////////
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS02)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms02Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS02);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 10
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS10)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms10Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS10);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 15
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS15)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms15Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS15);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 20
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS20)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms20Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS20);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 30
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS30)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms30Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS30);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 40
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS40)))
                                            {
                                                // ICMS40 is the first variant here with its own
                                                // inner header and footer around the single record,
                                                // and that footer carries no line.
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms40HeaderCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS40);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms40FooterCommand(null));
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 51
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS51)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms51Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS51);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 53
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS53)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms53Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS53);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 60
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS60)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms60HeaderCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS60);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                                // ICMS60 uses the same inner header and footer
                                                // framing as ICMS40, with the footer again built
                                                // with null.
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms60FooterCommand(null));
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 61
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS61)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms61Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS61);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 70
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS70)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms70Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS70);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 90
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS90)))
                                            {
                                                // The ICMS90 line is kept because its footer is
                                                // built from it after the optional ICMS90A and
                                                // ICMS90B records. These are tried in that order, so
                                                // 90B may follow 90A or appear alone.
                                                String ic90 = txtLine;
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms90HeaderCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS90);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS90A)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostoIcmsIcms90ACommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS90A);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS90B)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostoIcmsIcms90BCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMS90B);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                // The footer is built from the saved ICMS90 line,
                                                // not from the line that ended the group.
                                                commands.AddCommand(new NFeDetImpostoIcmsIcms90FooterCommand(ic90));
                                            }

                                            /////////////////////////////////////
                                            // Partilha de ICMS entre UF - ICMSPart
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSPart)))
                                            {
                                                // ICMSPart
                                                commands.AddCommand(new NFeDetImpostoIcmsIcmsPartCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSPart);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS ST
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSST)))
                                            {
                                                // ICMSST
                                                commands.AddCommand(new NFeDetImpostoIcmsIcmsSTCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSST);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 101 (ICMSSN101) - Simples Nacional
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN101)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcmsSN101Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN101);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 102 (ICMSSN102) - Simples Nacional
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN102)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcmsSN102Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN102);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 201(ICMSSN201) - Simples Nacional
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN201)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcmsSN201Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN201);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 202(ICMSSN202) - Simples Nacional
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN202)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIcmsIcmsSN202Command(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN202);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 500 (ICMSSN500)
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN500)))
                                            {
                                                // ICMSSN500 gets its own inner header and footer
                                                // around the single record, like ICMS40 and ICMS60.
                                                commands.AddCommand(new NFeDetImpostoIcmsIcmsSN500HeaderCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN500);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                                commands.AddCommand(new NFeDetImpostoIcmsIcmsSN500FooterCommand(null));
                                            }

                                            /////////////////////////////////////
                                            //    Tributação ICMS 900 (ICMSSN900)
                                            /////////////////////////////////////
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN900)))
                                            {
                                                // ICMSSN900 takes optional A, B and C records, in
                                                // that fixed order, before its footer, which is
                                                // built with null.
                                                commands.AddCommand(new NFeDetImpostoIcmsIcmsSN900HeaderCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN900);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN900A)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostoIcmsIcmsSN900ACommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN900A);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN900B)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostoIcmsIcmsSN900BCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN900B);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN900C)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostoIcmsIcmsSN900CCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSSN900C);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }
                                                commands.AddCommand(new NFeDetImpostoIcmsIcmsSN900FooterCommand(null));
                                            }

                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSPrevistoPagtoAntecip)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoICMSPrevistoPagtoAntecipCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSPrevistoPagtoAntecip);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }
                                            // Whichever variant ran, the ICMS footer closes the
                                            // group before IPI and II are tried.
                                            commands.AddCommand(new NFeDetImpostoIcmsFooterCommand(null));
                                        }

                                        /////////////////////////////////////
                                        // IPI Tributacao - NFeDetImpostoIpi
                                        /////////////////////////////////////
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPI)))
                                        {
                                            // Header IPI
                                            commands.AddCommand(new NFeDetImpostoIpiHeaderCommand(txtLine));
                                            // IPI on the ICMS path consists of a header from the
                                            // IPI line, then at most one of TribA or TribB, then
                                            // an optional NT record, then a footer built with
                                            // null.
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPI);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                            /////////////////////////////////
                                            // Tributado  - NFeDetImpostoIpiTrib
                                            /////////////////////////////////
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPITribA)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIpiIpiTribACommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPITribA);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }
                                            else
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPITribB)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIpiIpiTribBCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPITribB);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }
                                            //NTributado
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPINT)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIpiIpiNtCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPINT);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }
                                            // Fooder IPI
                                            commands.AddCommand(new NFeDetImpostoIpiFooterCommand(null));
                                        }

                                        /////////////////////////////////////
                                        // Imposto de importacao - NFeDetImpostoII
                                        /////////////////////////////////////
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoII)))
                                        {
                                            // Imposto de importacao
                                            commands.AddCommand(new NFeDetImpostoIiCommand(txtLine));
                                            // The NotaDetImpostoII record is only looked for on
                                            // the ICMS path, after IPI.
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoII);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                    }
                                    else
                                    {
                                        /////////////////////////////////////
                                        // ISSQN - NFeDetImpostoIssqn
                                        /////////////////////////////////////
                                        if ((txtLine != null) &&
                                            ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPI)) ||
                                            (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoISSQN))))
                                        {
                                            // Without ICMS, IPI is handled exactly as on the ICMS
                                            // path and may come before an ISSQN record. The
                                            // enclosing test requires the current line to start
                                            // with one of the two prefixes.
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPI)))
                                            {
                                                // Header IPI
                                                commands.AddCommand(new NFeDetImpostoIpiHeaderCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPI);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                                //Trib
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPITribA)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostoIpiIpiTribACommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPITribA);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }
                                                else
                                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPITribB)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostoIpiIpiTribBCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPITribB);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }
                                                //NTributado
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPINT)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostoIpiIpiNtCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIPINT);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }
                                                // Fooder IPI
                                                commands.AddCommand(new NFeDetImpostoIpiFooterCommand(null));
                                            }

                                            /////////////////////////////////////
                                            // ISSQN - NFeDetImpostoIssqn
                                            /////////////////////////////////////
                                            // ISSQN
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoISSQN)))
                                            {
                                                // At most one ISSQN record is taken per item, and
                                                // only on the path without ICMS.
                                                commands.AddCommand(new NFeDetImpostoIssqnCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoISSQN);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }
                                        }
                                    }


                                    /////////////////////////////////////
                                    // PIS - Normal - NFeDetImpostoPis
                                    /////////////////////////////////////
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPIS)))
                                    {
                                        /////////////////////////////////////
                                        // PIS Header
                                        /////////////////////////////////////
                                        commands.AddCommand(new NFeDetImpostoPisHeaderCommand(null));

                                        /////////////////////////////////////
                                        //    Tributação PIS Aliq
                                        /////////////////////////////////////
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISAliq)))
                                        {
                                            // Inside the PIS group, PISAliq is tested with a
                                            // standalone if, and Qtde, NT, OutrA and OutrB form
                                            // one else-if chain after it. The header and footer
                                            // are queued around whatever those branches consume.
                                            commands.AddCommand(new NFeDetImpostoPisPisAliqCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISAliq);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }

                                        /////////////////////////////////////
                                        //    Tributação PIS Qtde
                                        /////////////////////////////////////
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISQtde)))
                                        {
                                            commands.AddCommand(new NFeDetImpostoPisPisQtdeCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISQtde);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        else
                                            /////////////////////////////////////
                                            //    Tributação PIS NT
                                            /////////////////////////////////////
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISNT)))
                                        {
                                            commands.AddCommand(new NFeDetImpostoPisPisNtCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISNT);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        else
                                            /////////////////////////////////////
                                            //    Tributação PIS OutrA
                                            /////////////////////////////////////
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrA)))
                                        {
                                            commands.AddCommand(new NFeDetImpostoPisPisOutrACommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrA);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        else
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrB)))
                                        {
                                            commands.AddCommand(new NFeDetImpostoPisPisOutrBCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrB);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        // The PIS footer is queued even if none of the specific
                                        // PIS records matched, because the header was queued as
                                        // soon as the NotaDetImpostoPIS prefix matched.
                                        commands.AddCommand(new NFeDetImpostoPisFooterCommand(null));
                                    }
                                    /////////////////////////////////////
                                    // PIS Tributos - NFeDetImpostoPISST
                                    /////////////////////////////////////
                                    // PIS - ST
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISSTA)))
                                    {
                                        // PIS ST records sit outside the PIS header and footer,
                                        // and at most one of STA or STB is consumed.
                                        commands.AddCommand(new NFeDetImpostoPisStACommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISSTA);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }
                                    else
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISSTB)))
                                    {
                                        commands.AddCommand(new NFeDetImpostoPisStBCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoPISSTB);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }

                                    /////////////////////////////////////
                                    // COFINS - Normal - NFeDetImpostoCofins
                                    /////////////////////////////////////
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINS)))
                                    {
                                        /////////////////////////////////////
                                        // COFINS Header
                                        /////////////////////////////////////
                                        commands.AddCommand(new NFeDetImpostoCofinsHeaderCommand(null));

                                        /////////////////////////////////////
                                        //    Tributação COFINS Aliq
                                        /////////////////////////////////////
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSAliq)))
                                        {
                                            // COFINS mirrors PIS exactly: a header with no line,
                                            // COFINSAliq, then one of Qtde, NT, OutrA or OutrB,
                                            // then the footer.
                                            commands.AddCommand(new NFeDetImpostoCofinsCofinsAliqCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSAliq);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }

                                        /////////////////////////////////////
                                        //    Tributação COFINS Qtde
                                        /////////////////////////////////////
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSQtde)))
                                        {
                                            commands.AddCommand(new NFeDetImpostoCofinsCofinsQtdeCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSQtde);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        else
                                            /////////////////////////////////////
                                            //    Tributação COFINS NT
                                            /////////////////////////////////////
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSNT)))
                                        {
                                            commands.AddCommand(new NFeDetImpostoCofinsCofinsNtCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSNT);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        else
                                            /////////////////////////////////////
                                            //    Tributação COFINS OutrA
                                            /////////////////////////////////////
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSOutrA)))
                                        {
                                            commands.AddCommand(new NFeDetImpostoCofinsCofinsOutrACommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSOutrA);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        else
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSOutrB)))
                                        {
                                            commands.AddCommand(new NFeDetImpostoCofinsCofinsOutrBCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSOutrB);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        commands.AddCommand(new NFeDetImpostoCofinsFooterCommand(null));
                                    }

                                    /////////////////////////////////////
                                    // COFINS Tributos - NFeDetImpostoCOFINSST
                                    /////////////////////////////////////
                                    // COFINS - ST
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSSTA)))
                                    {
                                        // COFINS ST, like PIS ST, lies outside its group's header
                                        // and footer, and at most one of STA or STB is taken.
                                        commands.AddCommand(new NFeDetImpostoCofinsStACommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSSTA);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }
                                    else
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSSTB)))
                                    {
                                        commands.AddCommand(new NFeDetImpostoCofinsStBCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSSTB);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }
                                    /////////////////////////////////////
                                    // ICMSUFDest
                                    /////////////////////////////////////
                                    //       vBCUFDest
                                    /////////////////////////////////////
                                    //       pFCPUFDest
                                    /////////////////////////////////////
                                    //       pICMSUFDest
                                    /////////////////////////////////////
                                    //       pICMSInter
                                    /////////////////////////////////////
                                    //       pICMSInterPart
                                    /////////////////////////////////////
                                    //       vFCPUFDest
                                    /////////////////////////////////////
                                    //       vICMSUFDest
                                    /////////////////////////////////////
                                    //       vICMSUFRemet
                                    // ICMSUFDest
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSUFDest)))
                                    {
                                        // ICMSUFDest
                                        commands.AddCommand(new NFeDetImpostoICMSUFDestCommand(txtLine));
                                        // ICMSUFDest is a single record per item, taken after
                                        // COFINS ST and before the IS group.
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoICMSUFDest);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }

                                    /////////////////////////////////////
                                    // Tributação do IS - Imposto Seletivo
                                    /////////////////////////////////////
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIS)))
                                    {
                                        // Imposto Seletivo
                                        commands.AddCommand(new NFeDetImpostoISHeaderCommand(txtLine));
                                        // The IS header is built from the IS line itself, unlike
                                        // the PIS and COFINS headers, which are built with null.
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIS);
                                        txtLine = Engine.ReadLineWithCont(txtReader);

                                        // txtLineIS stays string.Empty unless an ISAliq line
                                        // follows the IS header. The footer is built from its
                                        // final value, so it receives the ISAliq line's text,
                                        // never the header's.
                                        string txtLineIS = string.Empty;

                                        // Tributação Normal
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoISAliq)))
                                        {
                                            commands.AddCommand(new NFeDetImpostoISMiddleCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoISAliq);
                                            // The ISAliq line is saved before the read moves on,
                                            // because the footer is built only after the optional
                                            // ISTrib record.
                                            txtLineIS = txtLine;
                                            txtLine = Engine.ReadLineWithCont(txtReader);

                                            // ISTrib is only tried after an ISAliq record. Without
                                            // one, the IS group holds just the header and footer.
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoISTrib)))
                                            {
                                                // Tributação do IS
                                                commands.AddCommand(new NFeDetImpostoISTribCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoISTrib);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }
                                        }

                                        // Imposto Seletivo Footer
                                        commands.AddCommand(new NFeDetImpostoISFooterCommand(txtLineIS));
                                    }

                                    /////////////////////////////////////
                                    // IBSCBS - Imposto sobre Bens e Serviços - Reforma Tributária
                                    /////////////////////////////////////
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBS)))
                                    {
                                        // IBSCBS Header - 6
                                        commands.AddCommand(new NFeDetImpostoIBSCBSHeaderCommand(txtLine));
                                        // The IBSCBS block takes one of four alternatives:
                                        // gIBSCBS, the mono group, gTransfCred or gAjusteCompet.
                                        // Then come the optional gTribSN and gEstornoCred, then
                                        // either gCredPresOper or gCredPresIBSZFM, and the block
                                        // always closes with NFeDetImpostoIBSCBSFooterCommand.
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBS);
                                        txtLine = Engine.ReadLineWithCont(txtReader);

                                        // IBSCBS Normal - 6.1
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgIBSCBS)))
                                        {
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgIBSCBSCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgIBSCBS);
                                            // Inside gIBSCBS the records follow a fixed order: the
                                            // gIBSUF group, the gIBSMun group, vIBS, the gCBS
                                            // group, gTribRegular and gTribCompraGov, then a
                                            // footer built with null. A record met out of this
                                            // order is not consumed here.
                                            txtLine = Engine.ReadLineWithCont(txtReader);

                                            // IBS - 6.1.1
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUF)))
                                            {
                                                // IBS/UF - 6.1.2
                                                commands.AddCommand(new NFeDetImpostogIBSCBSgIBSUFCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUF);
                                                // The gIBSUF line is saved for its footer, which is
                                                // built after the optional gDif, gDevTrib and gRed
                                                // records, tried in that order.
                                                string txtLineGIbs = txtLine;
                                                txtLine = Engine.ReadLineWithCont(txtReader);

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgDif)))
                                                {
                                                    // IBS/UF - 6.1.2
                                                    commands.AddCommand(new NFeDetImpostogIBSCBSgIBSUFgDifCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgDif);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgDevTrib)))
                                                {
                                                    // IBS/UF - 6.1.2
                                                    commands.AddCommand(new NFeDetImpostoIBSCBSgIBSUFgDevTribCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgDevTrib);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgRed)))
                                                {
                                                    // IBS/UF - 6.1.2
                                                    commands.AddCommand(new NFeDetImpostogIBSCBSgIBSUFgRedCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSUFgRed);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                // The footer uses the saved gIBSUF line rather than
                                                // the current one.
                                                commands.AddCommand(new NFeDetImpostogIBSCBSgIBSUFFooterCommand(txtLineGIbs));
                                            }

                                            // IBS - 6.1.3
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMun)))
                                            {
                                                // IBS/Mun - 6.1.4
                                                commands.AddCommand(new NFeDetImpostogIBSCBSgIBSMunCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMun);
                                                // The gIBSMun group follows the gIBSUF pattern: the
                                                // saved line, optional gDif, gDevTrib and gRed
                                                // records, then a footer built from the saved line.
                                                string txtLineGIbsMun = txtLine;
                                                txtLine = Engine.ReadLineWithCont(txtReader);

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungDif)))
                                                {
                                                    // IBS/Mun - 6.1.5
                                                    commands.AddCommand(new NFeDetImpostogIBSCBSgIBSMungDifCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungDif);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungDevTrib)))
                                                {
                                                    // IBS/Mun - 6.1.6
                                                    commands.AddCommand(new NFeDetImpostogIBSCBSgIBSMungDevTribCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungDevTrib);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungRed)))
                                                {
                                                    // IBS/Mun - 6.1.8
                                                    commands.AddCommand(new NFeDetImpostogIBSCBSgIBSMungRedCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSMungRed);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                commands.AddCommand(new NFeDetImpostogIBSCBSgIBSMunFooterCommand(txtLineGIbsMun));
                                            }

                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSvIBS)))
                                            {
                                                // Valor do IBS
                                                commands.AddCommand(new NFeDetImpostogIBSCBSvIBSCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSvIBS);
                                                // vIBS is a single optional value record between the
                                                // gIBSMun and gCBS groups.
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgCBS)))
                                            {
                                                // CBS - 6.1.17
                                                commands.AddCommand(new NFeDetImpostogIBSCBSgCBSCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgCBS);
                                                // The gCBS group adds a fourth optional record,
                                                // gALCZFMCBS, after gDif, gDevTrib and gRed. Its
                                                // footer is again built from the saved opening line.
                                                string txtLineGCBS = txtLine;
                                                txtLine = Engine.ReadLineWithCont(txtReader);

                                                // CBS - 6.1.18
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgCBSgDif)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSCBSgCBSgDifCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgCBSgDif);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                // CBS - 6.1.19
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgCBSgDevTrib)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSCBSgCBSgDevTribCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgCBSgDevTrib);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                // CBS - 6.1.20
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgCBSgRed)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSCBSgCBSgRedCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgCBSgRed);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                // CBS - 6.1.27
                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NFeDetImpostogIBSCBSgCBSgALCZFMCBS)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSCBSgCBSgALCZFMCBSCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NFeDetImpostogIBSCBSgCBSgALCZFMCBS);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }
                                                commands.AddCommand(new NFeDetImpostogIBSCBSgCBSFooterCommand(txtLineGCBS));
                                            }

                                            // Tributação Regular
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular)))
                                            {
                                                // gTribRegular is a single optional record that
                                                // comes after the gCBS group.
                                                commands.AddCommand(new NFeDetImpostogIBSCBSgTribRegularCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribRegular);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribCompraGov)))
                                            {
                                                // Compra Governamental - 6.1.24
                                                commands.AddCommand(new CTe400.Send.CTeImpGIBSCBSgTribCompraGovCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgTribCompraGov);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            // This closes the gIBSCBS alternative, and the mono,
                                            // gTransfCred and gAjusteCompet alternatives below are
                                            // skipped once this branch has run.
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgIBSCBSFooterCommand(null));
                                        }
                                        // IBSCBS MONOFASICO - 6.2
                                        else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgIBSCBSMono)))
                                        {
                                            // The mono header is built with null, and no command
                                            // is built from the mono line itself. Its text is kept
                                            // only for the mono footer, while its prefix is still
                                            // registered as context.
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgIBSCBSMonoHeaderCommand(null));

                                            // IBSCBS MONOFASICO - 6.2
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgIBSCBSMono);
                                            string txtLineGIbsCbsMono = txtLine;
                                            txtLine = Engine.ReadLineWithCont(txtReader);

                                            // IBSCBS MONOFASICO - 6.2.1
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgMonoPadrao)))
                                            {
                                                // The Padrao, Reten, Ret and Dif records are each
                                                // optional, tried in that order, and taken at most
                                                // once.
                                                commands.AddCommand(new NFeDetImpostoIBSCBSgMonoPadraoCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgMonoPadrao);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            // IBSCBS MONOFASICO - 6.2.3
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgMonoReten)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIBSCBSgMonoRetenCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgMonoReten);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            // IBSCBS MONOFASICO - 6.2.6
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgMonoRet)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIBSCBSgMonoRetCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgMonoRet);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            // IBSCBS MONOFASICO - 6.2.9
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgMonoDif)))
                                            {
                                                commands.AddCommand(new NFeDetImpostoIBSCBSgMonoDifCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgMonoDif);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            // IBSCBS MONOFASICO - 6.2.22
                                            // IBSMonoAdRem
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRem)))
                                            {
                                                // IBS AdRem and IBS AdValorem are alternatives, and
                                                // the else-if below is tried only when no IBS AdRem
                                                // line is present. Each opens with a header built
                                                // with null, takes optional Padrao, Reten, Ret and
                                                // BioDiferenca records in that order, and closes
                                                // with a footer built with null.
                                                commands.AddCommand(new NFeDetImpostogIBSMonoAdRemHeaderCommand(null));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRem);
                                                txtLine = Engine.ReadLineWithCont(txtReader);

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoPadrao)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSMonoAdRemgMonoPadraoCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoPadrao);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoReten)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSMonoAdRemgMonoRetenCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoReten);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoRet)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSMonoAdRemgMonoRetCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgMonoRet);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgpBioDiferenca)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSMonoAdRemgpBioDiferencaCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdRemgpBioDiferenca);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                commands.AddCommand(new NFeDetImpostogIBSMonoAdRemFooterCommand(null));
                                            }

                                            // IBSCBS MONOFASICO - 6.2.29
                                            // IBSMonoAdVal
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdValorem)))
                                            {
                                                commands.AddCommand(new NFeDetImpostogIBSMonoAdValoremHeaderCommand(null));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdValorem);
                                                txtLine = Engine.ReadLineWithCont(txtReader);

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdValoremgMonoPadrao)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSMonoAdValoremgMonoPadraoCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdValoremgMonoPadrao);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdValoremgMonoReten)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSMonoAdValoremgMonoRetenCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdValoremgMonoReten);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdValoremgMonoRet)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSMonoAdValoremgMonoRetCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdValoremgMonoRet);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdValoremgpBioDiferenca)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogIBSMonoAdValoremgpBioDiferencaCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSMonoAdValoremgpBioDiferenca);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                commands.AddCommand(new NFeDetImpostogIBSMonoAdValoremFooterCommand(null));
                                            }

                                            // IBSCBS MONOFASICO - 6.2.30
                                            // CBSMonoAdRem
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRem)))
                                            {
                                                // CBS AdRem and CBS AdValorem follow the same layout
                                                // as the IBS pair above and are likewise
                                                // alternatives. They are tried after the IBS pair,
                                                // whichever of those ran.
                                                commands.AddCommand(new NFeDetImpostogCBSMonoAdRemHeaderCommand(null));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRem);
                                                txtLine = Engine.ReadLineWithCont(txtReader);

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgMonoPadrao)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogCBSMonoAdRemgMonoPadraoCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgMonoPadrao);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgMonoReten)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogCBSMonoAdRemgMonoRetenCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgMonoReten);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCBSMonoAdRemgMonoRet)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostoCBSMonoAdRemgMonoRetCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoCBSMonoAdRemgMonoRet);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgpBioDiferenca)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogCBSMonoAdRemgpBioDiferencaCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgpBioDiferenca);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                commands.AddCommand(new NFeDetImpostogCBSMonoAdRemFooterCommand(null));
                                            }

                                            // IBSCBS MONOFASICO - 6.2.33
                                            // CBSMonoAdVal
                                            else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValorem)))
                                            {
                                                commands.AddCommand(new NFeDetImpostogCBSMonoAdValoremHeaderCommand(null));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValorem);
                                                txtLine = Engine.ReadLineWithCont(txtReader);

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoPadrao)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogCBSMonoAdValoremgMonoPadraoCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoPadrao);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoReten)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogCBSMonoAdValoremgMonoRetenCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoReten);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoRet)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogCBSMonoAdValoremgMonoRetCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoRet);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgpBioDiferenca)))
                                                {
                                                    commands.AddCommand(new NFeDetImpostogCBSMonoAdValoremgpBioDiferencaCommand(txtLine));
                                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgpBioDiferenca);
                                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                                }

                                                commands.AddCommand(new NFeDetImpostogCBSMonoAdValoremFooterCommand(null));
                                            }

                                            // IBSCBS MONOFASICO - 6.2
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgIBSCBSMonoFooterCommand(txtLineGIbsCbsMono));
                                        }
                                        // TRANSF - 7.1
                                        else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgTransfCred)))
                                        {
                                            // Transf - 7.1
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgTransfCredCommand(txtLine));
                                            // gTransfCred is a single record, taken only when the
                                            // block does not start with gIBSCBS or the mono group.
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgTransfCred);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        // AJUSTE - 7.2
                                        else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgAjusteCompet)))
                                        {
                                            // Ajuste de competencia - 7.2
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgAjusteCompetCommand(txtLine));
                                            // gAjusteCompet is the last alternative and is also a
                                            // single record.
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgAjusteCompet);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }

                                        // 8.A
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgTribSN)))
                                        {
                                            // Informações específicas do Simples Nacional 8.1
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgTribSNHeaderCommand(txtLine));
                                            // The gTribSN group can follow any of the alternatives
                                            // above. Its header is built from the line, its IBS
                                            // and CBS records are optional and taken in that
                                            // order, and its footer has no line.
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgTribSN);
                                            txtLine = Engine.ReadLineWithCont(txtReader);

                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgTribSNgIBSSN)))
                                            {
                                                // IBS/SN - 8.1.1
                                                commands.AddCommand(new NFeDetImpostoIBSCBSgTribSNgIBSSNCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgTribSNgIBSSN);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgTribSNgCBSSN)))
                                            {
                                                // CBS/SN - 8.1.2
                                                commands.AddCommand(new NFeDetImpostoIBSCBSgTribSNgCBSSNCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgTribSNgCBSSN);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            commands.AddCommand(new NFeDetImpostoIBSCBSgTribSNFooterCommand(null));
                                        }

                                        // 9
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgEstornoCred)))
                                        {
                                            // Estorno de credito - 9
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgEstornoCredCommand(txtLine));
                                            // gEstornoCred is a single optional record, tried
                                            // after gTribSN.
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgEstornoCred);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }

                                        // 10
                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgCredPresOper)))
                                        {
                                            // Crédito presumido na operação - 10
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgCredPresOperCommand(txtLine));
                                            // gCredPresOper opens a group with optional
                                            // gIBSCredPres and gCBSCredPres records, taken in that
                                            // order.
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgCredPresOper);
                                            txtLine = Engine.ReadLineWithCont(txtReader);

                                            // Inf específica do IBS 10.1
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSCredPres)))
                                            {
                                                // Crédito presumido 10.1.1
                                                commands.AddCommand(new NFeDetImpostogIBSCBSgIBSCredPresCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgIBSCredPres);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            // Inf específica do CBS 10.2
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgCBSCredPres)))
                                            {
                                                // Crédito presumido 10.2.1
                                                commands.AddCommand(new NFeDetImpostogIBSCBSgCBSCredPresCommand(txtLine));
                                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostogIBSCBSgCBSCredPres);
                                                txtLine = Engine.ReadLineWithCont(txtReader);
                                            }

                                            // This footer is built from the current line, which at
                                            // this point is the first record after the group, or
                                            // null at the end of input.
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgCredPresOperFooterCommand(txtLine));
                                        }
                                        else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgCredPresIBSZFM)))
                                        {
                                            // Crédito presumido IBS ZFM
                                            commands.AddCommand(new NFeDetImpostoIBSCBSgCredPresIBSZFMCommand(txtLine));
                                            // gCredPresIBSZFM is taken only when gCredPresOper is
                                            // absent.
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoIBSCBSgCredPresIBSZFM);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        // This closes the IBSCBS block, whichever alternatives it
                                        // held.
                                        commands.AddCommand(new NFeDetImpostoIBSCBSFooterCommand(null));
                                    }
                                    // This closes the tax block opened by the isTribute test. The
                                    // records below are tried whether or not that block was
                                    // opened.
                                    commands.AddCommand(new NFeDetImpostoFooterCommand(null));
                                }


                                /////////////////////////////////////////
                                // Detal - NFeDetImpostoDevol
                                /////////////////////////////////////////

                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoDevol)))
                                {
                                    // The NotaDetImpostoDevol group sits outside the tax block: a
                                    // header from the line, an optional DevolIPI record, then a
                                    // footer built with null.
                                    commands.AddCommand(new NFeDetImpostoDevolHeaderCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoDevol);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoDevolIPI)))
                                    {
                                        commands.AddCommand(new NFeDetImpostoDevolIPICommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetImpostoDevolIPI);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }
                                    commands.AddCommand(new NFeDetImpostoDevolFooterCommand(null));
                                }

                                /////////////////////////////////////////
                                // Detal Fim - NFeDetFooter
                                /////////////////////////////////////////

                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetFooter)))
                                {
                                    // The NotaDetFooter line becomes an NfeInfAdProdCommand rather
                                    // than closing the item. It is also one of the two prefixes
                                    // that keep the item loop running, so an item may begin
                                    // directly with it.
                                    commands.AddCommand(new NfeInfAdProdCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetFooter);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Observações do item - NFeItemObsHeader
                                /////////////////////////////////////////
                                if ((txtLine != null) && ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaObsItemObsCont)) ||
                                    (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaObsItemObsFisco))))
                                {
                                    // Observações Header
                                    commands.AddCommand(new NFeObsItemHeaderCommand(txtLine));

                                    // Observações Cont
                                    if (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaObsItemObsCont))
                                    {
                                        // The ObsItem header is built from whichever of the two
                                        // lines came first. ObsCont and ObsFisco are each optional
                                        // and taken in that order, and the footer is built from
                                        // the line after them.
                                        commands.AddCommand(new NFeObsItemObsContCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaObsItemObsCont);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }

                                    // Observações Fisco
                                    if (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaObsItemObsFisco))
                                    {
                                        commands.AddCommand(new NFeObsItemObsFiscoCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaObsItemObsFisco);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }

                                    // Observações Footer
                                    commands.AddCommand(new NFeObsItemFooterCommand(txtLine));
                                }

                                /////////////////////////////////////////
                                // Informações detalhadas do produto - NFeDetvItem
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetvItem)))
                                {
                                    // A vItem record, then a DFeReferenciado record, may each
                                    // follow once per item, in that order, after the item
                                    // observations.
                                    commands.AddCommand(new NFeDetvItemCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetvItem);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Documento Fiscal Referenciado - NFeDFeReferenciado
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDFeReferenciado)))
                                {
                                    commands.AddCommand(new NFeDFeReferenciadoCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDFeReferenciado);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Detal - NFeDetFooter
                                /////////////////////////////////////////

                                commands.AddCommand(new NFeDetFooterCommand(txtLine));

                                // count4 is raised once per item, after its footer, so the limit
                                // check runs after the 991st item has been fully queued.
                                count4++;
                                if (limitDet < count4)
                                {
                                    // The error is tagged <det> with the NotaDet context,
                                    // whichever line actually started that item.
                                    Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                        JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDet, "<det>", "",
                                        string.Format(ChainsConstants.msgLimitLoop, limitDet.ToString())));
                                }
                            }
                            #endregion

                            /////////////////////////////////////////
                            // Totais da Nota - NFeTotalHeader
                            /////////////////////////////////////////
                            if ((txtLine != null) && ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotal)) || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIcmsTotal))))
                            {
                                // The totals group opens on either NotaTotal or
                                // NotaTotalIcmsTotal, and its header has no line. The sub-records
                                // follow a fixed order: Total, IcmsTotal, ISSQNtot, RetTrib,
                                // ISTot, the IBSCBSTot group and vNFTot, before the footer.
                                commands.AddCommand(new NFeTotalHeaderCommand(null));
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotal)))
                                {
                                    // When the NotaTotal line opens the group, it is consumed as
                                    // its own command. A group opened by IcmsTotal skips this
                                    // step.
                                    commands.AddCommand(new NFeTotalCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotal);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Totais da Nota - NFeIcmsTotal
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIcmsTotal)))
                                {
                                    commands.AddCommand(new NFeTotalIcmsCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIcmsTotal);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Totais da Nota - NFeISSQNTotal
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalISSQNtot)))
                                {
                                    // ISSQNtot, RetTrib and ISTot are each single optional totals
                                    // records, taken in that order.
                                    commands.AddCommand(new NFeTotalISSQNtotCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalISSQNtot);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Totais da Nota - NFeRetTribTotal
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalRetTrib)))
                                {
                                    commands.AddCommand(new NFeTotalRetTribTotCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalRetTrib);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Totais da Nota - NFeISTotal
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalISTot)))
                                {
                                    commands.AddCommand(new NFeTotalISTotCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalISTot);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Totais da Nota - NFeIBSCBSTotal
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTot)))
                                {
                                    // IBSCBS Header - 6
                                    commands.AddCommand(new NFeTotalIBSCBSTotHeaderCommand(txtLine));
                                    // The IBSCBSTot header is built from its line. The group then
                                    // takes an optional gIBS subgroup, then gCBS, gMono,
                                    // gEstornoCred and gTribSN, each optional and in that order,
                                    // then a footer with no line.
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTot);
                                    txtLine = Engine.ReadLineWithCont(txtReader);

                                    // IBSCBS Normal - 6.1
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgIBS)))
                                    {
                                        commands.AddCommand(new NFeTotalIBSCBSTotgIBSHeaderCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgIBS);
                                        // The gIBS line is saved so that its footer, queued after
                                        // the optional gIBSUF and gIBSMun records, is built from
                                        // it.
                                        string txtLineGIbs = txtLine;
                                        txtLine = Engine.ReadLineWithCont(txtReader);

                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgIBSgIBSUF)))
                                        {
                                            // IBS/UF
                                            commands.AddCommand(new NFeTotalIBSCBSTotgIBSgIBSUFCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgIBSgIBSUF);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }

                                        if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgIBSgIBSMun)))
                                        {
                                            // IBS/Mun
                                            commands.AddCommand(new NFeTotalIBSCBSTotgIBSgIBSMunCommand(txtLine));
                                            Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgIBSgIBSMun);
                                            txtLine = Engine.ReadLineWithCont(txtReader);
                                        }
                                        commands.AddCommand(new NFeTotalIBSCBSTotgIBSFooterCommand(txtLineGIbs));
                                    }


                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgCBS)))
                                    {
                                        // CBS
                                        commands.AddCommand(new NFeTotalIBSCBSTotgCBSCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgCBS);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }

                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgMono)))
                                    {
                                        commands.AddCommand(new NFeTotalIBSCBSTotgMonoCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgMono);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }

                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgEstornoCred)))
                                    {
                                        commands.AddCommand(new NFeTotalIBSCBSTotgEstornoCredCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgEstornoCred);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }

                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgTribSN)))
                                    {
                                        commands.AddCommand(new NFeTotalIBSCBSTotgTribSNCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalIBSCBSTotgTribSN);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }


                                    commands.AddCommand(new NFeTotalIBSCBSTotFooterCommand(null));
                                }

                                /////////////////////////////////////////
                                // Totais da Nota - vNFTot
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalvNFTot)))
                                {
                                    // vNFTot is the last totals record before the footer.
                                    commands.AddCommand(new NFeTotalvNFTotCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTotalvNFTot);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                // The totals footer is queued however many sub-records were
                                // present.
                                commands.AddCommand(new NFeTotalFooterCommand(null));
                            }
                            #region Transportador da NFe - NFeTransporta
                            /////////////////////////////////////////
                            // Cabecalho Transportador da NFe - NFeTransporta
                            /////////////////////////////////////////

                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTransp)))
                            {
                                /////////////////////////////////////////
                                // Modalidade Frete da NFe - NFeTranspModFrete
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspModFrete)))
                                {
                                    // The transport header is queued only when the first line of
                                    // the section is ModFrete. NFeTranspFooterCommand at the end
                                    // is queued whenever the section was entered through the
                                    // NotaTransp prefix.
                                    commands.AddCommand(new NFeTranspHeaderCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspModFrete);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Dados do Transportador da NFe - NFeDadosTransporta
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspTransporta)))
                                {
                                    // Transporta and RetTransp are each optional, taken at most
                                    // once, and in that order.
                                    commands.AddCommand(new NFeTranspTransportaCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspTransporta);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Dados do Retorno Transporte - NFeRetTransporte
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspRetTransp)))
                                {
                                    commands.AddCommand(new NFeTranspRetTranspCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspRetTransp);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Dados do Veiculo da NFe - NFeTranspVeic
                                // Dados do Reboque da NFe - NFeTranspReboque
                                /////////////////////////////////////////
                                if ((txtLine != null) && ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVeicTransp)) || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspReboque))))
                                {
                                    // The VeicTransp and Reboque records form one alternative, and
                                    // Vagao and Balsa are the others, so only one of the three
                                    // kinds is taken per note.
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVeicTransp)))
                                    {
                                        commands.AddCommand(new NFeTranspVeicTranspCommand(txtLine, "<veicTransp>"));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVeicTransp);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }

                                    int count = 0;
                                    // With limit at 5, five Reboque records pass and the sixth
                                    // raises the limit error. The count covers only the
                                    // consecutive trailer records after the optional VeicTransp
                                    // record.
                                    int limit = 5;
                                    while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspReboque)))
                                    {
                                        commands.AddCommand(new NFeTranspReboqueCommand(txtLine, "<reboque>"));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspReboque);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        count++;
                                        if (limit < count)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspReboque, "<reboque>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limit.ToString())));
                                        }
                                    }
                                }

                                /////////////////////////////////////////
                                // Informação do Vagão(apenas para transporte de Vagões) - NFeTranspVagao
                                // Informação de Balsa(apenas para transporte por Balsa) - NFeTranspBalsa
                                /////////////////////////////////////////
                                else if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVagao)))
                                {
                                    // A single Vagao record is taken only when no VeicTransp or
                                    // Reboque line came first.
                                    commands.AddCommand(new NFeTranspVagaoCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVagao);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }
                                else
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspBalsa)))
                                {
                                    // A single Balsa record is the last alternative.
                                    commands.AddCommand(new NFeTranspBalsaCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspBalsa);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Dados dos Volumes da NFe - NFeTranspVol
                                /////////////////////////////////////////
                                int limitVol = 5000;
                                // count2 counts volumes across the whole transport section, while
                                // countLacres below restarts for each volume.
                                int count2 = 0;
                                int limitLacres = 5000;
                                // Each volume is one Vol line, its Lacres lines and a footer, so
                                // seals always belong to the volume that most closely precedes
                                // them.
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVol)))
                                {
                                    commands.AddCommand(new NFeTranspVolHeaderCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVol);
                                    txtLine = Engine.ReadLineWithCont(txtReader);

                                    /////////////////////////////////////////
                                    // Lacres dos Volumes da NFe - NFeTranspVolLacres
                                    /////////////////////////////////////////
                                    int countLacres = 0;
                                    while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVolLacres)))
                                    {
                                        commands.AddCommand(new NFeTranspVolLacresCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVolLacres);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                        countLacres++;

                                        if (limitVol < countLacres)
                                        {
                                            Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                                JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVolLacres, "<lacre>", "",
                                                string.Format(ChainsConstants.msgLimitLoop, limitLacres.ToString())));
                                        }
                                    }
                                    // The volume count is raised after the volume's seals are
                                    // consumed. The 5001st volume raises the limit error just
                                    // before its footer is queued.
                                    count2++;
                                    if (limitVol < count2)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaTranspVol, "<vol>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitVol.ToString())));
                                    }
                                    // Each volume gets its own footer, built with null.
                                    commands.AddCommand(new NFeTranspVolFooterCommand(null));
                                }
                                // The transport footer closes the section even when only the
                                // NotaTransp prefix matched and no inner record did.
                                commands.AddCommand(new NFeTranspFooterCommand(null));
                            }


                            #endregion

                            #region Cobrança da NFe - NFeCobr

                            // A line can start with both prefixes only if one of them extends the
                            // other. The NotaPag exclusion routes such lines to the payment
                            // section below instead of opening a billing group.
                            if ((txtLine != null) && ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCobr) && (!txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaPag)))))
                            {
                                /////////////////////////////////////////
                                // Fatura da NFe - NFeCobrFat
                                /////////////////////////////////////////
                                commands.AddCommand(new NFeCobrHeaderCommand(null));
                                // The Fat record is optional and, when present, comes before the
                                // duplicates. The billing header with no line is queued before it
                                // either way.
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCobrFat)))
                                {
                                    commands.AddCommand(new NFeCobrFatCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCobrFat);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                // Up to 120 Dup records pass, and the 121st raises the limit
                                // error.
                                int limitDup = 120;
                                int count2 = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCobrDup)))
                                {
                                    /////////////////////////////////////////
                                    // Duplicata da NFe - NFeCobrDup
                                    /////////////////////////////////////////
                                    commands.AddCommand(new NFeCobrDupCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCobrDup);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    count2++;
                                    if (limitDup < count2)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCobrDup, "<dup>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitDup.ToString())));
                                    }
                                }
                                // The billing footer is built with null and closes the group even
                                // when neither a Fat nor a Dup record followed.
                                commands.AddCommand(new NFeCobrFooterCommand(null));
                            }

                            #endregion

                            #region Pagamento da NFe - NFePag
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaPag)))
                            {
                                // The NotaPag line is consumed without a command of its own. Its
                                // text is kept and passed to the footer, while the header is built
                                // with null.
                                String pag = txtLine;
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaPag);
                                txtLine = Engine.ReadLineWithCont(txtReader);

                                /////////////////////////////////////////
                                // Pagamento da NFe - NFePagHeader
                                /////////////////////////////////////////
                                commands.AddCommand(new NFePagHeaderCommand(null));

                                // With limitDetPag at 100, the 101st detPag raises the limit
                                // error. That error uses the NotaPag prefix as its context field
                                // rather than NotaDetPag.
                                int limitDetPag = 100;
                                int count2 = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetPag)))
                                {
                                    /////////////////////////////////////////
                                    // Detalhamento do Pagamento - NFeDetPag
                                    /////////////////////////////////////////
                                    commands.AddCommand(new NFeDetPagHeaderCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaDetPag);
                                    txtLine = Engine.ReadLineWithCont(txtReader);

                                    // Each detPag may carry one optional card record, and every
                                    // detPag is closed by its own footer before the next one is
                                    // tried.
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaPagCard)))
                                    {
                                        /////////////////////////////////////////
                                        // Informações do Cartão - NFePagCard
                                        /////////////////////////////////////////
                                        commands.AddCommand(new NFePagCardCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaPagCard);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }
                                    commands.AddCommand(new NFeDetPagFooterCommand(null));
                                    count2++;
                                    if (limitDetPag < count2)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaPag, "<detPag>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitDetPag.ToString())));
                                    }
                                }
                                // The payment footer receives the saved NotaPag line, so it is
                                // built from the record that opened the section.
                                commands.AddCommand(new NFePagFooterCommand(pag));
                            }
                            #endregion

                            #region Informações de Intermediadores - infIntermed
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfIntermed)))
                            {
                                // A single infIntermed record is optional and taken at most once.
                                commands.AddCommand(new NFeInfIntermedHeaderCommand(txtLine));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfIntermed);
                                txtLine = Engine.ReadLineWithCont(txtReader);
                            }
                            #endregion

                            #region Informações do grupo de Pagamentos Vinculados à Exportação - gPgtoVinc
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaGPgtoVincGPgto)))
                            {
                                // The gPgtoVinc header is built with null, and the records are
                                // consumed only by the loop. The 100th record raises the limit
                                // error, since limitGPgto is 99.
                                commands.AddCommand(new NFegPgtoVincHeaderCommand(null));

                                int limitGPgto = 99;
                                int count = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaGPgtoVincGPgto)))
                                {
                                    commands.AddCommand(new NFegPgtoVincgPgtoCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaGPgtoVincGPgto);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    count++;
                                    if (limitGPgto < count)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaGPgtoVincGPgto, "<pgto>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitGPgto.ToString())));
                                    }
                                }
                                commands.AddCommand(new NFegPgtoVincFooterCommand(null));
                            }
                            #endregion

                            #region Informações Adicionais da NFe - NFeInfAdic
                            /////////////////////////////////////////
                            // Informações Adicionais da NFe - NFeInfAdic
                            /////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdic)))
                            {
                                // Up to three repeatable kinds follow the InfAdic line, in this
                                // order: ObsCont, ObsFisco and ProcRef. With limits of 10, 10 and
                                // 100, the 11th ObsCont, the 11th ObsFisco or the 101st ProcRef
                                // raises the limit error.
                                commands.AddCommand(new NFeInfAdicHeaderCommand(txtLine));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdic);
                                txtLine = Engine.ReadLineWithCont(txtReader);
                                int limitObsCont = 10;
                                int count = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdicObsCont)))
                                {
                                    /////////////////////////////////////////
                                    // Campo de uso livre do contribuinte - NFeInfAdicObsCont
                                    /////////////////////////////////////////
                                    commands.AddCommand(new NFeInfAdicObsContCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdicObsCont);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    count++;
                                    if (limitObsCont < count)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdicObsCont, "<obsCont>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitObsCont.ToString())));
                                    }
                                }
                                int limitObsFisco = 10;
                                // count is reset rather than redeclared, so each of the three
                                // loops has its own allowance.
                                count = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdicObsFisco)))
                                {
                                    /////////////////////////////////////////
                                    // Campo de uso livre do fisco - NFeInfAdicObsFisco
                                    /////////////////////////////////////////
                                    commands.AddCommand(new NFeInfAdicObsFiscoCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdicObsFisco);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    count++;
                                    if (limitObsFisco < count)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdicObsFisco, "<ObsFisco>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitObsFisco.ToString())));
                                    }
                                }
                                int limitProcRefs = 100;
                                count = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdicProcRef)))
                                {
                                    /////////////////////////////////////////
                                    // Informações de Processo Referenciado - NFeInfAdicProcRef
                                    /////////////////////////////////////////
                                    commands.AddCommand(new NFeInfAdicProcRefCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdicProcRef);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    count++;
                                    if (limitProcRefs < count)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfAdicProcRef, "<procRef>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitProcRefs.ToString())));
                                    }
                                }
                                /////////////////////////////////////////
                                // Fim - NFeInfAdicFooter
                                /////////////////////////////////////////
                                commands.AddCommand(new NFeInfAdicFooterCommand(null));
                            }
                            #endregion

                            #region Informações de Comércio Exterior da NFe - NFeExporta
                            /////////////////////////////////////////
                            // Informações de Comércio Exterior da NFe - NFeExporta
                            /////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaExporta)))
                            {
                                // Exporta and Compra are each single optional records, taken in
                                // that order before the Cana group.
                                commands.AddCommand(new NFeExportaCommand(txtLine));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaExporta);
                                txtLine = Engine.ReadLineWithCont(txtReader);
                            }
                            #endregion

                            #region Informações de Compras Governamentais - NFeCompra
                            /////////////////////////////////////////
                            // Informações de Compras Governamentais - NFeCompra
                            /////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCompra)))
                            {
                                commands.AddCommand(new NFeCompraCommand(txtLine));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCompra);
                                txtLine = Engine.ReadLineWithCont(txtReader);
                            }
                            #endregion

                            #region Informações de Comércio Cana - NFeCana
                            /////////////////////////////////////////
                            // Informações de Comércio Cana - NFeCana
                            /////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCana)))
                            {
                                // The Cana line is kept along with the engine's line number at
                                // that point, because the header, the middle and the footer are
                                // all built from it. The middle and footer are built after other
                                // records have been read.
                                String cana = txtLine;
                                int lineNumber = Engine.NumberLine;
                                commands.AddCommand(new NFeCanaHeaderCommand(cana));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCana);
                                txtLine = Engine.ReadLineWithCont(txtReader);

                                // With limitForDia at 31, 31 daily records pass and the 32nd
                                // raises the limit error.
                                int limitForDia = 31;
                                int count5 = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCanaForDia)))
                                {
                                    commands.AddCommand(new NFeCanaForDiaCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCanaForDia);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    count5++;
                                    if (limitForDia < count5)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCanaForDia, "<forDia>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitForDia.ToString())));
                                    }
                                }

                                int lineNumberMiddle = Engine.NumberLine;
                                // The Cana line's number is swapped in only while the middle
                                // command is built, and then the reading position is restored.
                                Engine.NumberLine = lineNumber;
                                commands.AddCommand(new NFeCanaMiddleCommand(cana));
                                Engine.NumberLine = lineNumberMiddle;

                                // Up to 10 Deduc records pass, and the 11th raises the limit
                                // error.
                                int limitDeduc = 10;
                                int countDeduc = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCanaDeduc)))
                                {
                                    commands.AddCommand(new NFeCanaDeducCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCanaDeduc);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    countDeduc++;
                                    if (limitDeduc < countDeduc)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaCanaDeduc, "<deduc>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitDeduc.ToString())));
                                    }
                                }

                                lineNumberMiddle = Engine.NumberLine;
                                // The same swap is repeated for the footer, so all three Cana
                                // commands are built under the Cana line's number.
                                Engine.NumberLine = lineNumber;
                                commands.AddCommand(new NFeCanaFooterCommand(cana));
                                Engine.NumberLine = lineNumberMiddle;
                            }
                            #endregion

                            #region Informações do Responsável Técnico - NFeInfRespTec
                            /////////////////////////////////////////
                            // Informações do Responsável Técnico - NFeInfRespTec
                            /////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfRespTec)))
                            {
                                // InfRespTec is taken once, after the Cana group and before the
                                // Agropecuario group.
                                commands.AddCommand(new NFeInfRespTecCommand(txtLine));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaInfRespTec);
                                txtLine = Engine.ReadLineWithCont(txtReader);
                            }
                            #endregion


                            #region NFe - Normal

                            #region GuiaTransito
                            // The Agropecuario group opens on either a Defensivo or a GuiaTransito
                            // line, and its header is built with null. Defensivo records come
                            // first and may repeat, and one optional GuiaTransito record follows.
                            if ((txtLine != null) && ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaAgropecuarioDefensivo)) || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaAgropecuarioGuiaTransito))))
                            {
                                commands.AddCommand(new NFeAgropecuarioHeaderCommand(null));

                                int limitAgrop = 20;
                                int count = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaAgropecuarioDefensivo)))
                                {
                                    // Informações do Defensivo Agrícola, Desinfetantes, Produtos de Uso Veterinário e Agropecuário para a Nota Fiscal Eletrônica
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaAgropecuarioDefensivo)))
                                    {
                                        commands.AddCommand(new NFeAgropecuarioDefensivoCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaAgropecuarioDefensivo);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }
                                    // The counter is raised on every pass, and with limitAgrop at
                                    // 20 the 21st Defensivo record raises the limit error.
                                    count++;
                                    if (limitAgrop < count)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaAgropecuarioDefensivo, "<defensivo>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitAgrop.ToString())));
                                    }
                                }
                                // Agropecuario -     Guia de Transito
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaAgropecuarioGuiaTransito)))
                                {
                                    commands.AddCommand(new NFeAgropecuarioGuiaTransitoCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.NotaAgropecuarioGuiaTransito);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }
                                // The footer is built from the current line, which is the first
                                // record after the group, or null at the end of input.
                                commands.AddCommand(new NFeAgropecuarioFooterCommand(txtLine));
                            }
                            #endregion

                            #region NFeDadosAdicionaisHeader
                            /////////////////////////////////////////
                            // Dados Adicionais - NFeDadosAdicionais
                            /////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdic)))
                            {
                                // Dados Adicionais Header
                                bool findFileName = false;
                                // findFileName starts false for each DadosAdic section and is
                                // passed by reference to FileNameCommand, so the calls inside the
                                // B2B loop and the one after it share and update one flag. The
                                // header is built with null, and the DadosAdic line itself becomes
                                // no command.
                                commands.AddCommand(new NFeDadosAdicHeaderCommand(null));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdic);
                                txtLine = Engine.ReadLineWithCont(txtReader);

                                // B2BIT
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicB2B)))
                                {
                                    /////////////////////////////////////////
                                    // B2BIT
                                    /////////////////////////////////////////
                                    commands.AddCommand(new NFeDadosAdicB2BCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicB2B);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    // FileNameCommand gets the reader and the current line and
                                    // returns the line to continue from. Because its result is
                                    // assigned to txtLine, any lines it consumed are never seen by
                                    // the checks below.
                                    txtLine = FileNameCommand(txtReader, txtLine, ref findFileName);


                                    // An optional FileType record may follow within each B2B pass,
                                    // after FileNameCommand has run.
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicB2BFileType)))
                                    {
                                        /////////////////////////////////////////
                                        // B2BIT FileType - NFeDadosAdicB2BFileType
                                        /////////////////////////////////////////
                                        commands.AddCommand(new NFeDadosAdicB2BFileTypeCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicB2BFileType);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }
                                }

                                // FileNameCommand runs once more after the B2B loop, even when no
                                // B2B line was present, with the same flag.
                                txtLine = FileNameCommand(txtReader, txtLine, ref findFileName);


                                // B2BIT Directory
                                int limitB2BDir = 10;
                                // Up to 10 B2B directory records pass, and the 11th raises the
                                // limit error. The PDF directory loop below has its own counter
                                // and a limit of the same size.
                                int count6 = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicB2BDirectory)))
                                {
                                    /////////////////////////////////////////
                                    // B2BIT Directory - NFeDadosAdicB2BDirectory
                                    /////////////////////////////////////////
                                    stringCommand = txtLine;
                                    // The directory line passes through stringCommand into the
                                    // command. Otherwise this loop has the same shape as the PDF
                                    // directory loop below.
                                    commands.AddCommand(new NFeDadosAdicB2BDirectoryCommand(stringCommand));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicB2BDirectory);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    count6++;
                                    if (limitB2BDir < count6)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicB2BDirectory, "<B2BDirectory>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitB2BDir.ToString())));
                                    }
                                }

                                // B2BIT PDF Directory
                                int limitB2BPdf = 10;
                                int count = 0;
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicB2BPDFDirectory)))
                                {
                                    /////////////////////////////////////////
                                    // B2BIT PDF Directory - NFeDadosAdicB2BPdfDirectory
                                    /////////////////////////////////////////
                                    stringCommand = txtLine;
                                    commands.AddCommand(new NFeDadosAdicB2BPDFDirectoryCommand(stringCommand));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicB2BPDFDirectory);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                    count++;
                                    if (limitB2BPdf < count)
                                    {
                                        Engine.CreateError(new TransformError(Engine.NumberLine - 1,
                                            JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "",
                                            string.Format(ChainsConstants.msgLimitLoop, limitB2BPdf.ToString())));
                                    }
                                }

                                /////////////////////////////////////////
                                // Observação Dados Adicionais - NFeDadosAdicObs
                                /////////////////////////////////////////
                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicObs)))
                                {
                                    // Obs records, and the CodigoBarra records below, are not
                                    // counted, so any number of them is accepted.
                                    commands.AddCommand(new NFeDadosAdicObsDadosAdicCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicObs);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicCodigoBarra)))
                                {
                                    /////////////////////////////////////////
                                    // Codigo de barra do boleto - NFeDadosAdicCodigoBarra
                                    /////////////////////////////////////////
                                    commands.AddCommand(new NFeDadosAdicCodigoBarraCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicCodigoBarra);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Controle NFE - NFeDadosAdicErpcontrol
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicErpControl)))
                                {
                                    // ErpControl, PrinterKey and ContingencyPrinterKey are each
                                    // optional single records, taken in that order.
                                    commands.AddCommand(new NFeDadosAdicErpControlCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicErpControl);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // PrinterKey Structure - NFeDadosAdicPrinterKeyCommand
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicPrinterKey)))
                                {
                                    commands.AddCommand(new NFeDadosAdicPrinterKeyCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicPrinterKey);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Contingency PrinterKey - NFeDadosAdicContingencyPrinterKey
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicContingencyPrinterKey)))
                                {
                                    commands.AddCommand(new NFeDadosAdicContingencyPrinterKeyCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicContingencyPrinterKey);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // Bloquear Impressão - NFeDadosAdicNaoImprimirDocumento
                                /////////////////////////////////////////
                                // LEGACY _ Não Imprimir o DANFE
                                if ((txtLine != null) && ((txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicNaoImprimirDocumento)) || (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicBloquearImpressao))))
                                {
                                    // _Não imprimir documento
                                    if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicNaoImprimirDocumento)))
                                    {
                                        // NaoImprimirDocumento and BloquearImpressao are
                                        // alternatives, and only one is consumed: whichever
                                        // appears first.
                                        commands.AddCommand(new NFeDadosAdicNaoImprimirDocumentoCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicNaoImprimirDocumento);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }
                                        // _Bloquear Impressão do DANFE
                                        else
                                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicBloquearImpressao)))
                                    {
                                        commands.AddCommand(new NFeDadosAdicBloquearImpressaoCommand(txtLine));
                                        Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicBloquearImpressao);
                                        txtLine = Engine.ReadLineWithCont(txtReader);
                                    }
                                }

                                /////////////////////////////////////////
                                // EPrintServerAddress - NFeDadosAdicEPrintServerAddress
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicEPrintServerAddress)))
                                {
                                    // EPrintServerAddress and BaseForm are each optional single
                                    // records, taken in that order.
                                    commands.AddCommand(new NFeDadosAdicEPrintServerAddressCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicEPrintServerAddress);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }

                                /////////////////////////////////////////
                                // BaseForm - NFeDadosAdicBaseForm
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicBaseForm)))
                                {
                                    commands.AddCommand(new NFeDadosAdicBaseFormCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.DadosAdicBaseForm);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }
                                /////////////////////////////////////////
                                // responsavelTecnico - NFeResponsavelTecnico
                                /////////////////////////////////////////
                                if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.ResponsavelTecnico)))
                                {
                                    // ResponsavelTecnicoCommand takes over the reader from the
                                    // current line and returns the first line it did not consume.
                                    txtLine = ResponsavelTecnicoCommand(txtReader, txtLine);
                                }
                                // Dados Adicionais Footer
                                commands.AddCommand(new NFeDadosAdicFooterCommand(null));
                            }
                            #endregion


                            #region LEGACY_Controle NFE - NFeImpressaoControlada

                            /////////////////////////////////////////
                            // LEGACY_Controle NFE - NFeImpressaoControlada - (Atualmente chamada dessa forma)
                            /////////////////////////////////////////

                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.ImpressaoControlada)))
                            {
                                // ImpressaoControladaCommand is handed the reader and the current
                                // line and returns the next line to test. BoletoCommand,
                                // DocumentoCommand and PixCommand below work the same way.
                                txtLine = ImpressaoControladaCommand(txtReader, txtLine);
                            }
                            #endregion

                            #region Informações do Boleto - NFeBoleto
                            /////////////////////////////////////////
                            // Informações do Boleto - NFeBoleto
                            /////////////////////////////////////////

                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.Boleto)))
                            {
                                // Through the check at the top of the note, this branch also picks
                                // up a Boleto line that reached the note body without an
                                // NFeHeaderCommand.
                                txtLine = BoletoCommand(txtReader, txtLine);
                            }
                            #endregion

                            #region Informaçôes do Documento - NFeDocumento
                            /////////////////////////////////////////
                            // Informaçôes do Documento - NFeDocumento
                            /////////////////////////////////////////

                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.Documento)))
                            {
                                // DocumentoCommand advances the reader itself, and txtLine is
                                // replaced by whatever it returns.
                                txtLine = DocumentoCommand(txtReader, txtLine);
                            }
                            #endregion

                            #region Informaçôes de Itens Dinamicos - NFeItemDinamicos
                            /////////////////////////////////////////
                            // NFeItemDinamicos
                            /////////////////////////////////////////
                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.ItensDinamicos)))
                            {
                                // The ItensDinamicos header is built with null. Any number of item
                                // records may follow, since the loop has no limit, and the footer
                                // closes the group.
                                commands.AddCommand(new NFeItensDinamicosHeaderCommand(null));
                                Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.ItensDinamicos);
                                txtLine = Engine.ReadLineWithCont(txtReader);

                                while ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.ItensDinamicosItem)))
                                {
                                    // Itens Dinâmicos Item
                                    commands.AddCommand(new NFeItensDinamicosItemCommand(txtLine));
                                    Engine.AddContext(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.ItensDinamicosItem);
                                    txtLine = Engine.ReadLineWithCont(txtReader);
                                }
                                commands.AddCommand(new NFeItensDinamicosFooterCommand(null));
                            }
                            #endregion

                            #region Informações do PIX - NFePix
                            /////////////////////////////////////////
                            // Informações do PIX - NFePix
                            /////////////////////////////////////////

                            if ((txtLine != null) && (txtLine.StartsWith(JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400.Pix)))
                            {
                                // PixCommand is the last section tried before the note is closed.
                                txtLine = PixCommand(txtReader, txtLine);
                            }
                            #endregion

                            // NFeFooterCommand is built from the first unconsumed line, and the
                            // outer loop then tests that same line. A following note therefore
                            // starts without an extra read, and a line that matched no section
                            // lands in the fallback branch.
                            commands.AddCommand(new NFeFooterCommand(txtLine));

                            #endregion
                        }
                        else
                        {
                            // Lines outside a note are reported only when the engine runs as a
                            // connector server and this call is not validating. In every other
                            // case they are silently recorded as context and skipped.
                            if ((Engine.IsConnectorSrv) && (validating == false))
                            {
                                Engine.CreateError(new TransformError(Engine.NumberLine, "", "<infNFe>", "",
                                    "Arquivo com Formação Incorreta", ""));
                            }

                            // The context is the line's text before the first separator. If the
                            // separator first appears at index 4, the first four characters are
                            // used; if it does not appear, IndexOf returns -1 and the whole line
                            // is used. txtLine is not null here because the loop condition has
                            // just checked it.
                            int idx = txtLine.IndexOf(AbstractTransformToXml.Separator);
                            Engine.AddContext((idx == -1) ? txtLine : txtLine.Substring(0, idx));

                            // Reading on keeps the loop moving; without this read, the same stray
                            // line would be tested again on every pass.
                            txtLine = Engine.ReadLineWithCont(txtReader);

                            // On a connector server the parse stops at the first line that opens
                            // no note, so nothing after it produces commands.
                            if (Engine.IsConnectorSrv)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    // Any exception during the parse lands here as a single error at the engine's
                    // current line, with the exception's message as detail. Commands queued before
                    // the failure stay in the collection, so the guard at the top keeps that
                    // partial list on later calls.
                    Engine.CreateError(new TransformError(Engine.NumberLine, "", "", "",
                        "Arquivo com Formação Incorreta.", err.Message));
                }
            }
        }
        #endregion
    }
}
