/*
 * Renders a fiscal XML document as an editable HTML form and keeps the generator behind it in the
 * ASP.NET session between requests. GetHtmlFromXml creates a new HTMLGenerator and registers
 * path-keyed rules for three roots: NFe, evento and inutNFe. The rules cover hidden elements,
 * read-only fields, text areas, a minimized group, a dynamic det heading and Portuguese labels; it
 * then renders the XML and stores the generator under SessionKeys.HTMLGenerator.
 * LoadMaximizedGroup, ChangeValueInXml and GetXmlFromGenerator reuse that stored instance, so they
 * rely on GetHtmlFromXml having run earlier in the same session. The unlockAllFields flag removes
 * only part of the read-only rules.
 */
using eMonitor.Helpers;
using JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary;
using System.Web;

namespace JalvaTec.eForms.Monitor.Helpers
{
    /// <summary>
    /// Static helper with no fields: the only state it uses is the HTMLGenerator held in the
    /// current user's session. Every public method reaches that session through
    /// HttpContext.Current, so each one needs an active HTTP request with session state available.
    /// Outside such a request, HttpContext.Current or its Session is null and the first access
    /// throws a NullReferenceException.
    /// </summary>
    public class HtmlGeneratorHelper
    {
        /// <summary>
        /// Returns the XML that the session's generator produces, reflecting the document loaded by
        /// the last GetHtmlFromXml call plus any edits applied through ChangeValueInXml since then.
        /// Unlike ChangeValueInXml, it does not write the generator back to the session afterwards.
        /// </summary>
        public static string GetXmlFromGenerator()
        {
            // When nothing is stored yet, this creates and stores a new, unconfigured generator
            // that never received any XML. Calling this method before GetHtmlFromXml in a session
            // therefore asks GenerateXML of a generator that holds no loaded document.
            var generator = GetHTMLGeneratorFromSession();

            var xml = generator.GenerateXML();
            return xml;
        }

        /// <summary>
        /// Entry point of the editing flow: configures a brand-new generator with every mapping
        /// rule, renders the given XML to HTML and makes that generator the session's current one.
        /// unlockAllFields is passed to all three mappers; true skips the conditional read-only
        /// rules and false applies them. Calling it again for another document discards the
        /// previously stored generator, together with any edits made to it through
        /// ChangeValueInXml.
        /// </summary>
        public static string GetHtmlFromXml(string xml, bool unlockAllFields)
        {
            // Starting from a new instance means the rule collections hold only what the three
            // mappers add below. Reusing the stored generator would register every path a second
            // time on top of the previous call's entries, and the new document would share the old
            // generator's state.
            HTMLGenerator generator = new HTMLGenerator();
            // The three mappers write into the same generator but cover different root elements
            // (NFe, evento, inutNFe), so none of their path keys overlap and one configured
            // generator can render any of the three document types. All mappings are in place
            // before GenerateHTML runs below.
            MapperNFeFields(generator, unlockAllFields);
            MapperCancelFields(generator, unlockAllFields);
            MapperNullifyFields(generator, unlockAllFields);
            // The XML string goes to GenerateHTML unchanged; this method does no parsing or
            // validation of its own, so how null, empty or malformed input is handled is decided
            // by that library call alone.
            var generatedHtml = generator.GenerateHTML(xml);

            // The generator is stored only after rendering returns: if GenerateHTML throws, the
            // session keeps its previous generator. It is stored before returning, so the
            // follow-up calls for group expansion, value changes and XML export see the generator
            // that produced this HTML.
            SetHTMLGeneratorFromSession(generator);

            return generatedHtml;
        }

        /// <summary>
        /// Registers rules for a document whose root is inutNFe and whose data sits in infInut. The
        /// root's versao attribute and the mod element are read-only in both modes, while infInut's
        /// Id attribute becomes read-only only when unlockAllFields is false. Example: with false,
        /// three paths end up read-only (versao, mod, Id); with true, two remain (versao, mod).
        /// </summary>
        private static void MapperNullifyFields(HTMLGenerator generator, bool unlockAllFields)
        {
            // The same hiding rule for a Signature child is registered for the NFe and evento
            // roots as well, so none of the three document types lists its Signature element among
            // the visible ones.
            generator.ElementsToHideHTML.Add(@"inutNFe\Signature");

            // The root's versao attribute is labelled and made read-only unconditionally, so it
            // does not depend on unlockAllFields.
            generator.AttributesDisplayNames.Add(@"inutNFe\versao", "Versão (versao)");
            generator.AttributesToBeReadOnly.Add(@"inutNFe\versao");

            // Only the label is set here; whether Id is read-only is decided by the
            // unlockAllFields check at the end of the method.
            generator.AttributesDisplayNames.Add(@"inutNFe\infInut\Id", "Identificador (ID)");

            // Keys are full backslash paths from the root, so a label for a tag that also exists
            // under another root, such as tpAmb or cUF under NFe or evento, is a separate entry
            // and can differ from this one.
            generator.ElementsDisplayNames.Add(@"inutNFe", "Inutilização de NF-e");
            generator.ElementsDisplayNames.Add(@"inutNFe\infInut", "Informações da Inutilização");
            generator.ElementsDisplayNames.Add(@"inutNFe\infInut\tpAmb", "Ambiente (tpAmb)");
            generator.ElementsDisplayNames.Add(@"inutNFe\infInut\xServ", "Serviço Solicitado (xServ)");
            generator.ElementsDisplayNames.Add(@"inutNFe\infInut\cUF", "Código da UF (cUF)");
            generator.ElementsDisplayNames.Add(@"inutNFe\infInut\ano", "Ano da Inutilização (ano)");
            generator.ElementsDisplayNames.Add(@"inutNFe\infInut\CNPJ", "CNPJ do Emitente (CNPJ)");
            generator.ElementsDisplayNames.Add(@"inutNFe\infInut\mod", "Modelo (mod)");
            // mod is the one child of infInut made read-only in every mode; the other infInut
            // children only get labels from this method and no read-only rule.
            generator.ElementsToBeReadOnly.Add(@"inutNFe\infInut\mod");
            generator.ElementsDisplayNames.Add(@"inutNFe\infInut\serie", "Série (serie)");
            generator.ElementsDisplayNames.Add(@"inutNFe\infInut\nNFIni", "Número Inicial (nNFIni)");
            generator.ElementsDisplayNames.Add(@"inutNFe/infInut\nNFFin", "Número Final (nNFFin)");
            generator.ElementsDisplayNames.Add(@"inutNFe/infInut\xJust", "Justificativa (xJust)");

            // When fields are locked, the Id attribute joins versao as read-only; when unlocked,
            // Id is editable while versao and mod stay read-only.
            if (!unlockAllFields)
            {
                generator.AttributesToBeReadOnly.Add(@"inutNFe\infInut\Id");
            }
        }

        /// <summary>
        /// Registers rules for a document whose root is evento, with infEvento and its detEvento
        /// detail. Root versao, detEvento versao, tpEvento, nSeqEvento, verEvento and descEvento
        /// are read-only in both modes. Id, cOrgao, CNPJ, CPF and chNFe are read-only only when
        /// unlockAllFields is false. dhEvento, tpAmb, nProt and xJust get no read-only rule here at
        /// all, so they are editable either way.
        /// </summary>
        private static void MapperCancelFields(HTMLGenerator generator, bool unlockAllFields)
        {
            generator.ElementsToHideHTML.Add(@"evento\Signature");

            // Root versao: labelled and read-only regardless of unlockAllFields.
            generator.AttributesDisplayNames.Add(@"evento\versao", "Versão (versao)");
            generator.AttributesToBeReadOnly.Add(@"evento\versao");

            // Id on infEvento only gets its label here; it becomes read-only in the locked branch
            // at the end of the method.
            generator.AttributesDisplayNames.Add(@"evento\infEvento\Id", "Identificador (ID)");
            // detEvento carries its own versao attribute. Its key differs from the root's versao
            // by path, so the two are separate entries; both are read-only in every mode.
            generator.AttributesDisplayNames.Add(@"evento\infEvento\detEvento\versao", "Versão do Cancelamento (versao)");
            generator.AttributesToBeReadOnly.Add(@"evento\infEvento\detEvento\versao");

            // Labels for infEvento and its children. cOrgao, CNPJ, CPF and chNFe are labelled
            // here, but whether they are read-only depends on the flag checked below.
            generator.ElementsDisplayNames.Add(@"evento", "Evento");
            generator.ElementsDisplayNames.Add(@"evento\infEvento", "Informações do Evento");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\cOrgao", "Código do Orgão de Recepção (cOrgao)");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\tpAmb", "Ambiente (tpAmb)");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\CNPJ", "CNPJ do Emitente (CNPJ)");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\CPF", "CPF do Emitente (CPF)");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\chNFe", "Chave de Acesso da NF-e (chNFe)");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\dhEvento", "Data e Hora do Evento (dhEvento)");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\tpEvento", "Tipo do Evento (tpEvento)");
            // tpEvento, nSeqEvento and verEvento are each locked right after their label, outside
            // the unlockAllFields check, so unlocking never makes them editable.
            generator.ElementsToBeReadOnly.Add(@"evento\infEvento\tpEvento");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\nSeqEvento", "Sequência do Evento (nSeqEvento)");
            generator.ElementsToBeReadOnly.Add(@"evento\infEvento\nSeqEvento");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\verEvento", "Versão do Tipo do Evento (verEvento)");
            generator.ElementsToBeReadOnly.Add(@"evento\infEvento\verEvento");

            // detEvento's children: descEvento is always read-only, while nProt and xJust have no
            // read-only rule and stay editable in both modes.
            generator.ElementsDisplayNames.Add(@"evento\infEvento\detEvento", "Detalhes do Cancelamento");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\detEvento\descEvento", "Descrição do Evento (descEvento)");
            generator.ElementsToBeReadOnly.Add(@"evento\infEvento\detEvento\descEvento");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\detEvento\nProt", "Número do Protocolo (nProt)");
            generator.ElementsDisplayNames.Add(@"evento\infEvento\detEvento\xJust", "Justificativa do Cancelamento (xJust)");

            // Worked example: with unlockAllFields false, this branch adds 1 attribute and 4
            // elements, for 3 read-only attributes and 8 read-only elements under evento in total.
            // With true, only the 2 attributes and 4 elements registered above remain read-only.
            if (!unlockAllFields)
            {
                generator.AttributesToBeReadOnly.Add(@"evento\infEvento\Id");
                generator.ElementsToBeReadOnly.Add(@"evento\infEvento\cOrgao");
                generator.ElementsToBeReadOnly.Add(@"evento\infEvento\CNPJ");
                generator.ElementsToBeReadOnly.Add(@"evento\infEvento\CPF");
                generator.ElementsToBeReadOnly.Add(@"evento\infEvento\chNFe");
            }
        }

        /// <summary>
        /// Registers every rule for an NFe root by calling eight helpers on the same generator.
        /// Only AddAttributesToBeReadOnly and AddElementsToBeReadOnly read unlockAllFields; the
        /// other six add the same entries in both modes. Each helper writes to its own collection
        /// or, for AddNewDynamicNameCreatorGroup, to the generator's dynamic-name registration.
        /// None of them reads what another wrote.
        /// </summary>
        private static void MapperNFeFields(HTMLGenerator generator, bool unlockAllFields)
        {
            AddElementsToHideHTML(generator);
            AddAttributesToBeReadOnly(generator, unlockAllFields);
            AddElementsToBeReadOnly(generator, unlockAllFields);
            AddElementsToBeTextArea(generator);
            AddGroupsToMinimize(generator);
            // det is the one NFe path given a dynamic name. ElementsDisplayNames, filled next, has
            // no entry for NFe\infNFe\det itself, only for its children.
            AddNewDynamicNameCreatorGroup(generator);
            AddAttributesDisplayNames(generator);
            AddElementsDisplayNames(generator);
        }

        /// <summary>
        /// Returns the inner HTML of one group, identified by the GUID string the caller passes,
        /// from the generator stored in the session. det is the only path added to GroupsToMinimize
        /// in this class. The generator is not written back afterwards.
        /// </summary>
        public static string LoadMaximizedGroup(string groupGuid)
        {
            var generator = GetHTMLGeneratorFromSession();

            // If no generator was stored yet, GetHTMLGeneratorFromSession supplies an empty one
            // that never rendered anything, and what GetInnerHTMLFromGroup returns for the GUID is
            // then up to the library.
            var innerHTML = generator.GetInnerHTMLFromGroup(groupGuid);
            return innerHTML;
        }

        /// <summary>
        /// Applies one edit to the session's generator. path, guid and newValue are passed through
        /// unchanged to SetTagValue; this method adds no checks of its own, so null or empty values
        /// reach the library as given.
        /// </summary>
        public static void ChangeValueInXml(string path, string guid, string newValue)
        {
            var generator = GetHTMLGeneratorFromSession();

            generator.SetTagValue(path, guid, newValue);

            // The generator is stored back so the edit is kept for the next request; a later
            // GetXmlFromGenerator call in the same session works on this same generator.
            SetHTMLGeneratorFromSession(generator);
        }

        /// <summary>
        /// Returns the session's generator, creating and storing a new one on the first call of a
        /// session. Callers get either the instance set by GetHtmlFromXml or that fresh,
        /// unconfigured one.
        /// </summary>
        private static HTMLGenerator GetHTMLGeneratorFromSession()
        {
            // The session indexer returns null for a key that was never set, which marks the first
            // access.
            if (HttpContext.Current.Session[SessionKeys.HTMLGenerator] == null)
            {
                // The new generator is stored at once, so two calls in a row without
                // GetHtmlFromXml return the same empty instance instead of a new one each time.
                var generator = new HTMLGenerator();
                HttpContext.Current.Session.Add(SessionKeys.HTMLGenerator, generator);
                return generator;
            }

            // Anything other than an HTMLGenerator stored under this key would make the cast throw
            // InvalidCastException; in this class only HTMLGenerator instances are put there.
            return (HTMLGenerator)HttpContext.Current.Session[SessionKeys.HTMLGenerator];
        }

        /// <summary>
        /// Writes the generator into the session under SessionKeys.HTMLGenerator.
        /// HttpSessionState.Add replaces an existing value with the same name, so calling it when
        /// the key is already set overwrites the previous generator instead of throwing.
        /// </summary>
        private static void SetHTMLGeneratorFromSession(HTMLGenerator generator)
        {
            HttpContext.Current.Session.Add(SessionKeys.HTMLGenerator, generator);
        }

        /// <summary>
        /// Hides two NFe subtrees in every mode: the root's Signature and infNFe's infRespTec. No
        /// labels or other rules are registered under infRespTec anywhere in this class.
        /// </summary>
        private static void AddElementsToHideHTML(HTMLGenerator generator)
        {
            generator.ElementsToHideHTML.Add(@"NFe\Signature");
            generator.ElementsToHideHTML.Add(@"NFe\infNFe\infRespTec");
        }

        /// <summary>
        /// Adds the three NFe attributes that are read-only only while locked: infNFe's Id and
        /// versao, and nItem on det. With unlockAllFields true, no NFe attribute gets a read-only
        /// rule, unlike the evento and inutNFe roots, whose versao stays locked.
        /// </summary>
        private static void AddAttributesToBeReadOnly(HTMLGenerator generator, bool unlockAllFields)
        {
            if (!unlockAllFields)
            {
                generator.AttributesToBeReadOnly.Add(@"NFe\infNFe\Id");
                generator.AttributesToBeReadOnly.Add(@"NFe\infNFe\versao");
                // The path carries no index or position, so the rule is written once for det
                // rather than once per item.
                generator.AttributesToBeReadOnly.Add(@"NFe\infNFe\det\nItem");
            }
        }

        /// <summary>
        /// Locks nine NFe elements while unlockAllFields is false. Seven are identification fields
        /// under ide (cUF, cNF, mod, serie, nNF, tpEmis, cDV) and two are the issuer's CNPJ and CPF
        /// under emit. With true, the method adds nothing, so no NFe element gets a read-only rule.
        /// </summary>
        private static void AddElementsToBeReadOnly(HTMLGenerator generator, bool unlockAllFields)
        {
            if (!unlockAllFields)
            {
                generator.ElementsToBeReadOnly.Add(@"NFe\infNFe\ide\cUF");
                generator.ElementsToBeReadOnly.Add(@"NFe\infNFe\ide\cNF");
                generator.ElementsToBeReadOnly.Add(@"NFe\infNFe\ide\mod");
                generator.ElementsToBeReadOnly.Add(@"NFe\infNFe\ide\serie");
                generator.ElementsToBeReadOnly.Add(@"NFe\infNFe\ide\nNF");
                generator.ElementsToBeReadOnly.Add(@"NFe\infNFe\ide\tpEmis");
                generator.ElementsToBeReadOnly.Add(@"NFe\infNFe\ide\cDV");
                // Both CNPJ and CPF are listed, so whichever of the two the emit element carries
                // is covered.
                generator.ElementsToBeReadOnly.Add(@"NFe\infNFe\emit\CNPJ");
                generator.ElementsToBeReadOnly.Add(@"NFe\infNFe\emit\CPF");
            }
        }

        /// <summary>
        /// natOp and infCpl are the two NFe paths listed as text areas; both also get labels at the
        /// same full paths in AddElementsDisplayNames.
        /// </summary>
        private static void AddElementsToBeTextArea(HTMLGenerator generator)
        {
            generator.ElementsToBeTextArea.Add(@"NFe\infNFe\ide\natOp");
            generator.ElementsToBeTextArea.Add(@"NFe\infNFe\infAdic\infCpl");
        }

        /// <summary>
        /// det is the only group path given to GroupsToMinimize. LoadMaximizedGroup is the public
        /// method that later asks the stored generator for a group's inner HTML by GUID.
        /// </summary>
        private static void AddGroupsToMinimize(HTMLGenerator generator)
        {
            generator.GroupsToMinimize.Add(@"NFe\infNFe\det");
        }

        /// <summary>
        /// Labels for the three NFe attributes that AddAttributesToBeReadOnly may lock. The labels
        /// are added in both modes, so an unlocked attribute keeps its label.
        /// </summary>
        private static void AddAttributesDisplayNames(HTMLGenerator generator)
        {
            generator.AttributesDisplayNames.Add(@"NFe\infNFe\versao", "Versão (versao)");
            generator.AttributesDisplayNames.Add(@"NFe\infNFe\Id", "Identificador (Id)");
            generator.AttributesDisplayNames.Add(@"NFe\infNFe\det\nItem", "Número do item (nItem)");
        }

        /// <summary>
        /// Configures a composed name for det. All three calls share the key NFe\infNFe\det. The
        /// first registers the group with the separator " - ", the second adds the fixed text
        /// Produto, and the third lists the cProd and xProd paths as the element parts.
        /// </summary>
        private static void AddNewDynamicNameCreatorGroup(HTMLGenerator generator)
        {
            generator.AddNewDynamicNameCreatorGroup(@"NFe\infNFe\det", " - ");
            generator.AddNewFixedValueToDynamicName(@"NFe\infNFe\det", "Produto");
            // Both part paths lie under det\prod and also have labels in AddElementsDisplayNames.
            // The array passes cProd first and xProd second.
            generator.AddNewDynamicNamePartsElements(@"NFe\infNFe\det", new string[] { @"NFe\infNFe\det\prod\cProd", @"NFe\infNFe\det\prod\xProd" });
        }

        /// <summary>
        /// Maps each NFe element path to a Portuguese label. Keys are full backslash paths starting
        /// at the root NFe, written as verbatim strings so that a sequence such as \i stays a
        /// literal backslash and letter; without the @ prefix it would be an invalid escape and
        /// fail to compile. Most labels end with the XML tag in parentheses. Because keys are full
        /// paths, cUF appears under ide, NFref\refNF and NFref\refNFP as three separate entries.
        /// </summary>
        private static void AddElementsDisplayNames(HTMLGenerator generator)
        {
            // Labels for the root NFe and its infNFe child, the two outermost elements on every
            // path below.
            generator.ElementsDisplayNames.Add(@"NFe", "NF-e");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe", "Informações da Nota Fiscal");
            // ide group: 24 child labels follow, from cUF to xJust, plus the nested NFref group.
            // cUF, cNF, mod, serie, nNF, tpEmis and cDV are also locked by AddElementsToBeReadOnly
            // while unlockAllFields is false, and natOp is also listed as a text area.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide", "Informações de identificação");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\cUF", "Código da UF (cUF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\cNF", "Código numérico (cNF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\natOp", "Natureza da operação (natOp)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\indPag", "Forma de pagamento (indPag)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\mod", "Modelo (mod)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\serie", "Série (serie)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\nNF", "Número (nNF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\dhEmi", "Data e hora de emissão (dhEmi)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\dhSaiEnt", "Data e hora de Saída ou da Entrada (dhSaiEnt)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\tpNF", "Tipo de operação (tpNF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\idDest", "Local de destino (idDest)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\cMunFG", "Código do município de ocorrência (cMunFG)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\tpImp", "Formato de impressão (tpImp)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\tpEmis", "Tipo de emissão (tpEmis)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\cDV", "Dígito verificador (cDV)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\tpAmb", "Ambiente (tpAmb)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\finNFe", "Finalidade (finNFe)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\indFinal", "Operação com consumidor final (indFinal)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\indPres", "Presença do comprador (indPres)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\indIntermed", "Indicador de intermediador/marketplace (indPresIntermed)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\procEmi", "Processo de emissão (procEmi)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\verProc", "Versão do processo de emissão (verProc)");
            // dhCont and xJust sit directly under ide, so this xJust key is separate from the
            // xJust keys used under evento and inutNFe.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\dhCont", "Data e hora da entrada em contingência (dhCont)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\xJust", "Justificativa da entrada em contingência (xJust)");
            // NFref and its variants: refNFe and refCTe are single elements, while refNF, refNFP
            // and refECF are groups whose children are keyed under the group's path.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref", "Documentos fiscais referenciados");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNFe", "Chave de acesso referenciada (refNFe)");
            // refNF's children repeat tag names used elsewhere (cUF, CNPJ, mod, serie, nNF); the
            // full path keeps them apart from the ide and emit entries with the same tags.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNF", "Informação da NF modelo 1/1A referenciada");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNF\cUF", "Código da UF (cUF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNF\AAMM", "Ano e mês de emissão (AAMM)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNF\CNPJ", "CNPJ do emitente (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNF\mod", "Modelo (mod)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNF\serie", "Série (serie)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNF\nNF", "Número (nNF)");
            // refNFP holds CNPJ, CPF and IE, so it has eight child labels against refNF's six.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNFP", "Informações da NF de produtor rural");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNFP\cUF", "Código da UF (cUF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNFP\AAMM", "Ano e Mês de emissão (AAMM)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNFP\CNPJ", "CNPJ do emitente (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNFP\CPF", "CPF do emitente (CPF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNFP\IE", "IE do emitente (IE)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNFP\mod", "Modelo (mod)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNFP\serie", "Série (serie)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refNFP\nNF", "Número (nNF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refCTe", "Chave de acesso do CT-e (refCTe)");
            // refECF has three child labels: mod, nECF and nCOO.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refECF", "Informações do Cupom Fiscal referenciado");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refECF\mod", "Modelo (mod)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refECF\nECF", "Número de ordem sequencial do ECF (nECF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\ide\NFref\refECF\nCOO", "Número do Contador de Ordem de Operação (nCOO)");
            // emit group. Its CNPJ and CPF are the two emit paths that AddElementsToBeReadOnly
            // locks while unlockAllFields is false; the other emit children have labels only.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit", "Identificação do emitente");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\CNPJ", "CNPJ do emitente (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\CPF", "CPF do remetente (CPF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\xNome", "Razão social (xNome)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\xFant", "Nome fantasia (xFant)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\IE", "IE do emitente (IE)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\IEST", "IE do substituto tributário (IEST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\IM", "Inscrição municipal (IM)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\CNAE", "CNAE fiscal (CNAE)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\CRT", "Regime tributário (CRT)");
            // The address is nested one level deeper in enderEmit, so its keys carry that extra
            // segment, for example NFe\infNFe\emit\enderEmit\xLgr. A key without enderEmit would
            // name a different path. The group has eleven children.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit", "Endereço do emitente");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\xLgr", "Logradouro (xLgr)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\nro", "Número (nro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\xCpl", "Complemento (xCpl)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\xBairro", "Bairro (xBairro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\cMun", "Código do município (cMun)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\xMun", "Nome do município (xMun)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\UF", "UF (UF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\CEP", "CEP (CEP)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\cPais", "Código do país (cPais)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\xPais", "Nome do país (xPais)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\emit\enderEmit\fone", "Telefone (fone)");
            // avulsa group: eleven child labels, all keyed directly under avulsa.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa", "AVULSA - Informações do fisco emitente");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\CNPJ", "CNPJ do órgão emitente (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\xOrgao", "Órgão emitente (xOrgao)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\matr", "Matrícula do agente do fisco (matr)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\xAgente", "Nome do agente do fisco (xAgente)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\fone", "Telefone (fone)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\UF", "UF (UF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\nDAR", "Número (nDAR)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\dEmi", "Data de emissão (dEmi)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\vDAR", "Valor total (vDAR)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\repEmi", "Repartição fiscal emitente (repEmi)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\avulsa\dPag", "Data de pagamento (dPag)");
            // dest group. None of the dest paths receives a read-only rule in this class, unlike
            // emit's CNPJ and CPF.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest", "Identificação do destinatário");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\CNPJ", "CNPJ do destinatário (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\CPF", "CPF do destinatário (CPF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\idEstrangeiro", "Identificação de comprador estrangeiro (idEstrangeiro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\xNome", "Razão social (xNome)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\indIEDest", "Indicador da IE (indIEDest)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\IE", "IE do destinatário (IE)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\ISUF", "Inscrição na SUFRAMA (ISUF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\IM", "Inscrição Municipal (IM)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\email", "Email (email)");
            // Like enderEmit, the recipient address sits in its own enderDest element, so these
            // eleven keys include that segment.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest", "Endereço do destinatário");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\xLgr", "Logradouro (xLgr)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\nro", "Número (nro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\xCpl", "Complemento (xCpl)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\xBairro", "Bairro (xBairro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\cMun", "Código do município (cMun)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\xMun", "Nome do município (xMun)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\UF", "UF (UF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\CEP", "CEP (CEP)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\cPais", "Código do país (cPais)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\xPais", "Nome do país (xPais)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\dest\enderDest\fone", "Telefone (fone)");
            // retirada and entrega (below) have their address fields directly under the group
            // element, with no separate address child. Keys such as NFe\infNFe\retirada\xLgr
            // therefore have one segment fewer than the emit and dest addresses. Each of the two
            // groups has sixteen child labels.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada", "Identificação do local de retirada");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\CNPJ", "CNPJ (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\CPF", "CPF (CPF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\xNome", "Razão Social ou Nome do Expedidor/Recebedor (xNome)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\xLgr", "Logradouro (xLgr)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\nro", "Número (nro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\xCpl", "Complemento (xCpl)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\xBairro", "Bairro (xBairro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\cMun", "Código do município (cMun)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\xMun", "Nome do município (xMun)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\UF", "UF (UF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\CEP", "CEP (CEP)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\cPais", "Código do Pais (cPais)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\xPais", "Nome do país (xPais)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\fone", "Telefone (fone)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\email", "E-Mail (email)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\retirada\IE", "Inscrição Estadual (IE)");
            // entrega repeats retirada's tags one for one. A label change meant for both has to be
            // made in both blocks, since the keys differ by the group segment.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega", "Identificação do local de entrega");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\CNPJ", "CNPJ (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\CPF", "CPF (CPF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\xNome", "Razão Social ou Nome do Expedidor/Recebedor");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\xLgr", "Logradouro (xLgr)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\nro", "Número (nro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\xCpl", "Complemento (xCpl)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\xBairro", "Bairro (xBairro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\cMun", "Código do município (cMun)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\xMun", "Nome do município (xMun)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\UF", "UF (UF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\CEP", "CEP (CEP)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\cPais", "Código do Pais (cPais)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\xPais", "Nome do país (xPais)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\fone", "Telefone (fone)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\email", "E-Mail (email)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\entrega\IE", "Inscrição Estadual (IE)");
            // autXML lists CNPJ and CPF. The keys carry no index, so one entry per tag is written
            // however many autXML elements a document has.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\autXML", "Pessoas autorizadas a acessar o XML");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\autXML\CNPJ", "CNPJ Autorizado (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\autXML\CPF", "CPF Autorizado (CPF)");
            // The entries from here down to infAdProd and obsItem are keyed under NFe\infNFe\det,
            // the path registered for the dynamic name and for GroupsToMinimize; det itself has no
            // label. cProd and xProd in this block are also the two parts of the det name.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod", "Detalhamento de produtos e serviços");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\cProd", "Código do produto ou serviço (cProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\cEAN", "GTIN do produto (cEAN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\cBarra", "Código de barras diferente do padrão GTIN");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\xProd", "Descrição do produto ou serviço (xProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\NCM", "NCM (NCM)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\NVE", "NVE (NVE)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\EXTIPI", "EX_TIPI (EXTIPI)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\CFOP", "CFOP (CFOP)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\uCom", "Unidade comercial (uCom)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\qCom", "Quantidade comercial (qCom)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\vUnCom", "Valor unitário de comercialização (vUnCom)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\vProd", "Valor bruto dos produtos ou serviços (vProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\cEANTrib", "GTIN da unidade tributável (cEANTrib)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\cBarraTrib", "Código de barras diferente do padrão GTIN");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\uTrib", "Unidade tributável (uTrib)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\qTrib", "Quantidade tributável (qTrib)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\vUnTrib", "Valor unitário de tributação (vUnTrib)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\vFrete", "Valor do frete (vFrete)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\vSeg", "Valor do seguro (vSeg)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\vDesc", "Valor do desconto (vDesc)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\vOutro", "Outras despesas acessórias (vOutro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\indTot", "Indica se valor do item (indTot)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\xPed", "Número do pedido de compra (xPed)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\nItemPed", "Item do pedido de compra (nItemPed)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\nFCI", "Número de controle da FCI (nFCI)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\nRECOPI", "Número do RECOPI (nRECOPI)");
            // DI group: eleven direct child labels and the nested adi group, whose keys add the
            // adi segment after DI.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI", "Declaração de importação");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\nDI", "Número do documento de importação (nDI)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\dDI", "Data de registro do documento (dDI)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\xLocDesemb", "Local de desembaraço (xLocDesemb)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\UFDesemb", "UF onde ocorreu o desembaraço aduaneiro (UFDesemb)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\dDesemb", "Data do desembaraço aduaneiro (dDesemb)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\tpViaTransp", "Via de transporte internaciona (tpViaTransp)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\vAFRMM", "Valor da AFRMM (vAFRMM)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\tpIntermedio", "Forma de importação (tpIntermedio)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\CNPJ", "CNPJ do adquirente (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\UFTerceiro", "UF do adquirente (UFTerceiro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\cExportador", "Código do exportador (cExportador)");
            // adi has five child labels.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\adi", "Adições");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\adi\nAdicao", "Numero da adição (nAdicao)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\adi\nSeqAdic", "Numero sequencial do item (nSeqAdic)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\adi\cFabricante", "Código do fabricante estrangeiro (cFabricante)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\adi\vDescDI", "Valor do desconto do item (vDescDI)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\DI\adi\nDraw", "Número do ato concessório de Drawback (nDraw)");
            // detExport has its own nDraw, keyed separately from adi's nDraw by the parent
            // segment; exportInd nests one level deeper with three children.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\detExport", "Informações de exportação");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\detExport\nDraw", "Número do ato concessório de Drawback (nDraw)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\detExport\exportInd", "Grupo sobre exportação indireta");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\detExport\exportInd\nRE", "Número do registro (nRE)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\detExport\exportInd\chNFe", "Chave de acesso da NF-e recebida (chNFe)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\detExport\exportInd\qExport", "Quantidade do item realmente exportado (qExport)");
            // veicProd has 24 labels, all direct children of veicProd.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd", "Detalhamento de veículos novos");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\tpOp", "Tipo da operação (tpOp)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\chassi", "Chassi do veículo (chassi)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\cCor", "Cor (cCor)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\xCor", "Descrição da cor (xCor)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\pot", "Potência motor (CV) (pot)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\cilin", "Cilindradas (cilin)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\pesoL", "Peso líquido (pesoL)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\pesoB", "Peso bruto (pesoB)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\nSerie", "Serial (nSerie)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\tpComb", "Tipo de combustível (tpComb)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\nMotor", "Número de motor (nMotor)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\CMT", "Capacidade máxima de tração (CMT)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\dist", "Distância entre eixos (dist)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\anoMod", "Ano modelo de fabricação (anoMod)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\anoFab", "Ano de fabricação (anoFab)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\tpPint", "Tipo de pintura (tpPint)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\tpVeic", "Tipo de veículo (tpVeic)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\espVeic", "Espécie de veículo (espVeic)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\VIN", "Condição do VIN (VIN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\condVeic", "Condição do veículo (condVeic)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\cMod", "Código marca modelo (cMod)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\cCorDENATRAN", "Código da cor (cCorDENATRAN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\lota", "Capacidade máxima de lotação (lota)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\veicProd\tpRest", "Restrição (tpRest)");
            // med has seven child labels.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\med", "Detalhamento de medicamentos e de matérias-primas farmacêuticas");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\med\nLote", "Número do lote (nLote)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\med\qLote", "Quantidade de produto (qLote)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\med\dFab", "Data de fabricação (dFab)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\med\dVal", "Data de validade (dVal)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\med\vPMC", "Preço máximo consumidor (vPMC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\med\cProdANVISA", "Número de registro ANVISA (cProdANVISA)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\med\xMotivoIsencao", "Motivo da isenção (xMotivoIsencao)");
            // arma has four children; its nSerie is keyed separately from veicProd's nSerie by the
            // parent segment.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\arma", "Detalhamento de armamento");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\arma\tpArma", "tipo de arma de fogo (tpArma)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\arma\nSerie", "Número de série da arma (nSerie)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\arma\nCano", "Número de série do cano (nCano)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\arma\descr", "Descrição completa da arma (descr)");
            // comb has five direct children plus the nested CIDE group with three.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\comb", "Detalhamento para combustíveis líquidos e lubrificantes");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\comb\cProdANP", "Código de produto da ANP (cProdANP)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\comb\pMixGN", "Percentual de gás natural para GLP (pMixGN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\comb\CODIF", "Registro do CODIF (CODIF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\comb\qTemp", "Quantidade de combustível faturada à temperatura ambiente (qTemp)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\comb\UFCons", "UF de consumo (UFCons)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\comb\CIDE", "Informações da CIDE");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\comb\CIDE\qBCProd", "BC da CIDE (qBCProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\comb\CIDE\vAliqProd", "Valor da alíquota da CIDE (vAliqProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\prod\comb\CIDE\vCIDE", "Valor da CIDE (vCIDE)");
            // imposto groups the per-item taxes. vTotTrib is its one direct leaf; ICMS, IPI, II,
            // PIS, PISST, COFINS, COFINSST and ISSQN follow as subgroups.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto", "Tributos incidentes no produto ou serviço");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\vTotTrib", "Valor aproximado total de tributos (vTotTrib)");
            // ICMS holds 17 variant groups, from ICMS00 through ICMSSN900. Each variant repeats
            // tags such as orig and CST under its own path and so needs its own entries; a label
            // edited under one variant leaves the same tag under the others unchanged.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS", "Informações do ICMS (ICMS)");
            // ICMS00 has six labels: orig, CST, modBC, vBC, pICMS and vICMS.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS00", "Tributação do ICMS = 00");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS00\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS00\CST", "Tributação (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS00\modBC", "Modalidade de determinação da BC (modBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS00\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS00\pICMS", "Alíquota do imposto (pICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS00\vICMS", "Valor do ICMS (vICMS)");
            // ICMS10 has fifteen labels: the six base fields plus the ST and FCP ST fields.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10", "Tributação do ICMS = 10");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\CST", "Tributação do ICMS (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\modBC", "Modalidade da BC do ICMS (modBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\vBC", "Valor da BC do ICMS (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\pICMS", "Alíquota do imposto (pICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\vICMS", "Valor do ICMS (vICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\modBCST", "Modalidade da BC do ICMS ST (modBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\pMVAST", "Percentual adicionado do ICMS ST (pMVAST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\pRedBCST", "Percentual da Redução da BC do ICMS ST (pRedBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\vBCST", "Valor da BC do ICMS ST (vBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\pICMSST", "Alíquota do imposto do ICMS ST (pICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\vICMSST", "Valor do ICMS ST (vICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\vBCFCPST", "Valor da Base de Cálculo do FCP ST");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\pFCPST", "Percentual do FCP ST");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS10\vFCPST", "Valor do FCP ST");
            // ICMS20 adds pRedBC, vICMSDeson and motDesICMS to the base fields, nine labels in
            // all.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS20", "Tributação do ICMS = 20");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS20\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS20\CST", "Tributação do ICMS (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS20\modBC", "Modalidade de determinação da BC (modBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS20\pRedBC", "Percentual da redução de BC (pRedBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS20\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS20\pICMS", "Alíquota do imposto (pICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS20\vICMS", "Valor do ICMS (vICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS20\vICMSDeson", "Valor do ICMS desonerado (vICMSDeson)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS20\motDesICMS", "Motivo da desoneração do ICMS (motDesICMS)");
            // ICMS30 has no modBC or vBC entries. Its ten labels cover the ST fields plus
            // vICMSDeson and motDesICMS.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30", "Tributação do ICMS = 30");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30\CST", "Tributação do ICMS (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30\modBCST", "Modalidade da BC do ICMS ST (modBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30\pMVAST", "Percentual adicionado do ICMS ST (pMVAST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30\pRedBCST", "Percentual da redução de BC do ICMS ST (pRedBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30\vBCST", "Valor da BC do ICMS ST (vBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30\pICMSST", "Alíquota do imposto do ICMS ST (pICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30\vICMSST", "Valor do ICMS ST (vICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30\vICMSDeson", "Valor do ICMS desonerado (vICMSDeson)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS30\motDesICMS", "Motivo da desoneração do ICMS (motDesICMS)");
            // ICMS40 has four children: orig, CST, vICMSDeson and motDesICMS.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS40", "Tributação ICMS = 40, 41, 50");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS40\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS40\CST", "Tributação do ICMS (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS40\vICMSDeson", "Valor do ICMS (vICMSDeson)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS40\motDesICMS", "Motivo da desoneração do ICMS (motDesICMS)");
            // ICMS51 has ten labels, including vICMSOp, pDif and vICMSDif, which appear under no
            // other variant here.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51", "Tributação do ICMS = 51");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51\CST", "Tributação do ICMS (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51\modBC", "Modalidade de determinação da BC (modBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51\pRedBC", "Percentual da redução de BC (pRedBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51\pICMS", "Alíquota do imposto (pICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51\vICMSOp", "Valor do ICMS da operação (vICMSOp)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51\pDif", "Percentual do diferimento (pDif)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51\vICMSDif", "Valor do ICMS diferido (vICMSDif)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS51\vICMS", "Valor do ICMS (vICMS)");
            // ICMS60 and ICMSSN500 both use vBCSTRet and vICMSSTRet; ICMS60 has four labels.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS60", "Tributação do ICMS = 60");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS60\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS60\CST", "Tributação do ICMS (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS60\vBCSTRet", "Valor da BC do ICMS ST retido (vBCSTRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS60\vICMSSTRet", "Valor do ICMS ST retido (vICMSSTRet)");
            // ICMS70 has fifteen labels combining the base, pRedBC, ST and vICMSDeson/motDesICMS
            // fields.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70", "Tributação do ICMS = 70");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\CST", "Tributação do ICMS (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\modBC", "Modalidade de determinação da BC (modBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\pRedBC", "Percentual da redução de BC (pRedBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\vBC", "Valor da BC do ICMS (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\pICMS", "Alíquota do imposto (pICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\vICMS", "Valor do ICMS (vICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\modBCST", "Modalidade da BC do ICMS ST (modBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\pMVAST", "Percentual adicionado do ICMS ST (pMVAST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\pRedBCST", "Percentual da redução de BC do ICMS ST (pRedBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\vBCST", "Valor da BC do ICMS ST (vBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\pICMSST", "Alíquota do imposto do ICMS ST (pICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\vICMSST", "Valor do ICMS ST (vICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\vICMSDeson", "Valor do ICMS desonerado (vICMSDeson)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS70\motDesICMS", "Motivo da desoneração do ICMS (motDesICMS)");
            // ICMS90 has the same fifteen tags as ICMS70, with vBC listed before pRedBC. The order
            // of the Add calls does not change the keys.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90", "Tributação do ICMS = 90");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\CST", "Tributação do ICMS (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\modBC", "Modalidade de determinação da BC (modBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\pRedBC", "Percentual da redução de BC (pRedBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\pICMS", "Alíquota do imposto (pICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\vICMS", "Valor do ICMS (vICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\modBCST", "Modalidade da BC do ICMS ST (modBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\pMVAST", "Percentual adicionado do ICMS ST (pMVAST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\pRedBCST", "Percentual da redução de BC do ICMS ST (pRedBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\vBCST", "Valor da BC do ICMS ST (vBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\pICMSST", "Alíquota do imposto do ICMS ST (pICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\vICMSST", "Valor do ICMS ST (vICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\vICMSDeson", "Valor do ICMS desonerado (vICMSDeson)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMS90\motDesICMS", "Motivo da desoneração do ICMS (motDesICMS)");
            // ICMSPart has fifteen labels, ending with pBCOp and UFST, which only this variant
            // has.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart", "Partilha do ICMS");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\CST", "Tributação do ICMS (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\modBC", "Modalidade de determinação da BC (modBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\pRedBC", "Percentual da Redução de BC (pRedBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\pICMS", "Alíquota do imposto (pICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\vICMS", "Valor do ICMS (vICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\modBCST", "Modalidade da BC do ICMS ST (modBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\pMVAST", "Percentual adicionado do ICMS ST (pMVAST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\pRedBCST", "Percentual da redução de BC do ICMS ST (pRedBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\vBCST", "Valor da BC do ICMS ST (vBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\pICMSST", "Alíquota do imposto do ICMS ST (pICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\vICMSST", "Valor do ICMS ST (vICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\pBCOp", "Percentual da BC operação própria (pBCOp)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSPart\UFST", "UF devido o ICMS ST (UFST)");
            // ICMSST has nine labels covering the retained and destination ST values and the three
            // FCP ST retained fields.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSST", "Repasse de ICMS ST");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSST\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSST\CST", "Tributação do ICMS (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSST\vBCSTRet", "Valor do BC do ICMS ST retido na UF remetente (vBCSTRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSST\vICMSSTRet", "Valor do ICMS ST retido na UF remetente (vICMSSTRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSST\vBCSTDest", "Valor da BC do ICMS ST da UF destino (vBCSTDest)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSST\vICMSSTDest", "Valor do ICMS ST da UF destino (vICMSSTDest)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSST\vBCFCPSTRet", "Valor da Base de Cálculo do FCP retido anteriormente por ST (vBCFCPSTRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSST\pFCPSTRet", "Percentual relativo ao Fundo de Combate à Pobreza (pFCPSTRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSST\vFCPSTRet", "Valor do ICMS relativo ao Fundo de Combate à Pobreza (vFCPSTRet)");
            // The ICMSSN variants use CSOSN where the others use CST; ICMSSN101 has four labels.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN101", "CRT = 1 – Simples Nacional e CSOSN=101");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN101\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN101\CSOSN", "Código de situação da operação (CSOSN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN101\pCredSN", "Alíquota aplicável de cálculo do crédito (pCredSN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN101\vCredICMSSN", "Valor crédito do ICMS (vCredICMSSN)");
            // ICMSSN102 has just orig and CSOSN.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN102", "CRT = 1 – Simples Nacional e CSOSN = 102, 103, 300 ou 400");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN102\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN102\CSOSN", "Código de situação da operação (CSOSN)");
            // ICMSSN201 has ten labels: the ST fields plus pCredSN and vCredICMSSN.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201", "CRT = 1 – Simples Nacional e CSOSN = 201");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201\CSOSN", "Código de situação da operação (CSOSN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201\modBCST", "Modalidade da BC do ICMS ST (modBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201\pMVAST", "Percentual adicionado do ICMS ST (pMVAST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201\pRedBCST", "Percentual da redução de BC do ICMS ST (pRedBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201\vBCST", "Valor da BC do ICMS ST (vBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201\pICMSST", "Alíquota do imposto do ICMS ST (pICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201\vICMSST", "Valor do ICMS ST (vICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201\pCredSN", "Alíquota de cálculo do crédito (pCredSN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN201\vCredICMSSN", "Valor crédito do ICMS (vCredICMSSN)");
            // ICMSSN202 has the same tags as ICMSSN201 without pCredSN and vCredICMSSN, eight
            // labels in all.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN202", "CRT = 1 – Simples Nacional e CSOSN = 202 ou 203");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN202\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN202\CSOSN", "Código de situação da operação (CSOSN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN202\modBCST", "Modalidade da BC do ICMS ST (modBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN202\pMVAST", "Percentual adicionado do ICMS ST (pMVAST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN202\pRedBCST", "Percentual da redução de BC do ICMS ST (pRedBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN202\vBCST", "Valor da BC do ICMS ST (vBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN202\pICMSST", "Alíquota do imposto do ICMS ST (pICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN202\vICMSST", "Valor do ICMS ST (vICMSST)");
            // ICMSSN500 has orig, CSOSN and the two retained ST values.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN500", "CRT = 1 – Simples Nacional e CSOSN = 500");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN500\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN500\CSOSN", "Código de situação da operação (CSOSN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN500\vBCSTRet", "Valor da BC do ICMS ST retido (vBCSTRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN500\vICMSSTRet", "Valor do ICMS ST retido (vICMSSTRet)");
            // ICMSSN900 has fifteen labels, the most of any ICMSSN variant here.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900", "CRT = 1 – Simples Nacional e CSOSN = 900");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\orig", "Origem da mercadoria (orig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\CSOSN", "Código de situação da operação (CSOSN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\modBC", "Modalidade da BC do ICMS (modBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\vBC", "Valor da BC do ICMS (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\pRedBC", "Percentual da redução de BC (pRedBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\pICMS", "Alíquota do imposto (pICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\vICMS", "Valor do ICMS (vICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\modBCST", "Modalidade da BC do ICMS ST (modBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\pMVAST", "Percentual adicionado do ICMS ST (pMVAST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\pRedBCST", "Percentual da redução de BC do ICMS ST (pRedBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\vBCST", "Valor da BC do ICMS ST (vBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\pICMSST", "Alíquota do imposto do ICMS ST (pICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\vICMSST", "Valor do ICMS ST (vICMSST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\pCredSN", "Alíquota aplicável (pCredSN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ICMS\ICMSSN900\vCredICMSSN", "Valor crédito do ICMS (vCredICMSSN)");
            // IPI has five direct leaves (clEnq, CNPJProd, cSelo, qSelo, cEnq) and two subgroups,
            // IPITrib and IPINT.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI", "IPI");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\clEnq", "Classe de enquadramento (clEnq)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\CNPJProd", "CNPJ do produtor da mercadoria (CNPJProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\cSelo", "Código do selo (cSelo)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\qSelo", "Quantidade de selo (qSelo)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\cEnq", "Código de enquadramento legal (cEnq)");
            // IPITrib has six children: CST, vBC, pIPI, qUnid, vUnid and vIPI.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\IPITrib", "CST 00, 49, 50 e 99");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\IPITrib\CST", "Código da situação tributária (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\IPITrib\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\IPITrib\pIPI", "Alíquota (pIPI)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\IPITrib\qUnid", "Quantidade total (qUnid)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\IPITrib\vUnid", "Valor por unidade tributável (vUnid)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\IPITrib\vIPI", "Valor (vIPI)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\IPINT", "CST 01, 02, 03, 04, 51, 52, 53, 54 e 55");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\IPI\IPINT\CST", "Código da situação tributária (CST)");
            // II has four direct leaves.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\II", "Imposto de Importação");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\II\vBC", "Valor BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\II\vDespAdu", "Valor despesas aduaneiras (vDespAdu)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\II\vII", "Valor imposto (vII)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\II\vIOF", "Valor IOF (vIOF)");
            // PIS has four subgroups: PISAliq, PISQtde, PISNT and PISOutr. PISOutr carries both
            // the vBC/pPIS and qBCProd/vAliqProd pairs, six labels in all.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS", "PIS");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISAliq", "PIS tributado pela alíquota");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISAliq\CST", "Código de situação tributária (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISAliq\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISAliq\pPIS", "Alíquota (pPIS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISAliq\vPIS", "Valor (vPIS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISQtde", "PIS tributado por Qtde");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISQtde\CST", "Código de situação tributária (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISQtde\qBCProd", "Quantidade vendida (qBCProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISQtde\vAliqProd", "Alíquota (vAliqProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISQtde\vPIS", "Valor (vPIS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISNT", "PIS não tributado");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISNT\CST", "Código de situação tributária (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISOutr", "PIS Outras Operações");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISOutr\CST", "Código de situação tributária (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISOutr\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISOutr\pPIS", "Alíquota (pPIS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISOutr\qBCProd", "Quantidade vendida (qBCProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISOutr\vAliqProd", "Alíquota (vAliqProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PIS\PISOutr\vPIS", "Valor (vPIS)");
            // PISST sits beside PIS directly under imposto rather than inside it, so its keys have
            // no PIS segment.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PISST", "PIS Substituição Tributária");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PISST\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PISST\pPIS", "Alíquota (pPIS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PISST\qBCProd", "Quantidade vendida (qBCProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PISST\vAliqProd", "Alíquota (vAliqProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\PISST\vPIS", "Valor (vPIS)");
            // COFINS has four subgroups laid out like those of PIS, with pCOFINS/vCOFINS in place
            // of pPIS/vPIS.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS", "COFINS");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSAliq", "COFINS tributado pela alíquota");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSAliq\CST", "Código de situação tributária (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSAliq\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSAliq\pCOFINS", "Alíquota (pCOFINS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSAliq\vCOFINS", "Valor (vCOFINS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSQtde", "COFINS tributado por Qtde");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSQtde\CST", "Código de situação tributária (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSQtde\qBCProd", "Quantidade vendida (qBCProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSQtde\vAliqProd", "Alíquota (vAliqProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSQtde\vCOFINS", "Valor (vCOFINS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSNT", "COFINS não tributado");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSNT\CST", "Código de situação tributária (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSOutr", "PIS Outras Operações");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSOutr\CST", "Código de situação tributária (CST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSOutr\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSOutr\pCOFINS", "Alíquota (pCOFINS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSOutr\qBCProd", "Quantidade vendida (qBCProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSOutr\vAliqProd", "Alíquota (vAliqProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINS\COFINSOutr\vCOFINS", "Valor (vCOFINS)");
            // COFINSST, like PISST, is a sibling of COFINS under imposto and has five labels.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINSST", "PIS Substituição Tributária");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINSST\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINSST\pCOFINS", "Alíquota (pCOFINS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINSST\qBCProd", "Quantidade vendida (qBCProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINSST\vAliqProd", "Alíquota (vAliqProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\COFINSST\vCOFINS", "Valor (vCOFINS)");
            // ISSQN has sixteen direct leaves. Its cMunFG key differs by parent path from the
            // cMunFG keys under ide and retTransp.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN", "ISSQN");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\vBC", "Valor da BC (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\vAliq", "Alíquota (vAliq)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\vISSQN", "Valor (vISSQN)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\cMunFG", "Código do município de ocorrência (cMunFG)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\cListServ", "Lista de serviços (cListServ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\vDeducao", "Valor dedução para redução da BC (vDeducao)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\vOutro", "Valor outras retenções (vOutro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\vDescIncond", "Valor desconto incondicionado (vDescIncond)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\vDescCond", "Valor desconto condicionado (vDescCond)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\vISSRet", "Valor retenção (vISSRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\indISS", "Indicador da exigibilidade (indISS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\cServico", "Código do serviço (cServico)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\cMun", "Código do município de incidência (cMun)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\cPais", "Código do país (cPais)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\nProcesso", "Número do processo (nProcesso)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\imposto\ISSQN\indIncentivo", "Indicador de incentivo fiscal (indIncentivo)");
            // impostoDevol is a sibling of imposto under det; its IPI subgroup is keyed
            // det\impostoDevol\IPI, separate from det\imposto\IPI.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\impostoDevol", "Informação do imposto devolvido");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\impostoDevol\pDevol", "Percentual da mercadoria devolvida (pDevol)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\impostoDevol\IPI", "Informação do IPI devolvido");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\impostoDevol\IPI\vIPIDevol", "Valor do IPI devolvido (vIPIDevol)");
            // infAdProd and obsItem close the det entries. obsItem has obsCont and obsFisco, each
            // with xCampo and xTexto. infAdic further down has obsCont and obsFisco with the same
            // children under a different parent, so those are separate keys.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\infAdProd", "Informações adicionais do produto");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\obsItem", "Grupo de observações de uso livre (para o item da NF-e)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\obsItem\obsCont", "Grupo de observações de uso livre do Contribuinte");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\obsItem\obsCont\xCampo", "Identificação do campo");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\obsItem\obsCont\xTexto", "Conteúdo do campo");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\obsItem\obsFisco", "Grupo de observações de uso livre do Fisco");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\obsItem\obsFisco\xCampo", "Identificação do campo");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\det\obsItem\obsFisco\xTexto", "Conteúdo do campo");
            // total has three subgroups: ICMSTot, ISSQNtot and retTrib. ICMSTot has sixteen
            // labels.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total", "Totais da nota");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot", "Totais referentes ao ICMS");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vBC", "BC do ICMS (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vICMS", "Valor total do ICMS (vICMS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vICMSDeson", "Valor total do ICMS desonerado (vICMSDeson)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vBCST", "BC do ICMS ST (vBCST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vST", "Valor do ICMS ST (vST)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vProd", "Valor dos produtos e serviços (vProd)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vFrete", "Valor do frete (vFrete)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vSeg", "Valor do seguro (vSeg)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vDesc", "Valor do desconto (vDesc)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vII", "Valor do II (vII)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vIPI", "Valor do IPI (vIPI)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vPIS", "Valor do PIS (vPIS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vCOFINS", "Valor da COFINS (vCOFINS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vOutro", "Outras despesas acessórias (vOutro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vNF", "Valor da nota (vNF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ICMSTot\vTotTrib", "Valor aproximado de tributos (vTotTrib)");
            // ISSQNtot has twelve labels; the key segment is written ISSQNtot with a lowercase
            // tot.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot", "Totais referentes ao ISSQN");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\vServ", "Valor dos serviços não tributados pelo ICMS (vServ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\vBC", "Valor BC do ISS (vBC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\vISS", "Valor do ISS (vISS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\vPIS", "Valor do PIS sobre serviços (vPIS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\vCOFINS", "Valor da COFINS sobre serviços (vCOFINS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\dCompet", "Data da prestação do serviço (dCompet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\vDeducao", "Valor dedução para redução da BC (vDeducao)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\vOutro", "Valor outras retenções (vOutro)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\vDescIncond", "Valor desconto incondicionado (vDescIncond)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\vDescCond", "Valor desconto condicionado (vDescCond)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\vISSRet", "Valor retenção ISS (vISSRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\ISSQNtot\cRegTrib", "Código do regime especial de tributação (cRegTrib)");
            // retTrib has seven labels.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\retTrib", "Retenções de Tributos");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\retTrib\vRetPIS", "Valor retido de PIS (vRetPIS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\retTrib\vRetCOFINS", "Valor retido de COFINS (vRetCOFINS)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\retTrib\vRetCSLL", "Valor retido de CSLL (vRetCSLL)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\retTrib\vBCIRRF", "BC do IRRF (vBCIRRF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\retTrib\vIRRF", "Valor retido do IRRF (vIRRF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\retTrib\vBCRetPrev", "BC da retenção da Previdência Social (vBCRetPrev)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\total\retTrib\vRetPrev", "Valor da retenção da Previdência Social (vRetPrev)");
            // transp has modFrete as a leaf, followed by transporta, retTransp, veicTransp,
            // reboque, vagao, balsa and vol.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp", "Informações do Transporte");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\modFrete", "Modalidade do frete (modFrete)");
            // transporta has seven children.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\transporta", "Transportador");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\transporta\CNPJ", "CNPJ (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\transporta\CPF", "CPF (CPF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\transporta\xNome", "Razão social ou nome (xNome)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\transporta\IE", "IE do transportador (IE)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\transporta\xEnder", "Endereço completo (xEnder)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\transporta\xMun", "Município (xMun)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\transporta\UF", "UF (UF)");
            // retTransp has six labels. Its CFOP and cMunFG keys sit under transp and are separate
            // from the det\prod CFOP and ide cMunFG keys.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\retTransp", "Retenção ICMS transporte");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\retTransp\vServ", "Valor do serviço (vServ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\retTransp\vBCRet", "BC da retenção do ICMS (vBCRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\retTransp\pICMSRet", "Alíquota da retenção (pICMSRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\retTransp\vICMSRet", "Valor do ICMS retido (vICMSRet)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\retTransp\CFOP", "CFOP (CFOP)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\retTransp\cMunFG", "Código do município de ocorrência (cMunFG)");
            // veicTransp and reboque (below) share the placa, UF and RNTC tags, each under its own
            // parent path.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\veicTransp", "Veículo Transporte");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\veicTransp\placa", "Placa do veículo (placa)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\veicTransp\UF", "UF (UF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\veicTransp\RNTC", "RNTC (RNTC)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\reboque", "Reboque");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\reboque\placa", "Placa do veículo (placa)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\reboque\UF", "UF (UF)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\reboque\RNTC", "RNTC (RNTC)");
            // vagao and balsa are labelled as single elements with no children.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\vagao", "Identificação do vagão (vagao)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\balsa", "Identificação da balsa (balsa)");
            // vol has six leaves plus lacres with nLacre.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\vol", "Volumes");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\vol\qVol", "Quantidade de volumes (qVol)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\vol\esp", "Espécie dos volumes (esp)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\vol\marca", "Marca dos volumes (marca)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\vol\nVol", "Numeração dos volumes (nVol)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\vol\pesoL", "Peso líquido (em kg) (pesoL)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\vol\pesoB", "Peso bruto (em kg) (pesoB)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\vol\lacres", "Lacres");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\transp\vol\lacres\nLacre", "Número (nLacre)");
            // cobr has fat with four labels and dup with three.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cobr", "Cobrança");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cobr\fat", "Fatura");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cobr\fat\nFat", "Número da fatura (nFat)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cobr\fat\vOrig", "Valor original (vOrig)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cobr\fat\vDesc", "Valor do desconto (vDesc)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cobr\fat\vLiq", "Valor líquido (vLiq)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cobr\dup", "Duplicata");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cobr\dup\nDup", "Número da duplicata (nDup)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cobr\dup\dVenc", "Data de vencimento (dVenc)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cobr\dup\vDup", "Valor (vDup)");
            // pag has tPag, vPag and indPag as leaves, plus card with three children. pag\indPag
            // and ide\indPag are two distinct keys.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\pag", "Formas de Pagamento");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\pag\tPag", "Forma de pagamento (tPag)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\pag\vPag", "Valor do Pagamento (vPag)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\pag\indPag", "Indicador da forma de Pagamento (indPag)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\pag\card", "Cartões");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\pag\card\CNPJ", "CNPJ da credenciadora (CNPJ)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\pag\card\tBand", "Bandeira da operadora (tBand)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\pag\card\cAut", "Número de autorização da operação (cAut)");
            // infAdic has infAdFisco and infCpl as leaves, and infCpl is also one of the two
            // text-area paths. obsCont, obsFisco and procRef follow as subgroups.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic", "Informações Adicionais");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\infAdFisco", "Informações adicionais de interesse do fisco (infAdFisco)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\infCpl", "Informações complementares de interesse do contribuinte (infCpl)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\obsCont", "Campo de uso livre do contribuinte");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\obsCont\xCampo", "Identificação do campo (xCampo)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\obsCont\xTexto", "Conteúdo do campo (xTexto)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\obsFisco", "Campo de uso livre do Fisco");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\obsFisco\xCampo", "Identificação do campo (xCampo)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\obsFisco\xTexto", "Conteúdo do campo (xTexto)");
            // procRef has three children: nProc, indProc and tpAto.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\procRef", "Processo referenciado");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\procRef\nProc", "Identificador do processo (nProc)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\procRef\indProc", "Indicador da origem (indProc)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\infAdic\procRef\tpAto", "Tipo do ato concessório");
            // exporta has three leaves.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\exporta", "Exportação");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\exporta\UFSaidaPais", "UF de embarque (UFSaidaPais)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\exporta\xLocExporta", "Local de embarque (xLocExporta)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\exporta\xLocDespacho", "Local de despacho (xLocDespacho)");
            // compra has three leaves; compra\xPed is a different key from det\prod\xPed.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\compra", "Compra");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\compra\xNEmp", "Nota de empenho (xNEmp)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\compra\xPed", "Pedido (xPed)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\compra\xCont", "Contrato (xCont)");
            // cana has eight leaves plus the forDia and deduc subgroups.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana", "Cana");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\safra", "Identificação da safra (safra)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\ref", "Mês e ano de referência (ref)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\qTotMes", "Quantidade total do mês (qTotMes)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\qTotAnt", "Quantidade total anterior (qTotAnt)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\qTotGer", "Quantidade total geral (qTotGer)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\vFor", "Valor dos fornecimentos (vFor)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\vTotDed", "Valor da dedução (vTotDed)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\vLiqFor", "Valor Líquido dos fornecimentos (vLiqFor)");
            // forDia and deduc each have two children. The keys hold no day number or index, so
            // each tag is registered once.
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\forDia", "Fornecimento diário de cana");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\forDia\dia", "Dia (dia)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\forDia\qtde", "Quantidade (qtde)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\deduc", "Deduções – Taxas e Contribuições");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\deduc\xDed", "Descrição (xDed)");
            generator.ElementsDisplayNames.Add(@"NFe\infNFe\cana\deduc\vDed", "Valor (vDed)");
            // infNFeSupl is a direct child of the root, beside infNFe rather than inside it, so
            // its keys start with NFe\infNFeSupl. qrCode is its one labelled child and the last
            // entry of the method.
            generator.ElementsDisplayNames.Add(@"NFe\infNFeSupl", "Informações Suplementares");
            generator.ElementsDisplayNames.Add(@"NFe\infNFeSupl\qrCode", "QR Code (qrCode)");
        }
    }
}
