/*
 * Turns an MDFe XML document into a print-job XML data string and stores it in the parameters'
 * XmlData. Execute drives the run: the global manager parses the document into a data object, then
 * the engine derives contingency, modal, page formulary names, item limits, copy counts and base
 * form from that object and from the additional-data XML. It then renders additional and automatic
 * fields once, builds pages until the originating-document manager reports nothing left,
 * replicates them for sequential printing and fills the total-pages placeholder. Last, it prunes
 * CPF/CNPJ registers page by page. Per-run state lives in instance fields that Execute resets or
 * rebuilds, so one instance serves one run at a time.
 */
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100;
using JalvaTec.eForms.DataServices.XmlData.Managers.MDFe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.Caches;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Fields = JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.MDFe
{
    /// <summary>
    /// Implements the base engine's Execute and supplies the MaskedFields and FormatFields
    /// overrides that the base class declares.
    /// </summary>
    public class ConversionEngineMDFe100 : AbstractConvertXmlToXmlDataEngine
    {
        /// <summary>
        /// Taken from the parameters' FormatFields collection on each run, or null when none are
        /// given; returned by the FormatFields override.
        /// </summary>
        private IDictionary<string, Fields.FormatField> _formatFields;
        /// <summary>
        /// Parameters of the current run, cast from the base type; the finished output is written
        /// back to its XmlData.
        /// </summary>
        private MDFeXmlDataParameters _convert;

        /// <summary>
        /// Key in _additionals for additional fields whose name carries no page suffix.
        /// </summary>
        private static string NormalAdditional = "normal";
        /// <summary>
        /// Additional fields grouped by page key, which is either "normal" or a zero-padded
        /// five-character page suffix; created once and cleared on later runs.
        /// </summary>
        private IDictionary<string, List<Fields.AdditionalField>> _additionals;
        /// <summary>
        /// Rendered registers of the "normal" additional group, appended to every page body.
        /// </summary>
        private string _xmlDataAdditional;
        /// <summary>
        /// Rendered registers of the parameters' automatic fields, appended at the end of every
        /// page body.
        /// </summary>
        private string _xmlDataAutomaticFields;

        private MDFeXmlDataManager100 _globalManager;
        private MDFeInfMDFe100VO _mdfeDataVO;

        /// <summary>
        /// Builds the list of originating documents page by page; its GenerateXmlData result
        /// decides whether another page is built.
        /// </summary>
        private MDFeOriginalDocumentManager100 _originalDocumentManager;

        /// <summary>
        /// One-based count of distinct pages built in this run; its final value replaces the
        /// total-pages placeholder.
        /// </summary>
        private int _currentPage;

        /// <summary>
        /// Copy count parsed from DADOSADIC_totalImpressoes; -1 means it was not given or did not
        /// parse.
        /// </summary>
        private int _totalAddPrint = -1;
        /// <summary>
        /// Copy count from the PrintNumber element of the additional data; -1 means unset, and any
        /// other value takes precedence over _totalAddPrint and TotalPrint.
        /// </summary>
        private int _printNumberFromDadosAdic = -1;

        private IDictionary<string, MaskTypeEnum> _maskedFields = MDFe100Mapper.MaskedFields;

        /// <summary>
        /// Text that replaces the bracketed part of a formulary name; empty or null leaves names
        /// unchanged.
        /// </summary>
        private string _baseForm = string.Empty;

        /// <summary>
        /// True when ide.tpEmis is "2"; selects the contingency formulary, printer, raw data and
        /// copy count.
        /// </summary>
        private bool _contingency;

        private ModalTypeEnum _modalType;

        private string _formularyNameFirstPage = string.Empty;
        /// <summary>
        /// An empty second-page name stops page building after the first page, even when documents
        /// remain.
        /// </summary>
        private string _formularyNameSecondPage = string.Empty;

        /// <summary>
        /// Maximum originating-document items on page one and on each later page, taken from the
        /// modal's settings.
        /// </summary>
        private int _maxItemsInFirstPage;
        private int _maxItemsInSecondPage;

        //Const
        private static readonly string TotalPagesEmptyConst = "<value>{IDE_TOTALPAGES}</value>";
        /// <summary>
        /// Every page writes IDE_TOTALPAGES as the empty form, and it is swapped for the filled
        /// form once the page count is known.
        /// </summary>
        private static readonly string TotalPagesFilledConst = "<value>{0}</value>";

        //Methods
        public ConversionEngineMDFe100( bool convertCodesToString, ILog log )
        {
            // Log is the base class's logger; both managers get this engine as their owner.
            Log = log;
            _originalDocumentManager = new MDFeOriginalDocumentManager100( this );
            _globalManager = new MDFeXmlDataManager100( this );

            // Both managers share the same code-to-text flag so their output agrees.
            _originalDocumentManager.ConvertCodesToString = convertCodesToString;
            _globalManager.ConvertCodesToString = convertCodesToString;
        }

        public override void Execute(AbstractXmlDataParameters convert )
        {
            var sb = new StringBuilder();
            // Throws InvalidCastException for any other parameter type.
            _convert = ( MDFeXmlDataParameters )convert;
            _formatFields = _convert.FormatFields != null ? _convert.FormatFields.FormatFieldsCollection : null;

            // Resets per-run counters; LoadAdditionals may set _totalAddPrint again and
            // LoadGlodalDefinitions may set _printNumberFromDadosAdic.
            _currentPage = 0;
            _totalAddPrint = -1;
            _printNumberFromDadosAdic = -1;

            // Must run first, since LoadGlodalDefinitions reads ide.tpEmis and ide.modal from the
            // data object it produces.
            _globalManager.Execute( _convert );
            _mdfeDataVO = _globalManager.MdfeData;

            LoadGlodalDefinitions();
            // Additionals must be loaded before they are rendered and before the
            // originating-document manager receives the grouped dictionary.
            LoadAdditionals();
            generateAdditionals();

            // The originating-document manager is prepared only in contingency or when printing or
            // contrasting originating documents is requested.
            if( _contingency || convert.PrintOriginaryDoc || convert.ConstrastCNPJCPFSerieNumberDoc )
            {
                _originalDocumentManager.Execute( convert.XmlDocument, _additionals,
                _convert.HideRemDocuments, _convert.PrintOriginaryDoc, _convert.ConstrastCNPJCPFSerieNumberDoc );
            }

            IntegrateAutomaticFields();
            LoadDocuments();

            // The contingency formulary is used only when in contingency and one is configured;
            // otherwise the normal MDFe formulary is used.
            MountXmlDataGroupAndFormulary( sb, _contingency && _convert.ContingencyFormularyMDFe != null ? _convert.ContingencyFormularyMDFe : _convert.FormularyMDFe );

            var result = sb.ToString();
            // Matches the tag name anywhere after the first character, ignoring case; the extra
            // registers are inserted before every body end that directly follows a line break, so
            // each such page gets them.
            if ( convert.Xml.IndexOf("infMunDescarga", StringComparison.InvariantCultureIgnoreCase ) > 0  )
            {                
                result = result.Replace( Environment.NewLine + XMLBodyEnd, GetInfDocXmlDataMDFe( convert.Xml ) + Environment.NewLine + XMLBodyEnd );
            }

            _convert.XmlData = ForEachPage( result, VerifyCpnjCpf );

            // Cleared so a later run keeps no base form unless its own additional data supplies
            // one.
            _baseForm = null;
        }

        /// <summary>
        /// For each CNPJ field that has a value, drops the matching CPF register and the second
        /// CPFCNPJ register. The first CPFCNPJ register is kept. Each page is checked on its own,
        /// and matching is by the first occurrence of the name within that page.
        /// </summary>
        private string VerifyCpnjCpf( string xml )
        {
            var cpfCnpjFieldsToReplace = new List<string>();
            cpfCnpjFieldsToReplace.Add( "REM_CNPJ" );
            cpfCnpjFieldsToReplace.Add( "EXPED_CNPJ" );
            cpfCnpjFieldsToReplace.Add( "RECEB_CNPJ" );
            cpfCnpjFieldsToReplace.Add( "DEST_CNPJ" );
            cpfCnpjFieldsToReplace.Add( "AUTXML_CNPJ" );

            foreach ( var fieldToVerify in cpfCnpjFieldsToReplace )
            {
                // The first occurrence of the name may be anywhere in the page text; a match at
                // position 0 is ignored.
                var indexOfCpfCNPJRemenetente = xml.IndexOf( fieldToVerify );
                
                if (indexOfCpfCNPJRemenetente > 0)
                {
                    
                    // Adds 7, the length of "<value>", to point at the value text that follows the
                    // name.
                    var startIndexCpfCNPJ = xml.IndexOf( "<value>", indexOfCpfCNPJRemenetente ) + 7;
                    var endIndexCpfCNPJ = xml.IndexOf( "</value>", indexOfCpfCNPJRemenetente );
                    
                    // An empty CNPJ value leaves both the CPF and CPFCNPJ registers in place.
                    if( !String.IsNullOrEmpty(xml.Substring( startIndexCpfCNPJ , endIndexCpfCNPJ - startIndexCpfCNPJ )))
                    {
                        // For example REM_CNPJ leads here to the REM_CPF register.
                        var indexStartCPF = xml.IndexOf( "<register><attribute>" + fieldToVerify.Replace("CNPJ" , "CPF") + "</attribute>" );
                        if ( indexStartCPF != -1 )
                        {
                            var endElement = xml.IndexOf( "</register>", indexStartCPF) + 11;
                            // Removes through the end of "</register>" (11 characters) plus two
                            // more, meant as the line break that MapFormsRegister writes after
                            // each register.
                            xml = xml.Remove( indexStartCPF, ( endElement - indexStartCPF ) + 2 );
                        }

                        indexStartCPF = xml.IndexOf( "<register><attribute>" + fieldToVerify.Replace("CNPJ" , "CPFCNPJ") + "</attribute>" );
                        if ( indexStartCPF != -1 )
                        {
                            // Searching from one past the first match skips it, so only a second
                            // occurrence is removed.
                            indexStartCPF = xml.IndexOf( "<register><attribute>" + fieldToVerify.Replace("CNPJ","CPFCNPJ") + "</attribute>", indexStartCPF + 1);
                            if ( indexStartCPF != -1 )
                            {
                                var endElement = xml.IndexOf( "</register>", indexStartCPF ) + 11;
                                xml = xml.Remove( indexStartCPF, ( endElement - indexStartCPF ) + 2 );
                            }
                        }
                    }
                    
                }
            }

            return xml;
        }

        /// <summary>
        /// Reads DocumentsXml with a forward-only reader. Each element at depth 1 starts a new
        /// document; a codigobarra element becomes a bar code, and any other element becomes an
        /// additional field whose text is stored when its closing tag is read. Parse errors are
        /// logged with the MDFe Id and are not rethrown.
        /// </summary>
        private void LoadDocuments()
        {
            if( !string.IsNullOrEmpty( _convert.DocumentsXml ) )
            {
                var stringReader = new StringReader( _convert.DocumentsXml );

                Fields.AdditionalField additional = null;
                NFeDocument document = null;

                try
                {
                    using ( var xmlTextReader = XmlReader.Create( stringReader ) )
                    {
                        while ( xmlTextReader.Read() )
                        {
                            // Depth 0 is the root element, which is skipped.
                            if ( xmlTextReader.Depth != 0 )
                            {
                                switch ( xmlTextReader.NodeType )
                                {
                                    case XmlNodeType.Element:
                                        if ( xmlTextReader.Depth == 1 )
                                        {
                                            document = new NFeDocument();
                                            continue;
                                        }

                                        if( xmlTextReader.LocalName.Equals( "codigobarra" ) )
                                        {
                                            var nfeBarCode = new NFeDocumentoBarCode();
                                            // ReadElementString requires the children in the order
                                            // campo, codigo, tipo; any other layout throws
                                            // XmlException, which the catch below logs.
                                            xmlTextReader.ReadStartElement();

                                            nfeBarCode.Field = xmlTextReader.ReadElementString( "campo" );
                                            nfeBarCode.BarCode = xmlTextReader.ReadElementString( "codigo" );
                                            nfeBarCode.Kind = xmlTextReader.ReadElementString( "tipo" );
                                            xmlTextReader.MoveToContent();

                                            document.BarCodes.Add( nfeBarCode );
                                            continue;
                                        }

                                        additional = new Fields.AdditionalField();
                                        additional.Name = xmlTextReader.LocalName;
                                        break;
                                    case XmlNodeType.Text:
                                        additional.Value = xmlTextReader.Value.ReplaceCharactersInXML();
                                        break;
                                    case XmlNodeType.EndElement:
                                        // A closing formulario tag sets the document's formulary
                                        // name; any other field is added to its additionals.
                                        if ( additional.Name.Equals( "formulario"))
                                        {
                                            document.Formulary = additional.Value;
                                        }
                                        else
                                        {
                                            document.Additionals.Add( additional );
                                        }

                                        break;
                                }
                            }
                        }
                    }
                }
                catch ( Exception e )
                {
                    // Builds the log message from the infMDFe Id attribute, or an empty Id when
                    // that element is absent.
                    var infMdfe = _convert.XmlDocument.FindElement( "infMDFe", true );
                    var id = infMdfe != null ? infMdfe.FindAttribute( "Id" ).ValueOrDefault() : String.Empty;
                    string errorMessage = "Problema ao ler as informações dos demais formulários no MDFe: {0}." +
                                          "\nDados do formulário:" +
                                          "\n{1}" +
                                          "\nDetalhes do problema:" +
                                          "\n{2}";
                    Log.ErrorFormat( errorMessage,
                                             id,
                                            _convert.DocumentsXml,
                                            e.Message );
                }
            }
        }

        private void MountXmlDataGroupAndFormulary( StringBuilder sb, FormularyMDFe formularyMDFe )
        {
            // Sets pt-BR formatting on the current thread; the setting stays in effect after this
            // method returns.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture( "pt-BR" );
            Thread.CurrentThread.CurrentUICulture = new CultureInfo( "pt-BR" );

            var allFormularies = new List<FormularyXmlDataCache>();

            MountFormulariesXmlData( formularyMDFe, allFormularies );

            // With sequential printing, each page is built once and the whole set of pages is then
            // repeated. Copy count precedence is PrintNumber, then totalImpressoes, then
            // TotalPrint, and in contingency ContingencyTotalPrint when neither of the first two
            // is set.
            if (allFormularies.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint )
            {
                var totalOfPrintPages = 0;

                if (_printNumberFromDadosAdic == -1)
                {
                    totalOfPrintPages = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint; 
                }
                else
                {
                    totalOfPrintPages = _printNumberFromDadosAdic;
                }

                if ( _printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency )
                {
                    totalOfPrintPages = _convert.ContingencyTotalPrint  ;
                }

                // Example: two pages and three copies give the originals plus the two clones added
                // twice, six entries ordered page 1, 2, 1, 2, 1, 2.
                if ( totalOfPrintPages > 1 )
                {
                    var clonedFormularies = new List<FormularyXmlDataCache>();
                    var position = 0;
                    foreach ( var formulary in allFormularies )
                    {
                        clonedFormularies.Add( ( FormularyXmlDataCache )formulary.Clone() );
                        // Only the first set of pages keeps InsertInCold at 1; every repeated copy
                        // is set to 0.
                        clonedFormularies[position].XmlData = clonedFormularies[position].XmlData.Replace( "<InsertInCold>1</InsertInCold>", "<InsertInCold>0</InsertInCold>" );
                        position++;
                    }

                    for ( var i = 1; i < totalOfPrintPages; i++ )
                    {
                        allFormularies.AddRange( clonedFormularies );
                    }
                }
            }

            for ( var i = 0; i < allFormularies.Count; i++ )
            {
                allFormularies[i].Order = i;
            }

            sb.Append( XMLBegin );
            sb.Append( XMLDataFileBegin );

            var pjlData = GetPrinterCommand( _convert.PjlHeader, _convert.Printer?.Driver?.Commands );
            var pjlFooterData = GetPrinterCommand( _convert.PjlFooter, _convert.Printer?.Driver?.Commands );

            // Grouped output wraps all formularies in one Groups element; otherwise each formulary
            // gets its own Groups element with the same PJL data.
            if ( _convert.Grouped )
            {
                sb.Append( "<Groups pjlHeaderData='" + pjlData + "' pjlFooterData='" + pjlFooterData + "'>" );
                foreach ( var cache in allFormularies )
                {
                    sb.Append( cache.XmlData );
                }
                sb.Append( XMLGroupsEnd );
            }
            else
            {
                foreach ( var cache in allFormularies )
                {
                    sb.Append( "<Groups pjlHeaderData='" + pjlData + "' pjlFooterData='" + pjlFooterData + "'>" );
                    sb.Append( cache.XmlData );
                    sb.Append( XMLGroupsEnd );
                }
            }

            foreach ( var cache in allFormularies )
            {
                // Empties each page builder once its text has been copied into the output.
                cache.XmlData.Length = 0;
            }

            sb.Append( XMLDataFileEnd );

            // _currentPage counts distinct pages, not copies; for two pages every placeholder
            // becomes "<value>2</value>".
            var totalPagesFilled = string.Format( TotalPagesFilledConst, _currentPage );
            sb.Replace( TotalPagesEmptyConst, totalPagesFilled );

            allFormularies.Clear();
        }
        
        /// <summary>
        /// The cache is added before its page is built, so pages stay in build order. It recurses
        /// once per further page while more documents remain and a second-page formulary name
        /// exists.
        /// </summary>
        private void MountFormulariesXmlData( FormularyMDFe formularyMDFe, List<FormularyXmlDataCache> allFormularies )
        {
            var cache = new FormularyXmlDataCache();
            cache.FormularyMDFe = formularyMDFe;
            cache.XmlData = new StringBuilder();

            allFormularies.Add( cache );

            if ( MountMDFeXmlDataFormulary( ref cache.XmlData, formularyMDFe ) && !string.IsNullOrEmpty( _formularyNameSecondPage ) )
            {
                MountFormulariesXmlData( formularyMDFe, allFormularies );
            }
        }

        /// <summary>
        /// Builds one page: a head with one Form entry per copy, then a body of registers. The body
        /// holds the page numbers, global data, additional fields, the optional logo, originating
        /// documents up to the page limit, and automatic fields. It returns whether documents
        /// remain for another page.
        /// </summary>
        private bool MountMDFeXmlDataFormulary( ref StringBuilder sb, FormularyMDFe formulary)
        {
            _currentPage++;

            sb.Append( "<Formulary>" );
            sb.Append( "<XMLHead>" );

            var count = 0;

            // Sequential and B2B output write a single Form entry, since sequential copies are
            // made later by repeating whole pages; otherwise copies are written as repeated Form
            // entries, using the same precedence as sequential printing.
            if ( _convert.SequentialPrint || _convert.IsB2B )
            {
                count = 1;
            }
            else 
            {
                if ( _printNumberFromDadosAdic == -1 )
                {
                    count = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint;
                }
                else
                {
                    count = _printNumberFromDadosAdic;
                }

                if ( _printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency )
                {
                    count = _convert.ContingencyTotalPrint;
                }
            }

            for ( var i = 1; i <= count; i++ )
            {
                CreateFormularyEntry(
                    formulary,
                    ref sb,
                    GetDocumentUser( Path.GetFileName( _convert.FilePath ) ),
                    GetDocumentTitle( Path.GetFileName( _convert.FilePath ) ),
                    _contingency,
                    _convert.Printer?.Name,
                    _convert.Printer?.Driver?.Commands );
            }

            sb.Append( "</XMLHead>" );

            //Formulario
            var xmlData = new StringBuilder();
            xmlData.Append( XMLBodyBegin );

            // The placeholder is replaced after all pages are built, once the total is known.
            MapFormsRegister( "IDE_TOTALPAGES", "{IDE_TOTALPAGES}", xmlData );
            MapFormsRegister( "IDE_CURRENTPAGE", _currentPage.ToString(), xmlData );

            //XMLDATA IMPORTANTE PARA PROXIMAS INTEGRAÇÕES
            xmlData.Append( _globalManager.XmlData );

            //ADITIONALS
            xmlData.Append( _xmlDataAdditional );

            //LOGO
            if ( !string.IsNullOrWhiteSpace( _convert.LogoBase64Data ) )
            {
                MapFormsRegister( "LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", xmlData );
            }

            //Integra Documentos
            var maxItems = _currentPage == 1 ? _maxItemsInFirstPage : _maxItemsInSecondPage;
            xmlData.Append( Environment.NewLine );

            var willHaveNextPage = _originalDocumentManager.GenerateXmlData( maxItems , xmlData );

            xmlData.Append( _xmlDataAutomaticFields );
            xmlData.Append( XMLBodyEnd );

            sb.Append( xmlData );
            sb.Append( XMLFormularyEnd );

            return willHaveNextPage;
        }

        public void CreateFormularyEntry( FormularyMDFe formulary, ref StringBuilder sbXml,
            string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands )
        {
            // A printer named on the parameters overrides the MDFe printer, and the commands
            // passed in are kept with it. Otherwise the contingency or normal MDFe printer is
            // used, together with that printer's driver commands.
            var printerName = inContingency ? _convert.PrinterContingencyMDFe?.Name : _convert.PrinterMDFe?.Name;
            if ( !string.IsNullOrWhiteSpace( convertPrinterName ) )
            {
                printerName = convertPrinterName;
            }
            else
            {
                commands = inContingency ? _convert.PrinterContingencyMDFe?.Driver?.Commands : _convert.PrinterMDFe?.Driver?.Commands;
            }

            // Raw data, PJL header and PJL footer are all passed through the chosen printer's
            // command set.
            var rawData = inContingency ? _convert.RawDataContingency : _convert.RawData;
            rawData = GetPrinterCommand( rawData, commands );

            var pjlHeader = GetPrinterCommand( _convert.PjlHeaderMDFe, commands );
            var pjlFooter = GetPrinterCommand( _convert.PjlFooterMDFe, commands );

            // Page one uses the first-page file name, and every later page uses the second-page
            // name; the extension is dropped before bracket substitution.
            var formularyName = _currentPage == 1 ? _formularyNameFirstPage : _formularyNameSecondPage;
            var formName = ValidateFormularyName( Path.GetFileNameWithoutExtension( formularyName ) );

            sbXml.Append( "<Form name=\"" + formName + "\">" );
            sbXml.Append( "<PrinterName>" + printerName + "</PrinterName>" );
            sbXml.Append( "<RawData>" + rawData + "</RawData>" );
            // Written as 1 on every entry; MountXmlDataGroupAndFormulary rewrites it to 0 on
            // repeated sequential copies.
            sbXml.Append( "<InsertInCold>1</InsertInCold>" );
            sbXml.Append( "<IsDanfe>1</IsDanfe>" );
            sbXml.Append( "<DocumentUser>" + documentUser + "</DocumentUser>" );
            sbXml.Append( "<DocumentTitle>" + documentTitle + "</DocumentTitle>" );
            sbXml.Append( "<pjlHeaderData>" + pjlHeader + "</pjlHeaderData>" );
            sbXml.Append( "<pjlFooterData>" + pjlFooter + "</pjlFooterData>" );
            if ( !string.IsNullOrEmpty( _convert.WaterMark ) )
            {
                sbXml.Append( "<WaterMark>" + _convert.WaterMark + "</WaterMark>" );
            }

            sbXml.Append( FillAutomaticFields( formulary.Config.AutomaticFields ) );

            sbXml.Append( "</Form>" );
        }

        #region UTIL

        /// <summary>
        /// The regex is greedy and spans from the first "[" to the last "]". For example "MDFe[A4]"
        /// with base form "Laser" becomes "MDFeLaser". The name is returned unchanged when either
        /// bracket is missing or no base form is set.
        /// </summary>
        private string ValidateFormularyName( string formPath )
        {
            if ( !formPath.Contains( "[" ) || !formPath.Contains( "]" ) || string.IsNullOrEmpty( _baseForm ) )
            {
                return formPath;
            }

            var formNameRegex = new Regex( @"(\[.*\])" );
            return formNameRegex.Replace( formPath, _baseForm );
        }   

        private void IntegrateAutomaticFields()
        {
            var sb = new StringBuilder();
            foreach ( var field in _convert.AutomaticFields )
            {
                MapFormsRegister( field.Name, field.Value, sb );
            }

            // The character replacement runs over the whole rendered text of the registers.
            _xmlDataAutomaticFields = sb.ToString().ReplaceCharactersInXML();
        }

        /// <summary>
        /// Only the "normal" group is rendered here; page-keyed groups are not turned into
        /// registers by this method.
        /// </summary>
        private void generateAdditionals()
        {
            _xmlDataAdditional = String.Empty;
            if ( _additionals == null )
                return;

            List<Fields.AdditionalField> normalAdds;
            if ( _additionals.TryGetValue( NormalAdditional, out normalAdds ) )
            {
                var sb = new StringBuilder();
                foreach ( var item in normalAdds )
                {
                    MapFormsRegister( item.Name, item.Value, sb );
                }

                _xmlDataAdditional = sb.ToString();
            }
        }

        /// <summary>
        /// Each element below the root becomes a field named with a DADOSADIC_ prefix and is filed
        /// by page when its closing tag is read. A name with a dot and without "_INF." goes under
        /// the text after the first dot, left-padded with zeros to five characters. For example
        /// "DADOSADIC_obs.2" goes under "00002", and other names go under "normal".
        /// </summary>
        public void LoadAdditionals()
        {
            if ( _additionals != null )
            {
                _additionals.Clear();
            }
            else
            {
                _additionals = new Dictionary<string, List<Fields.AdditionalField>>();
            }

            if ( !String.IsNullOrEmpty( _convert.AddDataXml ) )
            {
                var stringReader = new StringReader( _convert.AddDataXml );
                using ( var xmlTextReader = XmlReader.Create( stringReader ) )
                {
                    Fields.AdditionalField additional = null;
                    while ( xmlTextReader.Read() )
                    {
                        if ( xmlTextReader.Depth != 0 )
                        {
                            switch ( xmlTextReader.NodeType )
                            {
                                case XmlNodeType.Element:
                                    additional = new Fields.AdditionalField();
                                    additional.Name = "DADOSADIC_" + xmlTextReader.LocalName;
                                    break;
                                case XmlNodeType.Text:
                                    additional.Value = xmlTextReader.Value.ReplaceCharactersInXML();
                                    break;
                                case XmlNodeType.EndElement:
                                    var page = NormalAdditional;
                                    var dotIndex = additional.Name.IndexOf( "." );
                                    var finalIndex = additional.Name.IndexOf( "_INF." );
                                    if ( dotIndex != -1 && finalIndex == -1 )
                                    {
                                        page = additional.Name.Substring( dotIndex = dotIndex + 1 );
                                        page = page.PadLeft( 5, '0' );
                                    }
                                    else if ( additional.Name.Equals( "DADOSADIC_totalImpressoes" ) && !string.IsNullOrEmpty( additional.Value ) && !int.TryParse( additional.Value, out _totalAddPrint ) )
                                    {
                                        _totalAddPrint = -1;
                                    }

                                    List<Fields.AdditionalField> additionals;
                                    if ( !_additionals.TryGetValue( page, out additionals ) )
                                    {
                                        additionals = new List<Fields.AdditionalField>();
                                        _additionals[page] = additionals;
                                    }

                                    additional.Value = UpdateCaractereHtmlFromDataAdditional(additional.Value);

                                    additionals.Add( additional );
                                    break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets contingency from ide.tpEmis and the modal from ide.modal, then loads that modal's
        /// formulary settings. PrintNumber and BaseForm are parsed only when their tags appear in
        /// the additional data. Convert.ToInt32 throws FormatException on a non-numeric
        /// PrintNumber, and a blank BaseForm resets the base form to null.
        /// </summary>
        private void LoadGlodalDefinitions()
        {
            _contingency = _mdfeDataVO.ide.tpEmis.Equals( "2" );
            _modalType = GetModalType();
            SetFormularySettings();

            if ( _convert.AddDataXml.Contains( "<PrintNumber>" ) || 
                _convert.AddDataXml.Contains( "<BaseForm>" ))
            {
                var doc = XDocument.Parse( _convert.AddDataXml );

                var printNumber = doc.FindElement( "PrintNumber" )
                        .ValueOrDefault();

                if ( !String.IsNullOrWhiteSpace( printNumber ) )
                {
                    _printNumberFromDadosAdic = Convert.ToInt32( printNumber );
                }

                var baseForm = doc.FindElement( "BaseForm" )
                        .ValueOrDefault();

                if ( !String.IsNullOrWhiteSpace( baseForm ) )
                    _baseForm = baseForm;
                else
                    _baseForm = null;
            }
        }

        /// <summary>
        /// Maps ide.modal codes 1 to 4 to modal types; any other code, including null, gives
        /// Unknown.
        /// </summary>
        public ModalTypeEnum GetModalType()
        {            
            switch ( _mdfeDataVO.ide.modal )
            {                    
                case "1":
                    return ModalTypeEnum.Road;
                case "2":
                    return ModalTypeEnum.PlaneRoad;
                case "3":
                    return ModalTypeEnum.WayWater;
                case "4":
                    return ModalTypeEnum.RailRoad;
                default:
                    return ModalTypeEnum.Unknown;
            }
        }

        /// <summary>
        /// Names and item limits always come from the normal MDFe formulary, picked by modal.
        /// Unknown matches no case, so these fields keep whatever values they already held.
        /// </summary>
        private void SetFormularySettings()
        {
            var formulary = _convert.FormularyMDFe;

            switch ( _modalType )
            {                
                case ModalTypeEnum.Road:
                    _formularyNameFirstPage = formulary.RoadModal.FileNameFirstPage;
                    _formularyNameSecondPage = formulary.RoadModal.FileNameSecondPage;
                    _maxItemsInSecondPage = formulary.RoadModal.DocOriginNumberItemsSecondPage;
                    _maxItemsInFirstPage = formulary.RoadModal.DocOriginNumberItemsFirstPage;
                    break;
                case ModalTypeEnum.RailRoad:
                    _formularyNameFirstPage = formulary.RailRoadModal.FileNameFirstPage;
                    _formularyNameSecondPage = formulary.RailRoadModal.FileNameSecondPage;
                    _maxItemsInFirstPage = formulary.RailRoadModal.DocOriginNumberItemsFirstPage;
                    _maxItemsInSecondPage = formulary.RailRoadModal.DocOriginNumberItemsSecondPage;
                    break;
                case ModalTypeEnum.PlaneRoad:
                    _formularyNameFirstPage = formulary.WayAirModal.FileNameFirstPage;
                    _formularyNameSecondPage = formulary.WayAirModal.FileNameSecondPage;
                    _maxItemsInFirstPage = formulary.WayAirModal.DocOriginNumberItemsFirstPage;
                    _maxItemsInSecondPage = formulary.WayAirModal.DocOriginNumberItemsSecondPage;
                    break;
                case ModalTypeEnum.WayWater:
                    _formularyNameFirstPage = formulary.WayWaterModal.FileNameFirstPage;
                    _formularyNameSecondPage = formulary.WayWaterModal.FileNameSecondPage;
                    _maxItemsInFirstPage = formulary.WayWaterModal.DocOriginNumberItemsFirstPage;
                    _maxItemsInSecondPage = formulary.WayWaterModal.DocOriginNumberItemsSecondPage;
                    break;
            }
        }

        //MapFormsRegister
        private void MapFormsRegister( string tag, string value, string dataType, StringBuilder sb )
        {
            sb.Append( "<register><attribute>" );
            sb.Append( tag );

            sb.Append( "</attribute><value>" );
            sb.Append( value );
            sb.Append( "</value>" );

            if ( !string.IsNullOrEmpty( dataType ) )
            {
                sb.Append( "<datatype>" + dataType + "</datatype>" );
            }

            sb.Append( "</register>" );
            sb.Append( Environment.NewLine );
        }

        private void MapFormsRegister( string tag, string value, StringBuilder sb )
        {
            MapFormsRegister( tag, value, null, sb );
        }

        /// <summary>
        /// Exposes the MDFe mask map from MDFe100Mapper and the per-run format fields through the
        /// base class's overridable properties.
        /// </summary>
        public override IDictionary<string, MaskTypeEnum> MaskedFields => _maskedFields;

        public override IDictionary<string, Fields.FormatField> FormatFields => _formatFields;
        #endregion
    }
}
