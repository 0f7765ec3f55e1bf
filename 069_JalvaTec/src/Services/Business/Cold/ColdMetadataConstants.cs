/*
 * Supplies fixed strings that describe how stored fiscal documents are indexed and searched: four
 * date pattern strings, then eight XML metadata documents, one for NF-e, five for CT-e kinds and
 * database flavors, and one for MDF-e. Every member is static readonly, so each string is built
 * once when the type is first used and is read through the class name, never through an instance.
 * Each metadata string declares its fields as search, common and document elements, then ends with
 * an additionalparameters block whose item values repeat the names of fields declared earlier in
 * that same string. The class holds no mutable state and needs no particular call order.
 */
namespace JalvaTec.Services.Business.Cold
{
    /// <summary>
    /// Sealed and made only of static members, so it acts as a named group of constants: no type
    /// can derive from it and an instance carries nothing. The members are static readonly rather
    /// than const. That means they cannot be used where C# demands a compile-time constant, such as
    /// attribute arguments or switch case labels. It also means other assemblies read the current
    /// value at run time instead of a copy fixed into them when they were compiled, so editing a
    /// string here takes effect without rebuilding its readers.
    /// </summary>
    public sealed class ColdMetadataConstants
    {
        /// <summary>
        /// Public and empty; since every member is static, an instance offers nothing that the
        /// class name alone does not.
        /// </summary>
        public ColdMetadataConstants()
        {
        }

        /// <summary>
        /// A .NET custom pattern of day, month and four-digit year separated by slashes, with no
        /// time part. dd and MM pad to two digits, so day nine of month three comes out as 09/03
        /// followed by the year. In .NET patterns the slash stands for the culture's date
        /// separator, not a fixed character, so formatting under a culture whose separator is a
        /// dash or a dot yields that character unless the invariant culture is supplied. Every
        /// NF-e, CT-e and MDF-e string below uses the same day-first order for typed dates.
        /// </summary>
        public static readonly string DefaultDateTimeFormat = "dd/MM/yyyy";

        /// <summary>
        /// Written with the uppercase tokens of Oracle's TO_CHAR and TO_DATE format models, not
        /// .NET custom specifiers. MI is minutes here, whereas MM in a .NET pattern is the month.
        /// HH is a 12-hour hour, which is why the PM meridian token is needed to tell morning from
        /// afternoon. A time of 14:05:09 renders as 02:05:09 PM, and a morning time shows AM in the
        /// same place, whichever of the two indicators the pattern itself is written with.
        /// </summary>
        public static readonly string DefaultOracleDateTimeFormat = "DD/MM/YYYY HH:MI:SS PM";

        /// <summary>
        /// A date-only Oracle format model with the same day, month, year order and slash
        /// separators as DefaultDateTimeFormat. Text produced by that .NET pattern under a culture
        /// whose date separator is a slash, such as 09/03 followed by a four-digit year, therefore
        /// reads back under this model without reordering. This holds because DD and MM both expect
        /// two digits and YYYY expects four.
        /// </summary>
        public static readonly string DefaultOracleDateFormat = "DD/MM/YYYY";

        /// <summary>
        /// Uses HH24, a 24-hour hour, so no meridian token is needed. A time of 14:05:09 stays
        /// 14:05:09, while DefaultOracleDateTimeFormat would render it as 02:05:09 PM. The exact
        /// text matches the inputformat and databaseformat of IDE_DHEMI in DacteMetadataDB2,
        /// DacteEntryMetadataDB2 and DacteOSMetadataDB2. Editing this constant leaves those three
        /// embedded copies unchanged, so the two would then differ.
        /// </summary>
        public static readonly string DefaultDB2DateTimeFormat = "DD/MM/YYYY HH24:MI:SS";

        #region Metadados Documento

        #region NFE

        public static readonly string DanfeMetadata = @"<?xml version=""1.0"" encoding=""utf-8""?>
<metadata xmlns=""http://tempuri.org/XMLSchema.xsd"" name="""" version=""1"" specialkind=""NFE"" allowmultiplepages=""true"" invertuserpermissionlogicaloperator=""false"">
	<fields>
		<search name=""IDE_SERIE"" databasename=""IDE_SERIE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""8"" inputformat="""" databaseformat="""" description=""Série"" visible=""true"" order=""1"" required=""true"" searchtype=""0"">
			<string primarylabel=""Série"" size=""8""/>
		</search>
		<search name=""IDE_NNF"" databasename=""IDE_NNF"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""8"" inputformat="""" databaseformat="""" description=""Número da Nota"" visible=""true"" order=""2"" required=""true"" searchtype=""0"">
			<string primarylabel=""Número da Nota"" size=""19""/>
		</search>
		<search name=""IDE_ID"" databasename=""IDE_ID"" isidentifier=""True"" allowable=""False"" description=""Identificador da NF-e"" fieldkind=""string"" required=""true"" size=""47"" inputformat="""" databaseformat="""" decimal=""0"" visible=""true"" order=""3""  searchtype=""0"" substrregex="""">
			<string primarylabel=""Chave NF-e"" size=""47""/>
		</search>	
		<search name=""EMIT_XNOME"" databasename=""EMIT_XNOME"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""65"" inputformat="""" databaseformat="""" description=""Razão social do Emitente"" visible=""true"" order=""4"" required=""true"" searchtype=""0"">
			<string primarylabel=""Razão social do Emitente"" size=""65""/>
		</search>		
		<search name=""IDE_DEMI"" databasename=""IDE_DEMI"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy"" databaseformat=""yyyy-MM-dd"" description=""Data de Emissão"" visible=""true"" order=""5"" required=""true"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Data de Emissão"" size=""10""/>
		</search>
		<search name=""EMIT_CNPJ"" databasename=""EMIT_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do Emitente"" visible=""true"" order=""6"" required=""true"" searchtype=""0"">
			<string primarylabel=""CNPJ do Emitente"" size=""20""/>
		</search>
		<search name=""DEST_CNPJ"" databasename=""DEST_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do Destinatário"" visible=""true"" order=""7"" required=""true"" searchtype=""0"">
			<string primarylabel=""CNPJ do Destinatário"" size=""20""/>
		</search>
		<search name=""DEST_CPF"" databasename=""DEST_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CPF do Destinatário"" visible=""true"" order=""8"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do Destinatário"" size=""14""/>
		</search>
        <search name=""DEST_XNOME"" databasename=""DEST_XNOME"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""65"" inputformat="""" databaseformat="""" description=""Razão social do Destinatário"" visible=""true"" order=""9"" required=""false"" searchtype=""2"">
			<string primarylabel=""Razão social do Destinatário"" size=""65""/>
		</search>
        <search name=""IDE_FINNFE"" databasename=""IDE_FINNFE"" isidentifier=""False"" allowable=""False"" description=""Finalidade de emissão da NF-e"" fieldkind=""integer"" required=""false"" size=""0"" inputformat="""" databaseformat="""" decimal=""0"" visible=""true"" searchtype=""0"" substrregex="""">
            <combo primarylabel=""Finalidade de emissão da NF-e"" size=""8"" sorted=""false"" readonly=""true"" defaultSelected=""-1""><items id="""" item=""TODOS"" /><items id="""" item=""1 - NF-e normal"" /><items id="""" item=""2 - NF-e complementar"" /><items id="""" item=""3 - NF-e de ajuste"" /><items id="""" item=""4 - Devolução de Mercadoria"" /></combo>
        </search>
        <common name=""IDE_CUF"" databasename=""IDE_CUF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""3"" inputformat="""" databaseformat="""" description=""UF"" visible=""true"" order=""9"" required=""true""/>
		<common name=""IDE_MOD"" databasename=""IDE_MOD"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""6"" inputformat="""" databaseformat="""" description=""Modelo"" visible=""true"" order=""10"" required=""true""/>
		<common name=""IDE_CNF"" databasename=""IDE_CNF"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""20"" inputformat="""" databaseformat="""" description=""Código numérico"" visible=""true"" order=""11"" required=""true""/>		
		<common name=""IDE_NATOP"" databasename=""IDE_NATOP"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""60"" inputformat="""" databaseformat="""" description=""Natureza da Operação"" visible=""true"" order=""12"" required=""true""/>		
		<common name=""EMIT_IE"" databasename=""EMIT_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do Emitente"" visible=""true"" order=""13"" required=""true""/>
		<common name=""DEST_IE"" databasename=""DEST_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do Destinatário"" visible=""true"" order=""14"" required=""true""/>	    
		<common name=""DEST_ENDERDEST_UF"" databasename=""DEST_ENDERDEST_UF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""4"" inputformat="""" databaseformat="""" description=""UF Destinatário"" visible=""true"" order=""16"" required=""true""/>
		<common name=""TOTAL_ICMSTOT_VBC"" databasename=""TOTAL_ICMSTOT_VBC"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" description=""Base cálculo ICMS"" visible=""true"" order=""17"" required=""true""/>
		<common name=""TOTAL_ICMSTOT_VBCST"" databasename=""TOTAL_ICMSTOT_VBCST"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" description=""Base Cálculo ICMS Substituto"" visible=""true"" order=""18"" required=""true""/>
		<common name=""TOTAL_ICMSTOT_VPROD"" databasename=""TOTAL_ICMSTOT_VPROD"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" description=""Total de produtos"" visible=""true"" order=""19"" required=""true""/>
		<common name=""TOTAL_ICMSTOT_VICMS"" databasename=""TOTAL_ICMSTOT_VICMS"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" description=""Valor ICMS"" visible=""true"" order=""20"" required=""true""/>
		<common name=""TOTAL_ICMSTOT_VST"" databasename=""TOTAL_ICMSTOT_VST"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" description=""Valor ICMS Substituto"" visible=""true"" order=""21"" required=""true""/>		
		<common name=""TOTAL_ICMSTOT_VIPI"" databasename=""TOTAL_ICMSTOT_IPI"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" description=""Valor IPI"" visible=""true"" order=""22"" required=""false""/>
		<common name=""TOTAL_ICMSTOT_VPIS"" databasename=""TOTAL_ICMSTOT_PIS"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" description=""Valor PIS"" visible=""true"" order=""23"" required=""false""/>
		<common name=""TOTAL_ICMSTOT_VCOFINS"" databasename=""TOTAL_ICMSTOT_COFINS"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" description=""Valor COFINS"" visible=""true"" order=""24"" required=""false""/>		
		<common name=""TOTAL_ISSQNTOT_VBC"" databasename=""TOTAL_ISSQNTOT_VBC"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" description=""Base Cálculo ISS"" visible=""true"" order=""25"" required=""false""/>		
		<common name=""TOTAL_ISTOT_VIS"" databasename=""TOTAL_ISTOT_VIS"" isidentifier=""False"" allowable=""False"" description=""IS"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true"" order=""26"" required=""false""/>        
        <common name=""TOTAL_IBSCBSTOT_GIBS_VIBS"" databasename=""TOTAL_IBSCBSTOT_GIBS_VIBS"" isidentifier=""False"" allowable=""False"" description=""IBS"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true"" order=""27"" required=""false""/>        
        <common name=""TOTAL_IBSCBSTOT_GCBS_VCBS"" databasename=""TOTAL_IBSCBSTOT_GCBS_VCBS"" isidentifier=""False"" allowable=""False"" description=""CBS"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true"" order=""28"" required=""false""/>      
	   	<common name=""TRANSP_TRANSPORTA_CNPJ"" databasename=""TRANSP_TRANSPORTA_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ Transportadora"" visible=""true"" order=""29"" required=""false""/>
		<common name=""TRANSP_IE"" databasename=""TRANSP_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""Inscrição Estadual Transportadora"" visible=""false"" order=""30"" required=""false""/>
		<common name=""TRANSP_VEICTRANSP_PLACA"" databasename=""TRANSP_VEICTRANSP_PLACA"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""10"" inputformat="""" databaseformat="""" description=""Placa Veículo Transportadora"" visible=""true"" order=""31"" required=""false""/>			
		<common name=""IDE_TPEMIS"" databasename=""IDE_TPEMIS"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""6"" inputformat="""" databaseformat="""" description=""Tipo de Emissão"" visible=""true"" order=""32"" required=""true""/>
		<common name=""STATUSNFE"" databasename=""STATUSNFE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""3"" inputformat="""" databaseformat="""" description=""Status da NF-e"" visible=""true"" required=""false""/>
		<common name=""XML_AUT"" databasename=""XML_AUT"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML Autorização de Uso"" visible=""false"" required=""false""/>
		<common name=""XML_CANC"" databasename=""XML_CANC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML Cancelamento"" visible=""false"" required=""false""/>
		<common name=""XML_NFE"" databasename=""XML_NFE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML da NF-e"" visible=""false"" required=""false""/>
		<common name=""XML_DADOSADIC"" databasename=""XML_DADOSADIC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML Dados Adicionais"" visible=""false"" required=""false""/>
		<document name=""DOC_NFE"" databasename=""DOC_NFE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" documentkind=""FDF"" description=""Documento da NF-e""/>
        <common name=""TOTAL_ICMSTOT_VNF"" databasename=""TOTAL_ICMSTOT_VNF"" isidentifier=""False"" allowable=""False"" description=""Valor Total da NF-e"" fieldkind=""double"" required=""true"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>   
        <common name=""TOTAL_VNFTOT"" databasename=""TOTAL_VNFTOT"" isidentifier=""False"" allowable=""False"" description=""Total (IS/IBS/CBS)"" fieldkind=""double"" required=""false"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>        
		<search name=""COMPRA_XPED"" databasename=""COMPRA_XPED"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""60"" inputformat="""" databaseformat="""" description=""Pedido de Compra"" visible=""true"" required=""false"" searchtype=""0"">
			<string primarylabel=""Pedido de Compra"" size=""60""/>
		</search>
		<search name=""LASTINTERACTION"" databasename=""LASTINTERACTION"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""dd/MM/yyyy HH:mm:ss"" description=""Última iteração"" visible=""true"" required=""false"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Última iteração"" size=""10""/>
		</search>
	</fields>
	<additionalparameters>
		<item name=""statusfield"" value=""STATUSNFE""/>
		<item name=""accesskeyfield"" value=""IDE_ID""/>
		<item name=""cancelfield"" value=""XML_CANC""/>
		<item name=""authorizationfield"" value=""XML_AUT""/>
		<item name=""nfefield"" value=""XML_NFE""/>
		<item name=""additionaldatafield"" value=""XML_DADOSADIC""/>
	</additionalparameters>
</metadata>";
        #endregion NFE

        #region CTE

        /// <summary>
        /// CT-e layout with specialkind CTE. IDE_DHEMI takes input as day-first date plus 24-hour
        /// time. Its database pattern yyyy-MM-dd'T'HH:mm:ss puts the year first, and the quoted T
        /// is a literal letter between the date and the time, so a time of 14:05:09 follows the T
        /// unchanged. Each party has a CNPJ and a CPF search field: REM, EXPED, RECEB, TOMADOR and
        /// DEST. IDE_ID is the identifier search field, sized 47. Compared with DacteMetadataDB2,
        /// this string also has the DEST_XNOME search field and the IMP_VTOTDFE total. The roles in
        /// additionalparameters use ctefield and STATUS_CTE instead of the NF-e names.
        /// </summary>
        public static readonly string DacteMetadata = @"<?xml version=""1.0"" encoding=""utf-8""?>
<metadata xmlns=""http://tempuri.org/XMLSchema.xsd"" name="""" version=""1"" specialkind=""CTE"" allowmultiplepages=""true"" invertuserpermissionlogicaloperator=""false"">
	<fields>
		<search name=""IDE_SERIE"" databasename=""IDE_SERIE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""8"" inputformat="""" databaseformat="""" description=""Série"" visible=""true"" order=""1"" required=""true"" searchtype=""0"">
			<string primarylabel=""Série"" size=""8""/>
		</search>
		<search name=""IDE_NCT"" databasename=""IDE_NCT"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""10"" inputformat="""" databaseformat="""" description=""Número do conhecimento"" visible=""true"" order=""2"" required=""true"" searchtype=""0"">
			<string primarylabel=""Número do conhecimento"" size=""10""/>
		</search>
		<search name=""IDE_DHEMI"" databasename=""IDE_DHEMI"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""yyyy-MM-dd'T'HH:mm:ss"" description=""Data de Emissão"" visible=""true"" order=""3"" required=""true"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Data de Emissão"" size=""10""/>
		</search>
		<search name=""EMIT_CNPJ"" databasename=""EMIT_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do emitente"" visible=""true"" order=""4"" required=""true"" searchtype=""0"">
			<string primarylabel=""CNPJ do emitente"" size=""20""/>
		</search>
		<search name=""REM_CNPJ"" databasename=""REM_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do remetente"" visible=""true"" order=""5"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do remetente"" size=""20""/>
		</search>
		<search name=""REM_CPF"" databasename=""REM_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do remetente"" visible=""true"" order=""6"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do remetente"" size=""15""/>
		</search>
		<search name=""EXPED_CNPJ"" databasename=""EXPED_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do expedidor"" visible=""true"" order=""7"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do expedidor"" size=""20""/>
		</search>
		<search name=""EXPED_CPF"" databasename=""EXPED_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do expedidor"" visible=""true"" order=""8"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do expedidor"" size=""15""/>
		</search>
		<search name=""RECEB_CNPJ"" databasename=""RECEB_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do recebedor"" visible=""true"" order=""9"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do recebedor"" size=""20""/>
		</search>
		<search name=""RECEB_CPF"" databasename=""RECEB_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do recebedor"" visible=""true"" order=""10"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do recebedor"" size=""15""/>
		</search>
		<search name=""TOMADOR_CNPJ"" databasename=""TOMADOR_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do tomador"" visible=""true"" order=""11"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do tomador"" size=""20""/>
		</search>
		<search name=""TOMADOR_CPF"" databasename=""TOMADOR_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do tomador"" visible=""true"" order=""11"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do tomador"" size=""20""/>
		</search>
		<search name=""DEST_CNPJ"" databasename=""DEST_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do destinatário"" visible=""true"" order=""12"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do destinatário"" size=""20""/>
		</search>
		<search name=""DEST_CPF"" databasename=""DEST_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do destinatário"" visible=""true"" order=""13"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do destinatário"" size=""11""/>
		</search>
        <search name=""DEST_XNOME"" databasename=""DEST_XNOME"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""65"" inputformat="""" databaseformat="""" description=""Razão Social do Destinatário"" visible=""true"" order=""14"" required=""false"" searchtype=""2"">
			<string primarylabel=""Razão Social do Destinatário"" size=""65""/>
		</search>
		<common name=""IDE_MODAL"" databasename=""IDE_MODAL"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Modal"" visible=""true"" order=""14"" required=""true""/>
		<common name=""IDE_TPSERV"" databasename=""IDE_TPSERV"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Tipo do serviço"" visible=""true"" order=""15"" required=""true""/>
		<common name=""EMIT_IE"" databasename=""EMIT_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do emitente"" visible=""true"" order=""16"" required=""true""/>
		<common name=""REM_IE"" databasename=""REM_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do remetente"" visible=""true"" order=""17"" required=""false""/>
		<common name=""EXPED_IE"" databasename=""EXPED_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do expedidor"" visible=""true"" order=""18"" required=""false""/>
		<common name=""RECEB_IE"" databasename=""RECEB_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do recebedor"" visible=""true"" order=""19"" required=""false""/>
		<common name=""DEST_IE"" databasename=""DEST_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""IE do destinatário"" visible=""true"" order=""20"" required=""false""/>
		<common name=""IDE_CCT"" databasename=""IDE_CCT"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""9"" inputformat="""" databaseformat="""" description=""Código Numérico"" visible=""true"" order=""21"" required=""true""/>		
        <search name=""IDE_ID"" databasename=""IDE_ID"" isidentifier=""True"" allowable=""False"" description=""Identificador do CT-e"" fieldkind=""string"" required=""true"" size=""47"" inputformat="""" databaseformat="""" decimal=""0"" visible=""true"" order=""22""  searchtype=""0"" substrregex="""">
            <string primarylabel=""Chave CT-e"" size=""47""/>
        </search>
		<common name=""MODAL_SUBTIPO"" databasename=""MODAL_SUBTIPO"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Sub-Tipo do Modal"" visible=""true"" order=""23"" required=""false""/>
		<common name=""STATUS_CTE"" databasename=""STATUS_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""3"" inputformat="""" databaseformat="""" description=""Status do CT-e"" visible=""true"" required=""false""/>
		<common name=""XML_AUT"" databasename=""XML_AUT"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML autorização de uso"" visible=""false"" required=""false""/>
		<common name=""XML_CANC"" databasename=""XML_CANC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML cancelamento"" visible=""false"" required=""false""/>
		<common name=""XML_CTE"" databasename=""XML_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML do CT-e"" visible=""false"" required=""false""/>
		<common name=""XML_DADOSADIC"" databasename=""XML_DADOSADIC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML Dados Adicionais"" visible=""false"" required=""false""/>
		<document name=""DOC_CTE"" databasename=""DOC_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" documentkind=""FDF"" description=""Documento do CT-e""/>
        <common name=""VPREST_VTPREST"" databasename=""VPREST_VTPREST"" isidentifier=""False"" allowable=""False"" description=""Valor Total do CT-e"" fieldkind=""double"" required=""true"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>
        <common name=""IMP_VTOTDFE"" databasename=""IMP_VTOTDFE"" isidentifier=""False"" allowable=""False"" description=""Total (IS/IBS/CBS)"" fieldkind=""double"" required=""false"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>		
<search name=""LASTINTERACTION"" databasename=""LASTINTERACTION"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""dd/MM/yyyy HH:mm:ss"" description=""Última iteração"" visible=""true"" required=""false"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Última iteração"" size=""10""/>
		</search>
	</fields>
	<additionalparameters>
		<item name=""statusfield"" value=""STATUS_CTE""/>
		<item name=""accesskeyfield"" value=""IDE_ID""/>
		<item name=""cancelfield"" value=""XML_CANC""/>
		<item name=""authorizationfield"" value=""XML_AUT""/>
		<item name=""ctefield"" value=""XML_CTE""/>
		<item name=""additionaldatafield"" value=""XML_DADOSADIC""/>
	</additionalparameters>
</metadata>";

        /// <summary>
        /// CT-e layout with specialkind CTEEntrada. It shares the date patterns and party search
        /// fields of DacteMetadata. Here IDE_ID is declared as a common element with size 50 and
        /// decimal -1, not as a search element, so this layout gives no search control for the
        /// access key. IDE_ID is still the only field flagged as identifier, and accesskeyfield
        /// still names it. The string has no document element and no DEST_XNOME field. It does keep
        /// VPREST_VTPREST, IMP_VTOTDFE and the same six additionalparameters roles as the other
        /// CT-e strings.
        /// </summary>
        public static readonly string DacteEntryMetadata = @"<?xml version=""1.0"" encoding=""utf-8""?>
<metadata xmlns=""http://tempuri.org/XMLSchema.xsd"" name="""" version=""1"" specialkind=""CTEEntrada"" allowmultiplepages=""true"" invertuserpermissionlogicaloperator=""false"">
	<fields>
		<search name=""IDE_SERIE"" databasename=""IDE_SERIE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""8"" inputformat="""" databaseformat="""" description=""Série"" visible=""true"" order=""1"" required=""true"" searchtype=""0"">
			<string primarylabel=""Série"" size=""8""/>
		</search>
		<search name=""IDE_NCT"" databasename=""IDE_NCT"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""10"" inputformat="""" databaseformat="""" description=""Número do conhecimento"" visible=""true"" order=""2"" required=""true"" searchtype=""0"">
			<string primarylabel=""Número do conhecimento"" size=""10""/>
		</search>
		<search name=""IDE_DHEMI"" databasename=""IDE_DHEMI"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""yyyy-MM-dd'T'HH:mm:ss"" description=""Data de Emissão"" visible=""true"" order=""3"" required=""true"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Data de Emissão"" size=""10""/>
		</search>
		<search name=""EMIT_CNPJ"" databasename=""EMIT_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do emitente"" visible=""true"" order=""4"" required=""true"" searchtype=""0"">
			<string primarylabel=""CNPJ do emitente"" size=""20""/>
		</search>
		<search name=""REM_CNPJ"" databasename=""REM_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do remetente"" visible=""true"" order=""5"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do remetente"" size=""20""/>
		</search>
		<search name=""REM_CPF"" databasename=""REM_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do remetente"" visible=""true"" order=""6"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do remetente"" size=""15""/>
		</search>
		<search name=""EXPED_CNPJ"" databasename=""EXPED_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do expedidor"" visible=""true"" order=""7"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do expedidor"" size=""20""/>
		</search>
		<search name=""EXPED_CPF"" databasename=""EXPED_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do expedidor"" visible=""true"" order=""8"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do expedidor"" size=""15""/>
		</search>
		<search name=""RECEB_CNPJ"" databasename=""RECEB_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do recebedor"" visible=""true"" order=""9"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do recebedor"" size=""20""/>
		</search>
		<search name=""RECEB_CPF"" databasename=""RECEB_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do recebedor"" visible=""true"" order=""10"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do recebedor"" size=""15""/>
		</search>
		<search name=""TOMADOR_CNPJ"" databasename=""TOMADOR_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do tomador"" visible=""true"" order=""11"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do tomador"" size=""20""/>
		</search>
		<search name=""TOMADOR_CPF"" databasename=""TOMADOR_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do tomador"" visible=""true"" order=""11"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do tomador"" size=""20""/>
		</search>
		<search name=""DEST_CNPJ"" databasename=""DEST_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do destinatário"" visible=""true"" order=""12"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do destinatário"" size=""20""/>
		</search>
		<search name=""DEST_CPF"" databasename=""DEST_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do destinatário"" visible=""true"" order=""13"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do destinatário"" size=""11""/>
		</search>
		<common name=""IDE_MODAL"" databasename=""IDE_MODAL"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Modal"" visible=""true"" order=""14"" required=""true""/>
		<common name=""IDE_TPSERV"" databasename=""IDE_TPSERV"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Tipo do serviço"" visible=""true"" order=""15"" required=""true""/>
		<common name=""EMIT_IE"" databasename=""EMIT_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do emitente"" visible=""true"" order=""16"" required=""true""/>
		<common name=""REM_IE"" databasename=""REM_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do remetente"" visible=""true"" order=""17"" required=""false""/>
		<common name=""EXPED_IE"" databasename=""EXPED_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do expedidor"" visible=""true"" order=""18"" required=""false""/>
		<common name=""RECEB_IE"" databasename=""RECEB_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do recebedor"" visible=""true"" order=""19"" required=""false""/>
		<common name=""DEST_IE"" databasename=""DEST_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""IE do destinatário"" visible=""true"" order=""20"" required=""false""/>
		<common name=""IDE_CCT"" databasename=""IDE_CCT"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""9"" inputformat="""" databaseformat="""" description=""Código Numérico"" visible=""true"" order=""21"" required=""true""/>
		<common name=""IDE_ID"" databasename=""IDE_ID"" isidentifier=""True"" allowable=""False"" description=""Id do CT-e"" fieldkind=""string"" order=""22"" required=""true"" size=""50"" inputformat="""" databaseformat="""" decimal=""-1"" visible=""true""/>
		<common name=""MODAL_SUBTIPO"" databasename=""MODAL_SUBTIPO"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Sub-Tipo do Modal"" visible=""true"" order=""23"" required=""false""/>
		<common name=""STATUS_CTE"" databasename=""STATUS_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""3"" inputformat="""" databaseformat="""" description=""Status do CT-e"" visible=""true"" required=""false""/>
		<common name=""XML_AUT"" databasename=""XML_AUT"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML autorização de uso"" visible=""false"" required=""false""/>
		<common name=""XML_CANC"" databasename=""XML_CANC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML cancelamento"" visible=""false"" required=""false""/>
		<common name=""XML_CTE"" databasename=""XML_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML do CT-e"" visible=""false"" required=""false""/>
		<common name=""XML_DADOSADIC"" databasename=""XML_DADOSADIC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML Dados Adicionais"" visible=""false"" required=""false""/>
        <common name=""VPREST_VTPREST"" databasename=""VPREST_VTPREST"" isidentifier=""False"" allowable=""False"" description=""Valor Total do CT-e"" fieldkind=""double"" required=""true"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>
        <common name=""IMP_VTOTDFE"" databasename=""IMP_VTOTDFE"" isidentifier=""False"" allowable=""False"" description=""Total (IS/IBS/CBS)"" fieldkind=""double"" required=""false"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>		
<search name=""LASTINTERACTION"" databasename=""LASTINTERACTION"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""dd/MM/yyyy HH:mm:ss"" description=""Última iteração"" visible=""true"" required=""false"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Última iteração"" size=""10""/>
		</search>
	</fields>
	<additionalparameters>
		<item name=""statusfield"" value=""STATUS_CTE""/>
		<item name=""accesskeyfield"" value=""IDE_ID""/>
		<item name=""cancelfield"" value=""XML_CANC""/>
		<item name=""authorizationfield"" value=""XML_AUT""/>
		<item name=""ctefield"" value=""XML_CTE""/>
		<item name=""additionaldatafield"" value=""XML_DADOSADIC""/>
	</additionalparameters>
</metadata>";

        /// <summary>
        /// Same specialkind CTE as DacteMetadata, so the kind value alone does not tell the two
        /// strings apart. IDE_DHEMI is declared with fieldkind timesTamp, and its input and
        /// database patterns are both the DefaultDB2DateTimeFormat text, so typed and stored values
        /// share one layout. LASTINTERACTION keeps the .NET-style dd/MM/yyyy HH:mm:ss on both
        /// sides, as in every other string here. Compared with DacteMetadata, this string lacks the
        /// DEST_XNOME search field and the IMP_VTOTDFE total. It keeps the DOC_CTE document element
        /// and IDE_ID as a 47-size search field.
        /// </summary>
        public static readonly string DacteMetadataDB2 = @"<?xml version=""1.0"" encoding=""utf-8""?>
<metadata xmlns=""http://tempuri.org/XMLSchema.xsd"" name="""" version=""1"" specialkind=""CTE"" allowmultiplepages=""true"" invertuserpermissionlogicaloperator=""false"">
	<fields>
		<search name=""IDE_SERIE"" databasename=""IDE_SERIE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""8"" inputformat="""" databaseformat="""" description=""Série"" visible=""true"" order=""1"" required=""true"" searchtype=""0"">
			<string primarylabel=""Série"" size=""8""/>
		</search>
		<search name=""IDE_NCT"" databasename=""IDE_NCT"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""10"" inputformat="""" databaseformat="""" description=""Número do conhecimento"" visible=""true"" order=""2"" required=""true"" searchtype=""0"">
			<string primarylabel=""Número do conhecimento"" size=""10""/>
		</search>
		<search name=""IDE_DHEMI"" databasename=""IDE_DHEMI"" isidentifier=""false"" allowable=""false"" fieldkind=""timesTamp"" size=""10"" inputformat=""DD/MM/YYYY HH24:MI:SS"" databaseformat=""DD/MM/YYYY HH24:MI:SS"" description=""Data de Emissão"" visible=""true"" order=""3"" required=""true"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Data de Emissão"" size=""10""/>
		</search>
		<search name=""EMIT_CNPJ"" databasename=""EMIT_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do emitente"" visible=""true"" order=""4"" required=""true"" searchtype=""0"">
			<string primarylabel=""CNPJ do emitente"" size=""20""/>
		</search>
		<search name=""REM_CNPJ"" databasename=""REM_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do remetente"" visible=""true"" order=""5"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do remetente"" size=""20""/>
		</search>
		<search name=""REM_CPF"" databasename=""REM_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do remetente"" visible=""true"" order=""6"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do remetente"" size=""15""/>
		</search>
		<search name=""EXPED_CNPJ"" databasename=""EXPED_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do expedidor"" visible=""true"" order=""7"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do expedidor"" size=""20""/>
		</search>
		<search name=""EXPED_CPF"" databasename=""EXPED_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do expedidor"" visible=""true"" order=""8"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do expedidor"" size=""15""/>
		</search>
		<search name=""RECEB_CNPJ"" databasename=""RECEB_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do recebedor"" visible=""true"" order=""9"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do recebedor"" size=""20""/>
		</search>
		<search name=""RECEB_CPF"" databasename=""RECEB_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do recebedor"" visible=""true"" order=""10"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do recebedor"" size=""15""/>
		</search>
		<search name=""TOMADOR_CNPJ"" databasename=""TOMADOR_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do tomador"" visible=""true"" order=""11"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do tomador"" size=""20""/>
		</search>
		<search name=""TOMADOR_CPF"" databasename=""TOMADOR_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CNPJ do tomador"" visible=""true"" order=""11"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do tomador"" size=""20""/>
		</search>
		<search name=""DEST_CNPJ"" databasename=""DEST_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do destinatário"" visible=""true"" order=""12"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do destinatário"" size=""20""/>
		</search>
		<search name=""DEST_CPF"" databasename=""DEST_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do destinatário"" visible=""true"" order=""13"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do destinatário"" size=""11""/>
		</search>
		<common name=""IDE_MODAL"" databasename=""IDE_MODAL"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Modal"" visible=""true"" order=""14"" required=""true""/>
		<common name=""IDE_TPSERV"" databasename=""IDE_TPSERV"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Tipo do serviço"" visible=""true"" order=""15"" required=""true""/>
		<common name=""EMIT_IE"" databasename=""EMIT_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do emitente"" visible=""true"" order=""16"" required=""true""/>
		<common name=""REM_IE"" databasename=""REM_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do remetente"" visible=""true"" order=""17"" required=""false""/>
		<common name=""EXPED_IE"" databasename=""EXPED_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do expedidor"" visible=""true"" order=""18"" required=""false""/>
		<common name=""RECEB_IE"" databasename=""RECEB_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do recebedor"" visible=""true"" order=""19"" required=""false""/>
		<common name=""DEST_IE"" databasename=""DEST_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""IE do destinatário"" visible=""true"" order=""20"" required=""false""/>
		<common name=""IDE_CCT"" databasename=""IDE_CCT"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""9"" inputformat="""" databaseformat="""" description=""Código Numérico"" visible=""true"" order=""21"" required=""true""/>		
        <search name=""IDE_ID"" databasename=""IDE_ID"" isidentifier=""True"" allowable=""False"" description=""Identificador do CT-e"" fieldkind=""string"" required=""true"" size=""47"" inputformat="""" databaseformat="""" decimal=""0"" visible=""true"" order=""22""  searchtype=""0"" substrregex="""">
            <string primarylabel=""Chave CT-e"" size=""47""/>
        </search>
        <common name=""MODAL_SUBTIPO"" databasename=""MODAL_SUBTIPO"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Sub-Tipo do Modal"" visible=""true"" order=""23"" required=""false""/>
		<common name=""STATUS_CTE"" databasename=""STATUS_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""3"" inputformat="""" databaseformat="""" description=""Status do CT-e"" visible=""true"" required=""false""/>
		<common name=""XML_AUT"" databasename=""XML_AUT"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML autorização de uso"" visible=""false"" required=""false""/>
		<common name=""XML_CANC"" databasename=""XML_CANC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML cancelamento"" visible=""false"" required=""false""/>
		<common name=""XML_CTE"" databasename=""XML_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML do CT-e"" visible=""false"" required=""false""/>
		<common name=""XML_DADOSADIC"" databasename=""XML_DADOSADIC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML Dados Adicionais"" visible=""false"" required=""false""/>
		<document name=""DOC_CTE"" databasename=""DOC_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" documentkind=""FDF"" description=""Documento do CT-e""/>
        <common name=""VPREST_VTPREST"" databasename=""VPREST_VTPREST"" isidentifier=""False"" allowable=""False"" description=""Valor Total do CT-e"" fieldkind=""double"" required=""true"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>
		<search name=""LASTINTERACTION"" databasename=""LASTINTERACTION"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""dd/MM/yyyy HH:mm:ss"" description=""Última iteração"" visible=""true"" required=""false"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Última iteração"" size=""10""/>
		</search>
	</fields>
	<additionalparameters>
		<item name=""statusfield"" value=""STATUS_CTE""/>
		<item name=""accesskeyfield"" value=""IDE_ID""/>
		<item name=""cancelfield"" value=""XML_CANC""/>
		<item name=""authorizationfield"" value=""XML_AUT""/>
		<item name=""ctefield"" value=""XML_CTE""/>
		<item name=""additionaldatafield"" value=""XML_DADOSADIC""/>
	</additionalparameters>
</metadata>";

        /// <summary>
        /// CTEEntrada layout paired with DefaultDB2DateTimeFormat: IDE_DHEMI is a timesTamp field
        /// whose input and database patterns are both the HH24 pattern. Unlike DacteEntryMetadata,
        /// IDE_ID here is a search element sized 47 with a string control, so the access key can be
        /// searched. Like that string, it has no document element. It also lacks IMP_VTOTDFE,
        /// matching DacteMetadataDB2. The party search fields, common fields and
        /// additionalparameters roles are the same as in the other CT-e strings, so role lookups by
        /// ctefield or statusfield resolve to identical field names across them.
        /// </summary>
        public static readonly string DacteEntryMetadataDB2 = @"<?xml version=""1.0"" encoding=""utf-8""?>
<metadata xmlns=""http://tempuri.org/XMLSchema.xsd"" name="""" version=""1"" specialkind=""CTEEntrada"" allowmultiplepages=""true"" invertuserpermissionlogicaloperator=""false"">
	<fields>
		<search name=""IDE_SERIE"" databasename=""IDE_SERIE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""8"" inputformat="""" databaseformat="""" description=""Série"" visible=""true"" order=""1"" required=""true"" searchtype=""0"">
			<string primarylabel=""Série"" size=""8""/>
		</search>
		<search name=""IDE_NCT"" databasename=""IDE_NCT"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""10"" inputformat="""" databaseformat="""" description=""Número do conhecimento"" visible=""true"" order=""2"" required=""true"" searchtype=""0"">
			<string primarylabel=""Número do conhecimento"" size=""10""/>
		</search>
		<search name=""IDE_DHEMI"" databasename=""IDE_DHEMI"" isidentifier=""false"" allowable=""false"" fieldkind=""timesTamp"" size=""10"" inputformat=""DD/MM/YYYY HH24:MI:SS"" databaseformat=""DD/MM/YYYY HH24:MI:SS"" description=""Data de Emissão"" visible=""true"" order=""3"" required=""true"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Data de Emissão"" size=""10""/>
		</search>
		<search name=""EMIT_CNPJ"" databasename=""EMIT_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do emitente"" visible=""true"" order=""4"" required=""true"" searchtype=""0"">
			<string primarylabel=""CNPJ do emitente"" size=""20""/>
		</search>
		<search name=""REM_CNPJ"" databasename=""REM_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do remetente"" visible=""true"" order=""5"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do remetente"" size=""20""/>
		</search>
		<search name=""REM_CPF"" databasename=""REM_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do remetente"" visible=""true"" order=""6"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do remetente"" size=""15""/>
		</search>
		<search name=""EXPED_CNPJ"" databasename=""EXPED_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do expedidor"" visible=""true"" order=""7"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do expedidor"" size=""20""/>
		</search>
		<search name=""EXPED_CPF"" databasename=""EXPED_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do expedidor"" visible=""true"" order=""8"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do expedidor"" size=""15""/>
		</search>
		<search name=""RECEB_CNPJ"" databasename=""RECEB_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do recebedor"" visible=""true"" order=""9"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do recebedor"" size=""20""/>
		</search>
		<search name=""RECEB_CPF"" databasename=""RECEB_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do recebedor"" visible=""true"" order=""10"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do recebedor"" size=""15""/>
		</search>
		<search name=""TOMADOR_CNPJ"" databasename=""TOMADOR_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do tomador"" visible=""true"" order=""11"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do tomador"" size=""20""/>
		</search>
		<search name=""TOMADOR_CPF"" databasename=""TOMADOR_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do tomador"" visible=""true"" order=""11"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do tomador"" size=""20""/>
		</search>
		<search name=""DEST_CNPJ"" databasename=""DEST_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do destinatário"" visible=""true"" order=""12"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do destinatário"" size=""20""/>
		</search>
		<search name=""DEST_CPF"" databasename=""DEST_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do destinatário"" visible=""true"" order=""13"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do destinatário"" size=""11""/>
		</search>
		<common name=""IDE_MODAL"" databasename=""IDE_MODAL"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Modal"" visible=""true"" order=""14"" required=""true""/>
		<common name=""IDE_TPSERV"" databasename=""IDE_TPSERV"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Tipo do serviço"" visible=""true"" order=""15"" required=""true""/>
		<common name=""EMIT_IE"" databasename=""EMIT_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do emitente"" visible=""true"" order=""16"" required=""true""/>
		<common name=""REM_IE"" databasename=""REM_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do remetente"" visible=""true"" order=""17"" required=""false""/>
		<common name=""EXPED_IE"" databasename=""EXPED_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do expedidor"" visible=""true"" order=""18"" required=""false""/>
		<common name=""RECEB_IE"" databasename=""RECEB_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do recebedor"" visible=""true"" order=""19"" required=""false""/>
		<common name=""DEST_IE"" databasename=""DEST_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""IE do destinatário"" visible=""true"" order=""20"" required=""false""/>
		<common name=""IDE_CCT"" databasename=""IDE_CCT"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""9"" inputformat="""" databaseformat="""" description=""Código Numérico"" visible=""true"" order=""21"" required=""true""/>		
        <search name=""IDE_ID"" databasename=""IDE_ID"" isidentifier=""True"" allowable=""False"" description=""Identificador do CT-e"" fieldkind=""string"" required=""true"" size=""47"" inputformat="""" databaseformat="""" decimal=""0"" visible=""true"" order=""22""  searchtype=""0"" substrregex="""">
            <string primarylabel=""Chave CT-e"" size=""47""/>
        </search>		
        <common name=""MODAL_SUBTIPO"" databasename=""MODAL_SUBTIPO"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Sub-Tipo do Modal"" visible=""true"" order=""23"" required=""false""/>
		<common name=""STATUS_CTE"" databasename=""STATUS_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""3"" inputformat="""" databaseformat="""" description=""Status do CT-e"" visible=""true"" required=""false""/>
		<common name=""XML_AUT"" databasename=""XML_AUT"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML autorização de uso"" visible=""false"" required=""false""/>
		<common name=""XML_CANC"" databasename=""XML_CANC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML cancelamento"" visible=""false"" required=""false""/>
		<common name=""XML_CTE"" databasename=""XML_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML do CT-e"" visible=""false"" required=""false""/>
		<common name=""XML_DADOSADIC"" databasename=""XML_DADOSADIC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML Dados Adicionais"" visible=""false"" required=""false""/>
        <common name=""VPREST_VTPREST"" databasename=""VPREST_VTPREST"" isidentifier=""False"" allowable=""False"" description=""Valor Total do CT-e"" fieldkind=""double"" required=""true"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>
		<search name=""LASTINTERACTION"" databasename=""LASTINTERACTION"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""dd/MM/yyyy HH:mm:ss"" description=""Última iteração"" visible=""true"" required=""false"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Última iteração"" size=""10""/>
		</search>
	</fields>
	<additionalparameters>
		<item name=""statusfield"" value=""STATUS_CTE""/>
		<item name=""accesskeyfield"" value=""IDE_ID""/>
		<item name=""cancelfield"" value=""XML_CANC""/>
		<item name=""authorizationfield"" value=""XML_AUT""/>
		<item name=""ctefield"" value=""XML_CTE""/>
		<item name=""additionaldatafield"" value=""XML_DADOSADIC""/>
	</additionalparameters>
</metadata>";

        /// <summary>
        /// CT-e layout with specialkind CTEOS. Its parties are reduced to the emitter and TOMADOR,
        /// with no REM, EXPED, RECEB or DEST fields. The order attributes run from 1 to 12 without
        /// gaps across the fields that carry one, ending with IDE_ID at 11 and MODAL_SUBTIPO at 12.
        /// The status and XML fields reuse the names of the other CT-e strings, and the ctefield
        /// role points at XML_CTE, so the same role lookup works for all of them. It has the
        /// DOC_CTE document element and the IMP_VTOTDFE total. IDE_DHEMI uses the same day-first
        /// input and literal-T database pattern as DacteMetadata.
        /// </summary>
        public static readonly string DacteOSMetadata = @"<?xml version=""1.0"" encoding=""utf-8""?>
<metadata xmlns=""http://tempuri.org/XMLSchema.xsd"" name="""" version=""1"" specialkind=""CTEOS"" allowmultiplepages=""true"" invertuserpermissionlogicaloperator=""false"">
	<fields>
		<search name=""IDE_SERIE"" databasename=""IDE_SERIE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""8"" inputformat="""" databaseformat="""" description=""Série"" visible=""true"" order=""1"" required=""true"" searchtype=""0"">
			<string primarylabel=""Série"" size=""8""/>
		</search>
		<search name=""IDE_NCT"" databasename=""IDE_NCT"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""10"" inputformat="""" databaseformat="""" description=""Número do conhecimento"" visible=""true"" order=""2"" required=""true"" searchtype=""0"">
			<string primarylabel=""Número do conhecimento"" size=""10""/>
		</search>
		<search name=""IDE_DHEMI"" databasename=""IDE_DHEMI"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""yyyy-MM-dd'T'HH:mm:ss"" description=""Data de Emissão"" visible=""true"" order=""3"" required=""true"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Data de Emissão"" size=""10""/>
		</search>
		<search name=""EMIT_CNPJ"" databasename=""EMIT_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do emitente"" visible=""true"" order=""4"" required=""true"" searchtype=""0"">
			<string primarylabel=""CNPJ do emitente"" size=""20""/>
		</search>
		<search name=""TOMADOR_CNPJ"" databasename=""TOMADOR_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do tomador"" visible=""true"" order=""5"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do tomador"" size=""20""/>
		</search>
		<search name=""TOMADOR_CPF"" databasename=""TOMADOR_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do tomador"" visible=""true"" order=""6"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do tomador"" size=""20""/>
		</search>
		<common name=""IDE_MODAL"" databasename=""IDE_MODAL"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Modal"" visible=""true"" order=""7"" required=""true""/>
		<common name=""IDE_TPSERV"" databasename=""IDE_TPSERV"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Tipo do serviço"" visible=""true"" order=""8"" required=""true""/>
		<common name=""EMIT_IE"" databasename=""EMIT_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do emitente"" visible=""true"" order=""9"" required=""true""/>
		<common name=""IDE_CCT"" databasename=""IDE_CCT"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""9"" inputformat="""" databaseformat="""" description=""Código Numérico"" visible=""true"" order=""10"" required=""true""/>		
        <search name=""IDE_ID"" databasename=""IDE_ID"" isidentifier=""True"" allowable=""False"" description=""Identificador do CT-e"" fieldkind=""string"" required=""true"" size=""47"" inputformat="""" databaseformat="""" decimal=""0"" visible=""true"" order=""11""  searchtype=""0"" substrregex="""">
            <string primarylabel=""Chave CT-e"" size=""47""/>
        </search>
		<common name=""MODAL_SUBTIPO"" databasename=""MODAL_SUBTIPO"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Sub-Tipo do Modal"" visible=""true"" order=""12"" required=""false""/>
		<common name=""STATUS_CTE"" databasename=""STATUS_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""3"" inputformat="""" databaseformat="""" description=""Status do CT-e"" visible=""true"" required=""false""/>
		<common name=""XML_AUT"" databasename=""XML_AUT"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML autorização de uso"" visible=""false"" required=""false""/>
		<common name=""XML_CANC"" databasename=""XML_CANC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML cancelamento"" visible=""false"" required=""false""/>
		<common name=""XML_CTE"" databasename=""XML_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML do CT-e"" visible=""false"" required=""false""/>
		<common name=""XML_DADOSADIC"" databasename=""XML_DADOSADIC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML Dados Adicionais"" visible=""false"" required=""false""/>
		<document name=""DOC_CTE"" databasename=""DOC_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" documentkind=""FDF"" description=""Documento do CT-e""/>
        <common name=""VPREST_VTPREST"" databasename=""VPREST_VTPREST"" isidentifier=""False"" allowable=""False"" description=""Valor Total do CT-e"" fieldkind=""double"" required=""true"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>
        <common name=""IMP_VTOTDFE"" databasename=""IMP_VTOTDFE"" isidentifier=""False"" allowable=""False"" description=""Total (IS/IBS/CBS)"" fieldkind=""double"" required=""false"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>		
		<search name=""LASTINTERACTION"" databasename=""LASTINTERACTION"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""dd/MM/yyyy HH:mm:ss"" description=""Última iteração"" visible=""true"" required=""false"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Última iteração"" size=""10""/>
		</search>
	</fields>
	<additionalparameters>
		<item name=""statusfield"" value=""STATUS_CTE""/>
		<item name=""accesskeyfield"" value=""IDE_ID""/>
		<item name=""cancelfield"" value=""XML_CANC""/>
		<item name=""authorizationfield"" value=""XML_AUT""/>
		<item name=""ctefield"" value=""XML_CTE""/>
		<item name=""additionaldatafield"" value=""XML_DADOSADIC""/>
	</additionalparameters>
</metadata>";

        /// <summary>
        /// CTEOS layout paired with DefaultDB2DateTimeFormat. It matches DacteOSMetadata field for
        /// field, except that IDE_DHEMI is a timesTamp field using the HH24 pattern for both input
        /// and database, and IMP_VTOTDFE is absent. The contiguous order numbering 1 to 12 and the
        /// DOC_CTE document element carry over unchanged. Adding a field here means choosing an
        /// order value that fits that sequence. Each kind in this class that has a DB2 string pairs
        /// it with a non-DB2 string, so a field added to one usually needs deciding for its partner
        /// as well.
        /// </summary>
        public static readonly string DacteOSMetadataDB2 = @"<?xml version=""1.0"" encoding=""utf-8""?>
<metadata xmlns=""http://tempuri.org/XMLSchema.xsd"" name="""" version=""1"" specialkind=""CTEOS"" allowmultiplepages=""true"" invertuserpermissionlogicaloperator=""false"">
	<fields>
		<search name=""IDE_SERIE"" databasename=""IDE_SERIE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""8"" inputformat="""" databaseformat="""" description=""Série"" visible=""true"" order=""1"" required=""true"" searchtype=""0"">
			<string primarylabel=""Série"" size=""8""/>
		</search>
		<search name=""IDE_NCT"" databasename=""IDE_NCT"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""10"" inputformat="""" databaseformat="""" description=""Número do conhecimento"" visible=""true"" order=""2"" required=""true"" searchtype=""0"">
			<string primarylabel=""Número do conhecimento"" size=""10""/>
		</search>
		<search name=""IDE_DHEMI"" databasename=""IDE_DHEMI"" isidentifier=""false"" allowable=""false"" fieldkind=""timesTamp"" size=""10"" inputformat=""DD/MM/YYYY HH24:MI:SS"" databaseformat=""DD/MM/YYYY HH24:MI:SS"" description=""Data de Emissão"" visible=""true"" order=""3"" required=""true"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Data de Emissão"" size=""10""/>
		</search>
		<search name=""EMIT_CNPJ"" databasename=""EMIT_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do emitente"" visible=""true"" order=""4"" required=""true"" searchtype=""0"">
			<string primarylabel=""CNPJ do emitente"" size=""20""/>
		</search>
		<search name=""TOMADOR_CNPJ"" databasename=""TOMADOR_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do tomador"" visible=""true"" order=""5"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do tomador"" size=""20""/>
		</search>
		<search name=""TOMADOR_CPF"" databasename=""TOMADOR_CPF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""15"" inputformat="""" databaseformat="""" description=""CPF do tomador"" visible=""true"" order=""6"" required=""false"" searchtype=""0"">
			<string primarylabel=""CPF do tomador"" size=""20""/>
		</search>
		<common name=""IDE_MODAL"" databasename=""IDE_MODAL"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Modal"" visible=""true"" order=""7"" required=""true""/>
		<common name=""IDE_TPSERV"" databasename=""IDE_TPSERV"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Tipo do serviço"" visible=""true"" order=""8"" required=""true""/>
		<common name=""EMIT_IE"" databasename=""EMIT_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do emitente"" visible=""true"" order=""9"" required=""true""/>
		<common name=""IDE_CCT"" databasename=""IDE_CCT"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""9"" inputformat="""" databaseformat="""" description=""Código Numérico"" visible=""true"" order=""10"" required=""true""/>		
        <search name=""IDE_ID"" databasename=""IDE_ID"" isidentifier=""True"" allowable=""False"" description=""Identificador do CT-e"" fieldkind=""string"" required=""true"" size=""47"" inputformat="""" databaseformat="""" decimal=""0"" visible=""true"" order=""11""  searchtype=""0"" substrregex="""">
            <string primarylabel=""Chave CT-e"" size=""47""/>
        </search>
		<common name=""MODAL_SUBTIPO"" databasename=""MODAL_SUBTIPO"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Sub-Tipo do Modal"" visible=""true"" order=""12"" required=""false""/>
		<common name=""STATUS_CTE"" databasename=""STATUS_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""3"" inputformat="""" databaseformat="""" description=""Status do CT-e"" visible=""true"" required=""false""/>
		<common name=""XML_AUT"" databasename=""XML_AUT"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML autorização de uso"" visible=""false"" required=""false""/>
		<common name=""XML_CANC"" databasename=""XML_CANC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML cancelamento"" visible=""false"" required=""false""/>
		<common name=""XML_CTE"" databasename=""XML_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML do CT-e"" visible=""false"" required=""false""/>
		<common name=""XML_DADOSADIC"" databasename=""XML_DADOSADIC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML Dados Adicionais"" visible=""false"" required=""false""/>
		<document name=""DOC_CTE"" databasename=""DOC_CTE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" documentkind=""FDF"" description=""Documento do CT-e""/>
        <common name=""VPREST_VTPREST"" databasename=""VPREST_VTPREST"" isidentifier=""False"" allowable=""False"" description=""Valor Total do CT-e"" fieldkind=""double"" required=""true"" size=""18"" inputformat="""" databaseformat="""" decimal=""2"" visible=""true""/>
		<search name=""LASTINTERACTION"" databasename=""LASTINTERACTION"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""dd/MM/yyyy HH:mm:ss"" description=""Última iteração"" visible=""true"" required=""false"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Última iteração"" size=""10""/>
		</search>
	</fields>
	<additionalparameters>
		<item name=""statusfield"" value=""STATUS_CTE""/>
		<item name=""accesskeyfield"" value=""IDE_ID""/>
		<item name=""cancelfield"" value=""XML_CANC""/>
		<item name=""authorizationfield"" value=""XML_AUT""/>
		<item name=""ctefield"" value=""XML_CTE""/>
		<item name=""additionaldatafield"" value=""XML_DADOSADIC""/>
	</additionalparameters>
</metadata>";

        #endregion CTE

        #region MDFE

        /// <summary>
        /// MDF-e layout with specialkind MDFe, written in mixed case unlike the other kinds.
        /// IDE_NMDF holds the manifest number, sized 9, and IDE_ID is the identifier search field,
        /// sized 50. The search field INFMODAL_RODO_VEICTRACAO_PROP_CNPJ maps to the column
        /// PROP_CNPJ, which shows that name and databasename are separate attributes and need not
        /// match. The cargo totals TOT_VCARGA and TOT_QCARGA are doubles with two decimals, while
        /// TOT_CUNID is an integer. Its additionalparameters use mdfefield pointing at XML_MDFE,
        /// with STATUS_MDFE as the status field. No DB2 string exists for this kind.
        /// </summary>
        public static readonly string DamdfeMetadata = @"<?xml version=""1.0"" encoding=""utf-8""?>
<metadata xmlns=""http://tempuri.org/XMLSchema.xsd"" name="""" version=""1"" specialkind=""MDFe"" allowmultiplepages=""true"" invertuserpermissionlogicaloperator=""false"">
	<fields>
		<search name=""IDE_SERIE"" databasename=""IDE_SERIE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""8"" inputformat="""" databaseformat="""" description=""Série"" visible=""true"" order=""1"" required=""true"" searchtype=""0"">
			<string primarylabel=""Série"" size=""8""/>
		</search>
		<search name=""IDE_NMDF"" databasename=""IDE_NMDF"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""9"" inputformat="""" databaseformat="""" description=""Número do manifesto"" visible=""true"" order=""2"" required=""true"" searchtype=""0"">
			<string primarylabel=""Número do manifesto"" size=""9""/>
		</search>
		<search name=""IDE_DHEMI"" databasename=""IDE_DHEMI"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""yyyy-MM-dd'T'HH:mm:ss"" description=""Data de Emissão"" visible=""true"" order=""3"" required=""true"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Data de Emissão"" size=""10""/>
		</search>
		<search name=""EMIT_CNPJ"" databasename=""EMIT_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do emitente"" visible=""true"" order=""4"" required=""true"" searchtype=""0"">
			<string primarylabel=""CNPJ do emitente"" size=""20""/>
		</search>
        <search name=""INFMODAL_RODO_VEICTRACAO_PROP_CNPJ"" databasename=""PROP_CNPJ"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""20"" inputformat="""" databaseformat="""" description=""CNPJ do proprietário do veículo"" visible=""true"" order=""5"" required=""false"" searchtype=""0"">
			<string primarylabel=""CNPJ do proprietário do veículo"" size=""20""/>
		</search>
		<common name=""IDE_MODAL"" databasename=""IDE_MODAL"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Modal"" visible=""true"" order=""6"" required=""true""/>
		<common name=""IDE_TPEMIS"" databasename=""IDE_TPEMIS"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Tipo de emissão"" visible=""true"" order=""7"" required=""true""/>
		<common name=""IDE_CMDF"" databasename=""IDE_CMDF"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""8"" inputformat="""" databaseformat="""" description=""Código Numérico"" visible=""true"" order=""8"" required=""true""/>		
        <search name=""IDE_ID"" databasename=""IDE_ID"" isidentifier=""True"" allowable=""False"" description=""Identificador do MDF-e"" fieldkind=""string"" required=""true"" size=""50"" inputformat="""" databaseformat="""" decimal=""0"" visible=""true"" order=""9""  searchtype=""0"" substrregex="""">
            <string primarylabel=""Chave MDF-e"" size=""50""/>
        </search>
		<common name=""EMIT_IE"" databasename=""EMIT_IE"" isidentifier=""false"" allowable=""false"" fieldkind=""string"" size=""14"" inputformat="""" databaseformat="""" description=""IE do emitente"" visible=""true"" order=""10"" required=""true""/>
		<common name=""TOT_VCARGA"" databasename=""TOT_VCARGA"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""18"" inputformat="""" databaseformat="""" description=""Valor total da carga"" visible=""true"" order=""11"" required=""true"" decimal=""2""/>
		<common name=""TOT_CUNID"" databasename=""TOT_CUNID"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""1"" inputformat="""" databaseformat="""" description=""Medida de peso da carga"" visible=""true"" order=""12"" required=""true""/>
		<common name=""TOT_QCARGA"" databasename=""TOT_QCARGA"" isidentifier=""false"" allowable=""false"" fieldkind=""double"" size=""16"" inputformat="""" databaseformat="""" description=""Peso bruto da carga"" visible=""true"" order=""13"" required=""true"" decimal=""2""/>
		<common name=""STATUS_MDFE"" databasename=""STATUS_MDFE"" isidentifier=""false"" allowable=""false"" fieldkind=""integer"" size=""3"" inputformat="""" databaseformat="""" description=""Status do MDF-e"" visible=""true"" required=""false""/>
		<common name=""XML_AUT"" databasename=""XML_AUT"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML autorização de uso"" visible=""false"" required=""false""/>
		<common name=""XML_CANC"" databasename=""XML_CANC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML cancelamento"" visible=""false"" required=""false""/>
		<common name=""XML_MDFE"" databasename=""XML_MDFE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML do MDF-e"" visible=""false"" required=""false""/>
		<common name=""XML_DADOSADIC"" databasename=""XML_DADOSADIC"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" description=""XML Dados Adicionais"" visible=""false"" required=""false""/>
		<document name=""DOC_MDFE"" databasename=""DOC_MDFE"" isidentifier=""false"" allowable=""false"" fieldkind=""longtext"" size=""16"" inputformat="""" databaseformat="""" documentkind=""FDF"" description=""Documento do MDF-e""/>
		<search name=""LASTINTERACTION"" databasename=""LASTINTERACTION"" isidentifier=""false"" allowable=""false"" fieldkind=""datetime"" size=""10"" inputformat=""dd/MM/yyyy HH:mm:ss"" databaseformat=""dd/MM/yyyy HH:mm:ss"" description=""Última iteração"" visible=""true"" required=""false"" searchtype=""0"">
			<range middlelabel=""até"" operationfield=""false"" primarylabel=""Última iteração"" size=""10""/>
		</search>
	</fields>
	<additionalparameters>
		<item name=""statusfield"" value=""STATUS_MDFE""/>
		<item name=""accesskeyfield"" value=""IDE_ID""/>
		<item name=""cancelfield"" value=""XML_CANC""/>
		<item name=""authorizationfield"" value=""XML_AUT""/>
		<item name=""mdfefield"" value=""XML_MDFE""/>
		<item name=""additionaldatafield"" value=""XML_DADOSADIC""/>
	</additionalparameters>
</metadata>";
        #endregion MDFe

        #endregion Metadados Documento

    }
}
