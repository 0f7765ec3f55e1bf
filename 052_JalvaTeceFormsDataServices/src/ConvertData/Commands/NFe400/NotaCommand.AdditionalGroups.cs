/*
 * Turns the additional-data sections of a line-oriented text note into a queue of XML-building
 * commands. Each method takes the shared StringReader and the current line. While the line starts
 * with an expected record prefix, it adds header, field and footer commands to the shared
 * `commands` list, registers each matched prefix with Engine.AddContext and advances with
 * Engine.ReadLineWithCont. It returns the first line it did not consume, so the caller can pass
 * that line to the next section. Headers and footers are added around their children, so the
 * nesting of the resulting XML follows the order in which commands are added.
 */
using System;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.Chains;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400
{
    public partial class NotaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Takes at most one file-name line per note. The ref flag is set on the first match, so a
        /// later file-name line is neither converted nor read past: it comes back unchanged to the
        /// caller. A non-matching or null line is returned without reading anything.
        /// </summary>
        private string FileNameCommand(StringReader sr, string line, ref bool fileNameExists)
        {
            if (line != null && line.StartsWith(DadosAdicB2BFileName) && fileNameExists == false)
            {
                fileNameExists = true;
                commands.AddCommand(new NFeDadosAdicB2BFileNameCommand(line));
                Engine.AddContext(DadosAdicB2BFileName);
                line = Engine.ReadLineWithCont(sr);
            }

            return line;
        }

        /// <summary>
        /// The outer documents header and footer are always added, so a call with no Documento line
        /// still yields an empty wrapper. Inside each document, the formulario, barcode and data
        /// records are optional. Barcode lines are only taken before data lines: once data lines
        /// start, a later barcode line ends both loops and is returned.
        /// </summary>
        private string DocumentoCommand(StringReader sr, string line)
        {
            commands.AddCommand(new NFeDocumentosHeaderCommand(null));
            while (line != null && line.StartsWith(Documento))
            {
                Engine.AddContext(Documento);
                commands.AddCommand(new NFeDocumentoHeaderCommand(null));
                // The Documento line itself carries no field data. Its header command gets null,
                // and the line is only recorded as context before the next line is read.
                line = Engine.ReadLineWithCont(sr);

                if (line != null && line.StartsWith(DocumentoFormulario))
                {
                    commands.AddCommand(new NFeDocumentoFormularioCommand(line));
                    Engine.AddContext(DocumentoFormulario);
                    line = Engine.ReadLineWithCont(sr);
                    // Barcode and data lines are read only after a formulario line. Without one,
                    // the document is closed at once, and any barcode or data line that follows
                    // ends the outer loop because it does not start with Documento.
                    while (line != null && line.StartsWith(DocumentoCodigoBarra))
                    {
                        commands.AddCommand(new NFeDocumentoCodigoBarraCommand(line));
                        Engine.AddContext(DocumentoCodigoBarra);
                        line = Engine.ReadLineWithCont(sr);
                    }

                    while (line != null && line.StartsWith(DocumentoDados))
                    {
                        commands.AddCommand(new NFeDocumentoCamposCommand(line));
                        Engine.AddContext(DocumentoDados);
                        line = Engine.ReadLineWithCont(sr);
                    }
                }
                commands.AddCommand(new NFeDocumentoFooterCommand(null));
            }
            commands.AddCommand(new NFeDocumentosFooterCommand(null));

            return line;
        }

        /// <summary>
        /// The header and footer are added even when no line matches, which gives an empty element.
        /// The context is registered once before the loop and again for each consumed line.
        /// </summary>
        private string ImpressaoControladaCommand(StringReader sr, string line)
        {
            commands.AddCommand(new NFeImpressaoControladaHeaderCommand(null));
            Engine.AddContext(ImpressaoControlada);
            while (line != null && line.StartsWith(ImpressaoControlada))
            {
                commands.AddCommand(new NFeImpressaoControladaCamposCommand(line));
                Engine.AddContext(ImpressaoControlada);
                line = Engine.ReadLineWithCont(sr);
            }
            commands.AddCommand(new NFeImpressaoControladaFooterCommand(null));

            return line;
        }

        /// <summary>
        /// Accepts up to LOOP (4) technical-responsible lines but still converts every extra one.
        /// Example: with six matching lines, count reaches 5 and then 6, so two errors are recorded
        /// and all six field commands are still added.
        /// </summary>
        private string ResponsavelTecnicoCommand(StringReader sr, string line)
        {
            commands.AddCommand(new NFeDadosAdicResponsavelTecnicoHeaderCommand(null));
            Engine.AddContext(ResponsavelTecnico);

            int LOOP = 4, count = 0;

            while (line != null && line.StartsWith(ResponsavelTecnico))
            {
                commands.AddCommand(new NFeDadosAdicResponsavelTecnicoCommand(line));
                Engine.AddContext(ResponsavelTecnico);
                line = Engine.ReadLineWithCont(sr);


                count++;
                // The check runs after the increment, so the error is raised for every line past
                // the fourth, not just once.
                if (LOOP < count)
                    Engine.CreateError(new TransformError(Engine.NumberLine - 1 /*a line ja foi lida*/, ResponsavelTecnico, "<RespTecContingencias>", "", string.Format(ChainsConstants.msgLimitLoop, LOOP.ToString())));
            }
            commands.AddCommand(new NFeDadosAdicResponsavelTecnicoFooterCommand(null));

            return line;
        }

        /// <summary>
        /// Unlike most of the other methods, this one reads past the incoming Boleto line straight
        /// away, without making a field command for it. Everything else depends on a formulario
        /// line coming next. Without it, only the header and footer are added, and the unmatched
        /// line is returned.
        /// </summary>
        private string BoletoCommand(StringReader sr, string line)
        {
            commands.AddCommand(new NFeBoletoHeaderCommand(null));
            Engine.AddContext(Boleto);

            line = Engine.ReadLineWithCont(sr);

            if (line != null && line.StartsWith(BoletoFormulario))
            {
                commands.AddCommand(new NFeBoletoFormularioCommand(line));
                Engine.AddContext(BoletoFormulario);
                line = Engine.ReadLineWithCont(sr);

                // Each barcode line may be followed by at most one second-barcode line and then at
                // most one QR-code line, checked in that order. The loop then looks for another
                // barcode line.
                while (line != null && line.StartsWith(BoletoCodigoBarra))
                {
                    commands.AddCommand(new NFeBoletoCodigoBarraCommand(line));
                    Engine.AddContext(BoletoCodigoBarra);
                    line = Engine.ReadLineWithCont(sr);

                    if (line != null && line.StartsWith(BoletoCodigoBarra2))
                    {
                        commands.AddCommand(new NFeBoletoCodigoBarra2Command(line));
                        Engine.AddContext(BoletoCodigoBarra2);
                        line = Engine.ReadLineWithCont(sr);
                    }

                    if (line != null && line.StartsWith(BoletoQrcode))
                    {
                        commands.AddCommand(new NFeBoletoQrcodeCommand(line));
                        Engine.AddContext(BoletoQrcode);
                        line = Engine.ReadLineWithCont(sr);
                    }
                }

                while (line != null && line.StartsWith(BoletoDados))
                {
                    commands.AddCommand(new NFeBoletoCamposCommand(line));
                    Engine.AddContext(BoletoDados);
                    line = Engine.ReadLineWithCont(sr);
                }

                // Unlike the documents wrapper, the primeira-via header and footer are added only
                // when at least one such line exists.
                if (line != null && line.StartsWith(BoletoDadosPrimeiraVia))
                {
                    commands.AddCommand(new NFeBoletoCamposPrimeiraViaHeaderCommand(null));
                    while (line != null && line.StartsWith(BoletoDadosPrimeiraVia))
                    {
                        commands.AddCommand(new NFeBoletoCamposPrimeiraViaCommand(line));
                        Engine.AddContext(BoletoDadosPrimeiraVia);
                        line = Engine.ReadLineWithCont(sr);
                    }
                    commands.AddCommand(new NFeBoletoCamposPrimeiraViaFooterCommand(null));
                }
            }

            commands.AddCommand(new NFeBoletoFooterCommand(null));

            return line;
        }

        /// <summary>
        /// Reads past the incoming Pix line. It then takes an optional general-data line and an
        /// optional scheduling block. Inside that block, up to six sub-records are each taken at
        /// most once, in a fixed order: first discount, second discount, fine, interest, rebate,
        /// calendar. A sub-record that comes out of this order is not consumed and is returned to
        /// the caller.
        /// </summary>
        private string PixCommand(StringReader sr, string line)
        {
            commands.AddCommand(new NFePixHeaderCommand(null));
            Engine.AddContext(Pix);

            line = Engine.ReadLineWithCont(sr);

            if (line != null && line.StartsWith(PixDadosGerais))
            {
                // The header and footer get the same line and are added one after the other, so no
                // other command is placed between them.
                commands.AddCommand(new NFePixDadosGeraisHeaderCommand(line));
                commands.AddCommand(new NFePixDadosGeraisFooterCommand(line));
                Engine.AddContext(PixDadosGerais);

                line = Engine.ReadLineWithCont(sr);
            }

            if (line != null && line.StartsWith(PixInfAgend))
            {
                commands.AddCommand(new NFePixInfAgendHeaderCommand(null));
                Engine.AddContext(PixInfAgend);
                line = Engine.ReadLineWithCont(sr);

                if (line != null && line.StartsWith(PixInfAgendPrimeiroDesc))
                {
                    commands.AddCommand(new NFePixInfAgendDesconto1HeaderCommand(line));
                    commands.AddCommand(new NFePixInfAgendDesconto1FooterCommand(line));
                    Engine.AddContext(PixInfAgendPrimeiroDesc);

                    line = Engine.ReadLineWithCont(sr);
                }
                if (line != null && line.StartsWith(PixInfAgendSegundoDesc))
                {
                    commands.AddCommand(new NFePixInfAgendDesconto2HeaderCommand(line));
                    commands.AddCommand(new NFePixInfAgendDesconto2FooterCommand(line));
                    Engine.AddContext(PixInfAgendSegundoDesc);

                    line = Engine.ReadLineWithCont(sr);
                }
                if (line != null && line.StartsWith(PixInfAgendMulta))
                {
                    commands.AddCommand(new NFePixInfAgendMultaHeaderCommand(line));
                    commands.AddCommand(new NFePixInfAgendMultaFooterCommand(line));
                    Engine.AddContext(PixInfAgendMulta);

                    line = Engine.ReadLineWithCont(sr);
                }
                if (line != null && line.StartsWith(PixInfAgendJuros))
                {
                    commands.AddCommand(new NFePixInfAgendJurosHeaderCommand(line));
                    commands.AddCommand(new NFePixInfAgendJurosFooterCommand(line));
                    Engine.AddContext(PixInfAgendJuros);

                    line = Engine.ReadLineWithCont(sr);
                }
                if (line != null && line.StartsWith(PixInfAgendAbatimento))
                {
                    commands.AddCommand(new NFePixInfAgendAbatimentoHeaderCommand(line));
                    commands.AddCommand(new NFePixInfAgendAbatimentoFooterCommand(line));
                    Engine.AddContext(PixInfAgendAbatimento);

                    line = Engine.ReadLineWithCont(sr);
                }
                if (line != null && line.StartsWith(PixInfAgendCalendario))
                {
                    commands.AddCommand(new NFePixInfAgendCalendarioHeaderCommand(line));
                    commands.AddCommand(new NFePixInfAgendCalendarioFooterCommand(line));
                    Engine.AddContext(PixInfAgendCalendario);

                    line = Engine.ReadLineWithCont(sr);
                }
                // The scheduling footer gets the current line, which has not been consumed and may
                // be null.
                commands.AddCommand(new NFePixInfAgendFooterCommand(line));
            }

            commands.AddCommand(new NFePixFooterCommand(null));

            return line;
        }

        /// <summary>
        /// Reads past the header line, then handles any number of request lines. Each request may
        /// be followed by an item-list line with its item lines, and then by one NF line. The list
        /// wrapper is added whenever the list line is present, even if it has zero items.
        /// </summary>
        private string RecopiCommand(StringReader sr, string line)
        {
            commands.AddCommand(new NFeRecopiHeaderCommand(null));
            Engine.AddContext(RecopiHeader);
            line = Engine.ReadLineWithCont(sr);

            while (line != null && line.StartsWith(RecopiRequest))
            {
                commands.AddCommand(new NFeRecopiRequestHeaderCommand(line));
                Engine.AddContext(RecopiRequest);
                line = Engine.ReadLineWithCont(sr);

                if (line != null && line.StartsWith(RecopiRequestItemList))
                {
                    commands.AddCommand(new NFeRecopiRequestItemListHeaderCommand(null));
                    Engine.AddContext(RecopiRequestItemList);
                    line = Engine.ReadLineWithCont(sr);
                    while (line != null && line.StartsWith(RecopiRequestItem))
                    {
                        commands.AddCommand(new NFeRecopiRequestItemCommand(line));
                        Engine.AddContext(RecopiRequestItem);
                        line = Engine.ReadLineWithCont(sr);
                    }
                    commands.AddCommand(new NFeRecopiRequestItemListFooterCommand(null));
                }

                if (line != null && line.StartsWith(RecopiRequestNF))
                {
                    commands.AddCommand(new NFeRecopiRequestNFCommand(line));
                    Engine.AddContext(RecopiRequestNF);
                    line = Engine.ReadLineWithCont(sr);
                }

                commands.AddCommand(new NFeRecopiRequestFooterCommand(null));
            }
            commands.AddCommand(new NFeRecopiFooterCommand(null));

            return line;
        }
    }
}
