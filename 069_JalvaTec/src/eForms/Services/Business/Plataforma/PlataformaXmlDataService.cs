/*
 * Turns a fiscal document's XML, its authorization XML and any event XML into the XML data string
 * that XmlDataService renders for printing, and lists the form mask files that a branch's job
 * configuration points to. The constructor must run first: it points the shared DatabaseContext at
 * the given connection, loads the shared GeneralSettings and keeps the provider for every later
 * cache lookup. Each public method pads the branch CNPJ to 14 digits and fetches the job
 * configuration for that CNPJ and job type from PlataformaJobCacheManager. It then switches on the
 * job type and fills a type-specific parameters object before calling XmlDataService.
 * ObterMascaras instead walks the job's formulary settings and reads each mask's bytes through
 * PlataformaFormularioCacheManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.Logos;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Business.Plataforma
{
    /// <summary>
    /// Instances hold only the provider captured at construction. Everything else is read per call
    /// from the job cache or from GeneralSettings, so the output of a call depends on the job
    /// cached for that CNPJ and type at that moment. Every generating method writes to the job
    /// object it fetches, at least clearing CertName, and GerarXmlData also rewrites the formulary
    /// objects it receives from the fill helper.
    /// </summary>
    public class PlataformaXmlDataService
    {
        /// <summary>
        /// Provider read from DatabaseContext right after the connection is set. It is passed to
        /// every FindJobByCnpjAndKind call, so all job lookups made by this instance go through it.
        /// </summary>
        private readonly IProvider _provider;

        /// <summary>
        /// provider defaults to SQLServer. Both DatabaseContext and GeneralSettings are reached
        /// through their Instance singletons, so building a second service with another connection
        /// string calls SetNewConnection again on the same shared context that earlier instances
        /// and any other code also read.
        /// </summary>
        public PlataformaXmlDataService(string connectionString, DBProviders provider = DBProviders.SQLServer)
        {
            DatabaseContext.Instance.SetNewConnection(connectionString, provider);

            // Settings are loaded here because GerarXmlData later reads
            // GeneralSettings.Instance.CentralConfig.IsCentralAmbient in the CTe, EntryCTe,
            // EntryCTeOS and MDFe branches. Without this call those branches would read settings
            // that were never loaded by this service.
            GeneralSettings.Instance.Load();

            // The provider is read only after SetNewConnection, so it is the one for the
            // connection just set and not an earlier one.
            _provider = DatabaseContext.Instance.Provider;
        }

        /// <summary>
        /// Builds the XML data for a correction-letter event of an NFe, CTe or CTe-OS document.
        /// Five job types are dispatched, each fetching the job with the concrete VO type its
        /// private builder expects. Any other type, MDFe and EntryMDFe included, returns
        /// string.Empty without touching the job cache.
        /// </summary>
        public string GerarXmlDataCartaCorrecao(GerarXmlDataCartaCorrecaoParametros parametros)
        {
            // PadLeft adds zeros only when the value is shorter than 14 characters:
            // "1234567000189" (13 characters) becomes "01234567000189", and a value already 14 or
            // more characters long is left unchanged. A null CnpjFilial throws here, before any
            // lookup.
            string cnpjFilial = parametros.CnpjFilial.PadLeft(14, '0');
            // The job type decides both the VO type of the cached job and which builder runs; the
            // builders receive the job exactly as returned by the cache.
            switch (parametros.TipoJob)
            {
                case TorrelioJobType.NFe:
                    var nfe = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioNfeJobVO>(cnpjFilial, parametros.TipoJob, _provider);
                    return GenerateXmlDataCartaCorrecaoNFeEmissao(parametros, nfe);

                case TorrelioJobType.EntryNFe:
                    var entryNfe = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryNFeJobVO>(cnpjFilial, parametros.TipoJob, _provider);
                    return GenerateXmlDataCartaCorrecaoNFeRecepcao(parametros, entryNfe);

                case TorrelioJobType.CTe:
                    var cte = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioCteJobVO>(cnpjFilial, parametros.TipoJob, _provider);
                    return GenerateXmlDataCartaCorrecaoCTeEmissao(parametros, cte);

                case TorrelioJobType.EntryCTe:
                    var entryCte = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryCTeJobVO>(cnpjFilial, parametros.TipoJob, _provider);
                    return GenerateXmlDataCartaCorrecaoCTeRecepcao(parametros, entryCte);

                case TorrelioJobType.EntryCTeOS:
                    var entryCTeOS = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryCTeOSJobVO>(cnpjFilial, parametros.TipoJob, _provider);
                    return GenerateXmlDataCartaCorrecaoCTeOsRecepcao(parametros, entryCTeOS);
            }

            // Reached only for job types without a case above. Callers get an empty string here,
            // whereas GerarXmlData returns null for an unmatched type.
            return string.Empty;
        }

        /// <summary>
        /// Two paths. With the document XML present it renders the full NFe layout and attaches the
        /// event as an extra document; without it, the XML data is built from the event alone.
        /// </summary>
        private string GenerateXmlDataCartaCorrecaoNFeEmissao(GerarXmlDataCartaCorrecaoParametros parametros, TorrelioNfeJobVO job)
        {
            // Every builder and every GerarXmlData branch clears CertName on the fetched job
            // before the job is used to fill parameters.
            job.CertName = null;

            // XmlDocumento decides the path: null, empty or whitespace-only means only the event
            // XML is used.
            if (!string.IsNullOrWhiteSpace(parametros.XmlDocumento))
            {
                var xmlDataParameters = new NFeXmlDataParameters();
                // The fill helper populates the parameters from the job. The assignments below
                // come after it, so they take precedence over whatever it put in IsB2B, Xml,
                // ExtraDoc and DocumentKey.
                XMLDataUtil.FillConvertNFeXmlDataVO(xmlDataParameters, job);

                xmlDataParameters.IsB2B = true;
                // GetXmlWithNprot is given the document XML and its own authorization XML
                // (XmlAutDocumento, not the event's); its string result is what XmlDataService
                // reads.
                xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAutDocumento);

                // The event XML and the event's authorization are turned into a proc-event object,
                // and its extra-document fragment is wrapped in a <documentos> element before
                // being attached. The wrapper is added here, so the fragment from
                // CreateXmlExtraDocFromProcEventNFe is the element content.
                var procEventoNFe = HelperXml.CreateProcEventoNFe(parametros.XmlEvento, parametros.XmlAutEvento);
                xmlDataParameters.ExtraDoc = "<documentos>" + HelperXml.CreateXmlExtraDocFromProcEventNFe(procEventoNFe) + @"</documentos>";
                xmlDataParameters.DocumentKey = parametros.Chave;

                // Rendering happens first and RemoveDanfeFormulary then works on the rendered
                // string, so the two calls cannot swap places.
                var result = XmlDataService.GetXmlDataNFe(xmlDataParameters);

                result = HelperXml.RemoveDanfeFormulary(result);

                return result;
            }
            else
            {
                #region Params

                // Event-only path: the proc event is built from the same two event strings as in
                // the full path.
                var procEventoNFe = HelperXml.CreateProcEventoNFe(parametros.XmlEvento, parametros.XmlAutEvento);

                #endregion

                // Passes the emission job and a null formulary, the reverse of the NFe reception
                // builder, which passes a null job and an explicit formulary.
                var result = HelperXml.CreateXmlDataFromProcEventNFe(procEventoNFe, job, null);

                return result;
            }
        }

        /// <summary>
        /// Same two paths as the emission builder, but filled from the entry job through
        /// FillConvertEntryNFeXmlDataVO with converterCodigosParaString fixed to false, whereas
        /// GerarXmlData derives that flag from TipoImpressao.
        /// </summary>
        private string GenerateXmlDataCartaCorrecaoNFeRecepcao(GerarXmlDataCartaCorrecaoParametros parametros, TorrelioEntryNFeJobVO job)
        {
            job.CertName = null;

            if (!string.IsNullOrWhiteSpace(parametros.XmlDocumento))
            {
                var xmlDataParameters = new NFeXmlDataParameters();

                // Plain ordinal substring tests: the exact text <entrega> or <retirada> anywhere
                // in the document counts, while a prefixed or attributed tag such as <nfe:entrega>
                // or <entrega id="x"> does not. The flag goes to the fill helper.
                var hasDeliveryOrWithdraw = parametros.XmlDocumento.Contains("<entrega>") || parametros.XmlDocumento.Contains("<retirada>");
                XMLDataUtil.FillConvertEntryNFeXmlDataVO(xmlDataParameters, job, hasDeliveryOrWithdraw, converterCodigosParaString: false);

                xmlDataParameters.IsB2B = true;
                xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAutDocumento);

                var procEventoNFe = HelperXml.CreateProcEventoNFe(parametros.XmlEvento, parametros.XmlAutEvento);
                xmlDataParameters.ExtraDoc = "<documentos>" + HelperXml.CreateXmlExtraDocFromProcEventNFe(procEventoNFe) + @"</documentos>";
                xmlDataParameters.DocumentKey = parametros.Chave;

                var result = XmlDataService.GetXmlDataNFe(xmlDataParameters);

                result = HelperXml.RemoveDanfeFormulary(result);

                return result;
            }
            else
            {
                #region Params

                // Event-only path for reception: the form is the CCe path from the job's
                // XMLConfig, marked as not a DANFE, printed once and placed first in order. A null
                // or blank CCe path is passed on unchanged.
                var formulary = new FormularyVO
                {
                    Path = job.XMLConfig.CCe, 
                    IsDanfe = false, 
                    TotalPrint = 1, 
                    Norder = 1
                };

                var procEventoNFe = HelperXml.CreateProcEventoNFe(parametros.XmlEvento, parametros.XmlAutEvento);

                #endregion
                    
                // No job is passed, so the explicit formulary built above is the only form
                // information the helper receives.
                var result = HelperXml.CreateXmlDataFromProcEventNFe(procEventoNFe, null, formulary);

                return result;

            }
        }

        /// <summary>
        /// Mirrors the NFe emission builder with the CTe types: CTeXmlDataParameters, the CTe
        /// proc-event helpers, GetXmlDataCTe and RemoveDacteFormulary instead of the DANFE one.
        /// </summary>
        private string GenerateXmlDataCartaCorrecaoCTeEmissao(GerarXmlDataCartaCorrecaoParametros parametros, TorrelioCteJobVO job)
        {
            job.CertName = null;

            // As in the NFe builders, a blank XmlDocumento selects the event-only path.
            if (!string.IsNullOrWhiteSpace(parametros.XmlDocumento))
            {
                var xmlDataParameters = new CTeXmlDataParameters();
                XMLDataUtil.FillConvertCTeXmlDataVO(xmlDataParameters, job);

                xmlDataParameters.IsB2B = true;
                xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAutDocumento);

                // The event is converted twice in spirit: first into a proc-event object, then
                // into the fragment placed inside <documentos>; both use the event XML and the
                // event authorization, not the document's.
                var procEventoCTe = HelperXml.CreateProcEventoCTe(parametros.XmlEvento, parametros.XmlAutEvento);
                xmlDataParameters.ExtraDoc = "<documentos>" + HelperXml.CreateXmlExtraDocFromProcEventCTe(procEventoCTe) + @"</documentos>";
                xmlDataParameters.DocumentKey = parametros.Chave;

                var result = XmlDataService.GetXmlDataCTe(xmlDataParameters);

                result = HelperXml.RemoveDacteFormulary(result);

                return result;
            }
            else
            {
                #region Params

                var procEventoCTe = HelperXml.CreateProcEventoCTe(parametros.XmlEvento, parametros.XmlAutEvento);

                #endregion

                // The event-only path passes the whole emission job, while the CTe reception and
                // CTe-OS builders call the other CreateXmlDataFromProcEventCTe overload with a
                // FormularyVO built from XMLConfig.CCe.
                var result = HelperXml.CreateXmlDataFromProcEventCTe(procEventoCTe, job);

                return result;
            }
        }

        /// <summary>
        /// The full path uses CTeOSXmlDataParameters and GetXmlDataCTeOS, but the event is still
        /// built with the CTe proc-event helpers and the result is post-processed with
        /// RemoveDacteFormulary, as in the CTe builders.
        /// </summary>
        private string GenerateXmlDataCartaCorrecaoCTeOsRecepcao(GerarXmlDataCartaCorrecaoParametros parametros, TorrelioEntryCTeOSJobVO job)
        {
            job.CertName = null;

            if (!string.IsNullOrWhiteSpace(parametros.XmlDocumento))
            {
                var xmlDataParameters = new CTeOSXmlDataParameters();
                // FillConvertEntryCTeOSXmlDataVO is called without a converterCodigosParaString
                // argument, unlike the NFe and CTe reception builders.
                XMLDataUtil.FillConvertEntryCTeOSXmlDataVO(xmlDataParameters, job);

                xmlDataParameters.IsB2B = true;
                xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAutDocumento);

                var procEventoCTe = HelperXml.CreateProcEventoCTe(parametros.XmlEvento, parametros.XmlAutEvento);
                xmlDataParameters.ExtraDoc = "<documentos>" + HelperXml.CreateXmlExtraDocFromProcEventCTe(procEventoCTe) + @"</documentos>";
                xmlDataParameters.DocumentKey = parametros.Chave;

                // Only this builder calls GetXmlDataCTeOS; the other CTe-family builders call
                // GetXmlDataCTe.
                var result = XmlDataService.GetXmlDataCTeOS(xmlDataParameters);

                result = HelperXml.RemoveDacteFormulary(result);

                return result;
            }
            else
            {
                #region Params

                // Same single-copy, first-in-order, non-DANFE form built from XMLConfig.CCe as in
                // the NFe reception builder.
                var formulary = new FormularyVO
                {
                    Path = job.XMLConfig.CCe, 
                    IsDanfe = false, 
                    TotalPrint = 1, 
                    Norder = 1
                };

                var procEventoCTe = HelperXml.CreateProcEventoCTe(parametros.XmlEvento, parametros.XmlAutEvento);

                #endregion

                // Only the formulary is passed, so the CTe-OS job's other settings do not reach
                // the event-only rendering.
                var result = HelperXml.CreateXmlDataFromProcEventCTe(procEventoCTe, formulary);

                return result;
            }
        }

        /// <summary>
        /// Entry CTe builder: the same shape as the CTe-OS one, but filled through
        /// FillConvertEntryCTeXmlDataVO and rendered with GetXmlDataCTe.
        /// </summary>
        private string GenerateXmlDataCartaCorrecaoCTeRecepcao(GerarXmlDataCartaCorrecaoParametros parametros, TorrelioEntryCTeJobVO job)
        {
            job.CertName = null;

            if (!string.IsNullOrWhiteSpace(parametros.XmlDocumento))
            {
                var xmlDataParameters = new CTeXmlDataParameters();
                // converterCodigosParaString is fixed to false here; GerarXmlData sets the same
                // flag from TipoImpressao == 2 for EntryCTe.
                XMLDataUtil.FillConvertEntryCTeXmlDataVO(xmlDataParameters, job, converterCodigosParaString: false);

                // Document and its own authorization go in first; the event is attached separately
                // through ExtraDoc below.
                xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAutDocumento);

                var procEventoCTe = HelperXml.CreateProcEventoCTe(parametros.XmlEvento, parametros.XmlAutEvento);
                xmlDataParameters.ExtraDoc = "<documentos>" + HelperXml.CreateXmlExtraDocFromProcEventCTe(procEventoCTe) + @"</documentos>";
                xmlDataParameters.DocumentKey = parametros.Chave;

                var result = XmlDataService.GetXmlDataCTe(xmlDataParameters);

                result = HelperXml.RemoveDacteFormulary(result);

                return result;
            }
            else
            {
                #region Params

                // Event-only path builds its form from XMLConfig.CCe with one copy and order 1,
                // just like the CTe-OS builder.
                var formulary = new FormularyVO
                {
                    Path = job.XMLConfig.CCe, 
                    IsDanfe = false, 
                    TotalPrint = 1, 
                    Norder = 1
                };

                var procEventoCTe = HelperXml.CreateProcEventoCTe(parametros.XmlEvento, parametros.XmlAutEvento);

                #endregion

                // Same overload as the CTe-OS builder, taking the formulary and no job.
                var result = HelperXml.CreateXmlDataFromProcEventCTe(procEventoCTe, formulary);

                return result;
            }
        }

        /// <summary>
        /// Main rendering entry: builds the XML data for one document of the given job type from
        /// its XML, authorization, optional EPEC registration and extra documents, choosing a
        /// watermark from Situacao and other signals. TipoImpressao 2 selects landscape settings
        /// where a branch handles them. A job type with no case returns null.
        /// </summary>
        public string GerarXmlData(GerarXmlDataParametros parametros)
        {
            // Stays null when TipoJob matches no case, which is what the caller receives.
            string result = null;
            // Padded exactly as in GerarXmlDataCartaCorrecao; the unpadded value is still used in
            // the EntryNFe error message.
            string cnpjFilial = parametros.CnpjFilial.PadLeft(14, '0');

            switch (parametros.TipoJob)
            {
                case TorrelioJobType.NFe:
                {
                    // NFe emission branch: the most involved one, because before rendering it
                    // rewrites the formulary list in place for landscape printing and for
                    // documents without delivery or withdrawal blocks.
                    var job = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioNfeJobVO>(cnpjFilial, parametros.TipoJob, _provider);
                    job.CertName = null;

                    var xmlDataParameters = new NFeXmlDataParameters();
                    XMLDataUtil.FillConvertNFeXmlDataVO(xmlDataParameters, job);

                    // Default image for the delivery-prohibited case, switched to the landscape
                    // image whenever any primary formulary takes a landscape layout. It is applied
                    // further down only when Situacao is neither 2 nor 4 and
                    // job.DeliveryProhibited is set.
                    string deliveryProhibitedWatermark = "deliveryprohibited_watermark.png";
                    // Ordinal substring test on the raw document; it decides which
                    // without-delivery variants may be used below. A null XmlDocumento throws
                    // here.
                    var hasDeliveryOrWithdraw = parametros.XmlDocumento.Contains("<entrega>") || parametros.XmlDocumento.Contains("<retirada>");

                    // TipoImpressao 2 rewrites each formulary to its landscape fields in place.
                    // Any other value keeps portrait and only applies the without-delivery
                    // variants in the else branch.
                    if (parametros.TipoImpressao == 2)
                    {
                        foreach (var formulary in xmlDataParameters.Formulary)
                        {
                            // A primary formulary switches to landscape only when it has a
                            // landscape path and a positive landscape item count; a landscape path
                            // with 0 items keeps it portrait. Path, contingency path, both item
                            // counts and TotalPrint are replaced together from the landscape
                            // fields.
                            if (!string.IsNullOrWhiteSpace(formulary.PathLandscape) && formulary.NumberItemsLandscape > 0)
                            {
                                deliveryProhibitedWatermark = "deliveryprohibitedlandscape_watermark.png";

                                formulary.Path = formulary.PathLandscape;
                                formulary.PathContingency = formulary.PathContingencyLandscape;
                                formulary.NumberItems = formulary.NumberItemsLandscape;
                                formulary.NumberItemsContingency = formulary.NumberItemsContingencyLandscape;
                                formulary.TotalPrint = formulary.TotalPrintLandscape;

                                // Job-level landscape settings overwrite the shared parameters
                                // only when configured: a non-null dynamic field with a positive
                                // Id, or values greater than 0. Otherwise the fill helper's values
                                // stay. They are reapplied for each formulary that switches, with
                                // the same job values each time.
                                if (job.DynamicFieldLandscape != null && job.DynamicFieldLandscapeId > 0)
                                    xmlDataParameters.DynamicField = job.DynamicFieldLandscape;

                                if (job.InfAdicPrintBreakerLandscape > 0)
                                    xmlDataParameters.InfAdicPrintBreaker = job.InfAdicPrintBreakerLandscape;

                                if (job.ItemsDuplicateLandscapePage1 > 0)
                                    xmlDataParameters.ItemsDuplicatePage1 = job.ItemsDuplicateLandscapePage1;

                                if (job.ItemsDuplicateLandscapePage2 > 0)
                                    xmlDataParameters.ItemsDuplicatePage2 = job.ItemsDuplicateLandscapePage2;
                            }
                            // Secondary formularies follow the landscape rule independently of
                            // their parent, so a parent can stay portrait while a child switches,
                            // or the reverse.
                            if (formulary.Formularies != null && formulary.Formularies.Count > 0)
                            {
                                foreach (var formularySecondery in formulary.Formularies)
                                {
                                    if (!string.IsNullOrWhiteSpace(formularySecondery.PathLandscape) && formularySecondery.NumberItemsLandscape > 0)
                                    {
                                        formularySecondery.Path = formularySecondery.PathLandscape;
                                        formularySecondery.PathContingency = formularySecondery.PathContingencyLandscape;
                                        formularySecondery.NumberItems = formularySecondery.NumberItemsLandscape;
                                        formularySecondery.NumberItemsContingency = formularySecondery.NumberItemsContingencyLandscape;
                                        formularySecondery.TotalPrint = formularySecondery.TotalPrintLandscape;

                                        if (job.DynamicFieldLandscape != null && job.DynamicFieldLandscapeId > 0)
                                            xmlDataParameters.DynamicField = job.DynamicFieldLandscape;

                                        if (job.InfAdicPrintBreakerLandscape > 0)
                                            xmlDataParameters.InfAdicPrintBreaker = job.InfAdicPrintBreakerLandscape;

                                        if (job.ItemsDuplicateLandscapePage1 > 0)
                                            xmlDataParameters.ItemsDuplicatePage1 = job.ItemsDuplicateLandscapePage1;

                                        if (job.ItemsDuplicateLandscapePage2 > 0)
                                            xmlDataParameters.ItemsDuplicatePage2 = job.ItemsDuplicateLandscapePage2;
                                    }

                                    // The secondary's without-delivery landscape variant replaces
                                    // whatever the block above set, but only with a path, a
                                    // positive item count and no <entrega> or <retirada>. Both its
                                    // normal and contingency paths become that one file and
                                    // TotalPrint comes from TotalPrintLandscape.
                                    if (!string.IsNullOrWhiteSpace(formularySecondery.PathWithoutDeliveryOrWithdrawLandscape) && formularySecondery.NumberItemsWithoutDeliveryOrWithdrawLandscape > 0 && !hasDeliveryOrWithdraw)
                                    {
                                        formularySecondery.Path = formularySecondery.PathWithoutDeliveryOrWithdrawLandscape;
                                        formularySecondery.PathContingency = formularySecondery.PathWithoutDeliveryOrWithdrawLandscape;
                                        formularySecondery.NumberItems = formularySecondery.NumberItemsWithoutDeliveryOrWithdrawLandscape;
                                        formularySecondery.NumberItemsContingency = formularySecondery.NumberItemsWithoutDeliveryOrWithdrawLandscape;
                                        formularySecondery.TotalPrint = formularySecondery.TotalPrintLandscape;

                                        if (job.DynamicFieldLandscape != null && job.DynamicFieldLandscapeId > 0)
                                            xmlDataParameters.DynamicField = job.DynamicFieldLandscape;

                                        if (job.InfAdicPrintBreakerLandscape > 0)
                                            xmlDataParameters.InfAdicPrintBreaker = job.InfAdicPrintBreakerLandscape;

                                        if (job.ItemsDuplicateLandscapePage1 > 0)
                                            xmlDataParameters.ItemsDuplicatePage1 = job.ItemsDuplicateLandscapePage1;

                                        if (job.ItemsDuplicateLandscapePage2 > 0)
                                            xmlDataParameters.ItemsDuplicatePage2 = job.ItemsDuplicateLandscapePage2;
                                    }
                                }
                            }

                            // Runs after the landscape swap and the secondary loop, so for a
                            // document without delivery or withdrawal it wins over PathLandscape.
                            // Example: PathLandscape L with 3 items,
                            // PathWithoutDeliveryOrWithdrawLandscape W, no <entrega>: Path becomes
                            // L, then W. This test checks only that the path is non-empty.
                            if (!string.IsNullOrEmpty(formulary.PathWithoutDeliveryOrWithdrawLandscape) && !hasDeliveryOrWithdraw)
                            {
                                deliveryProhibitedWatermark = "deliveryprohibitedlandscape_watermark.png";

                                formulary.Path = formulary.PathWithoutDeliveryOrWithdrawLandscape;
                                formulary.PathContingency = formulary.PathWithoutDeliveryOrWithdrawLandscape;
                                formulary.NumberItems = formulary.NumberItemsWithoutDeliveryOrWithdrawLandscape;
                                formulary.NumberItemsContingency = formulary.NumberItemsWithoutDeliveryOrWithdrawLandscape;
                                formulary.TotalPrint = formulary.TotalPrintLandscape;

                                if (job.DynamicFieldLandscape != null && job.DynamicFieldLandscapeId > 0)
                                    xmlDataParameters.DynamicField = job.DynamicFieldLandscape;

                                if (job.InfAdicPrintBreakerLandscape > 0)
                                    xmlDataParameters.InfAdicPrintBreaker = job.InfAdicPrintBreakerLandscape;

                                if (job.ItemsDuplicateLandscapePage1 > 0)
                                    xmlDataParameters.ItemsDuplicatePage1 = job.ItemsDuplicateLandscapePage1;

                                if (job.ItemsDuplicateLandscapePage2 > 0)
                                    xmlDataParameters.ItemsDuplicatePage2 = job.ItemsDuplicateLandscapePage2;
                            }
                        }

                    }
                    else
                    {
                        // Portrait printing changes formularies only when the document has neither
                        // <entrega> nor <retirada>. A formulary with a without-delivery path and a
                        // positive item count then uses that path for both normal and contingency
                        // printing; TotalPrint is left unchanged in portrait.
                        if (!hasDeliveryOrWithdraw)
                        {
                            foreach (var formulary in xmlDataParameters.Formulary)
                            {
                                if (!string.IsNullOrEmpty(formulary.PathWithoutDeliveryOrWithdraw) && formulary.NumberItemsWithoutDeliveryOrWithdraw > 0)
                                {
                                    formulary.Path = formulary.PathWithoutDeliveryOrWithdraw;
                                    formulary.PathContingency = formulary.PathWithoutDeliveryOrWithdraw;
                                    formulary.NumberItems = formulary.NumberItemsWithoutDeliveryOrWithdraw;
                                    formulary.NumberItemsContingency = formulary.NumberItemsWithoutDeliveryOrWithdraw;
                                }

                                // Secondary formularies get the same portrait without-delivery
                                // substitution as their parent, each judged on its own path and
                                // item count.
                                if (formulary.Formularies != null && formulary.Formularies.Count > 0)
                                {
                                    foreach (var formularySecondary in formulary.Formularies)
                                    {
                                        if (!string.IsNullOrWhiteSpace(formularySecondary.PathWithoutDeliveryOrWithdraw) && formularySecondary.NumberItemsWithoutDeliveryOrWithdraw > 0 && !hasDeliveryOrWithdraw)
                                        {
                                            formularySecondary.Path = formularySecondary.PathWithoutDeliveryOrWithdraw;
                                            formularySecondary.PathContingency = formularySecondary.PathWithoutDeliveryOrWithdraw;
                                            formularySecondary.NumberItems = formularySecondary.NumberItemsWithoutDeliveryOrWithdraw;
                                            formularySecondary.NumberItemsContingency = formularySecondary.NumberItemsWithoutDeliveryOrWithdraw;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // PrintPortal is taken from the job only for portal printing; otherwise it
                    // keeps whatever the fill helper set.
                    if (parametros.ImpressaoViaPortal)
                        xmlDataParameters.PrintPortal = job.PrintPortal;

                    // The FCP text is added only when the job allows changing the additional
                    // information: DontModifyInfCpl true forces false; DontModifyInfCpl false with
                    // AddFCPInfCpl true gives true.
                    xmlDataParameters.AddFCPInfCpl = !job.DontModifyInfCpl && job.AddFCPInfCpl;
                    // All four contingency copy counts are forced to 1 after filling, whatever the
                    // job configures.
                    xmlDataParameters.ContingencyFSDATotalPrint = 1;
                    xmlDataParameters.ContingencyGeneralEPECTotalPrint = 1;
                    xmlDataParameters.ContingencyJobEPECTotalPrint = 1;
                    xmlDataParameters.ContingencyTotalPrint = 1;

                    // FilePath is emptied and the document travels as text in Xml instead.
                    xmlDataParameters.FilePath = "";
                    // Two steps in sequence: the second call receives the output of the first, so
                    // the EPEC registration is applied to the document that already carries its
                    // authorization.
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAut);
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNRegEpec(xmlDataParameters.Xml, parametros.XmlAutEpec);

                    // Watermark precedence: Situacao 2 gives the cancelled image, 4 the forbidden
                    // image, and only when neither applies does the delivery-prohibited rule run.
                    // Example: Situacao 2 with <CFOP>5922</CFOP> in the document still gets
                    // cancelled_watermark.png.
                    if (parametros.Situacao == 2)
                    {
                        xmlDataParameters.WaterMark = "cancelled_watermark.png";
                    }
                    else if (parametros.Situacao == 4)
                    {
                        xmlDataParameters.WaterMark = "forbidden_watermark.png";
                    }
                    else if (job.DeliveryProhibited)
                    {
                        // The delivery-prohibited image is used only when the raw document
                        // contains one of these two exact CFOP elements. The match is a literal
                        // substring, so whitespace inside the tag prevents it. A job with
                        // DeliveryProhibited but neither CFOP gets no watermark from this rule.
                        if (parametros.XmlDocumento.IndexOf("<CFOP>5119</CFOP>") > -1 || parametros.XmlDocumento.IndexOf("<CFOP>5922</CFOP>") > -1)
                            xmlDataParameters.WaterMark = deliveryProhibitedWatermark;
                    }

                    // Non-blank ExtraDocs replace ExtraDoc unchanged; blank ones leave the fill
                    // helper's value in place.
                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs))
                        xmlDataParameters.ExtraDoc = parametros.ExtraDocs;

                    xmlDataParameters.DocumentKey = parametros.Chave;

                    // The formulary rewrites above have already been applied to
                    // xmlDataParameters.Formulary, so rendering sees the final landscape or
                    // without-delivery paths.
                    result = XmlDataService.GetXmlDataNFe(xmlDataParameters);

                    // When the extra documents carry this exact CCe formulary marker,
                    // DANFE-related parts are removed from the rendered result in two passes; the
                    // literal must match exactly, including case.
                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs) && parametros.ExtraDocs.Contains(@"<formulario>EVTCCE</formulario>"))
                    {
                        result = HelperXml.RemoveDanfeFormulary(result);
                        result = HelperXml.RemoveDanfeInfoFromCceXmlData(result);
                    }

                    // Replacement texts for the closing </XMLBody> tag: each inserts two register
                    // entries, a portrait title and a landscape title, before re-closing the body,
                    // naming the location block as delivery or withdrawal.
                    var returningRetrieveDeliveryXmlText = @"<register><attribute>RETIRADA_ENTREGA_TITULO_RETRATO</attribute><value>INFORMAÇÕES DO LOCAL DE ENTREGA</value></register><register><attribute>RETIRADA_ENTREGA_TITULO_PAISAGEM</attribute><value>INF. DO LOCAL DE ENTREGA</value></register></XMLBody>";
                    var returningWithdrawnXmlText = @"<register><attribute>RETIRADA_ENTREGA_TITULO_RETRATO</attribute><value>INFORMAÇÕES DO LOCAL DE RETIRADA</value></register><register><attribute>RETIRADA_ENTREGA_TITULO_PAISAGEM</attribute><value>INF. DO LOCAL DE RETIRADA</value></register></XMLBody>";

                    // <entrega> is checked first, so a document containing both blocks gets the
                    // delivery titles. string.Replace acts on every </XMLBody> occurrence and
                    // changes nothing if the result has none.
                    if (parametros.XmlDocumento.Contains("<entrega>"))
                    {
                        result = result.Replace("</XMLBody>", returningRetrieveDeliveryXmlText);
                    }
                    else if (parametros.XmlDocumento.Contains("<retirada>"))
                    {
                        result = result.Replace("</XMLBody>", returningWithdrawnXmlText);
                    }

                    break;
                }
                // NFe reception: no formulary rewriting happens in this branch; the fill helper
                // instead receives hasDeliveryOrWithdraw and whether codes are converted to text,
                // which is true only for TipoImpressao 2.
                case TorrelioJobType.EntryNFe:
                {
                    var job = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryNFeJobVO>(cnpjFilial, parametros.TipoJob, _provider);

                    // This is the only branch that checks for a missing job. The message carries
                    // the CNPJ as received, for example "1234567000189" rather than the padded
                    // value used for the lookup.
                    if (job == null)
                        throw new Exception($"Não foi possível localizar a filial do tipo {parametros.TipoJob} com o CNPJ {parametros.CnpjFilial}.");

                    var xmlDataParameters = new NFeXmlDataParameters();

                    // CertName is cleared after the null check, so a missing job throws the
                    // message above instead of failing on the assignment.
                    job.CertName = null;

                    var hasDeliveryOrWithdraw = parametros.XmlDocumento.Contains("<entrega>") || parametros.XmlDocumento.Contains("<retirada>");
                    XMLDataUtil.FillConvertEntryNFeXmlDataVO(xmlDataParameters, job, hasDeliveryOrWithdraw, converterCodigosParaString: parametros.TipoImpressao == 2);

                    // Same forced single contingency copies as the NFe emission branch.
                    xmlDataParameters.ContingencyFSDATotalPrint = 1;
                    xmlDataParameters.ContingencyGeneralEPECTotalPrint = 1;
                    xmlDataParameters.ContingencyJobEPECTotalPrint = 1;
                    xmlDataParameters.ContingencyTotalPrint = 1;

                    xmlDataParameters.FilePath = "";
                    // Grouped is set only in this branch.
                    xmlDataParameters.Grouped = true;
                    // Same authorization-then-EPEC chaining as the NFe emission branch.
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAut);
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNRegEpec(xmlDataParameters.Xml, parametros.XmlAutEpec);

                    // Only Situacao 2 and 4 set a watermark here; there is no delivery-prohibited
                    // rule for reception.
                    if (parametros.Situacao == 2)
                    {
                        xmlDataParameters.WaterMark = "cancelled_watermark.png";
                    }
                    else if (parametros.Situacao == 4)
                    {
                        xmlDataParameters.WaterMark = "forbidden_watermark.png";
                    }

                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs))
                        xmlDataParameters.ExtraDoc = parametros.ExtraDocs;

                    xmlDataParameters.DocumentKey = parametros.Chave;

                    // Rendered with the same NFe data service as the emission branch.
                    result = XmlDataService.GetXmlDataNFe(xmlDataParameters);

                    // Same CCe marker test and two-pass removal as the NFe emission branch.
                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs) && parametros.ExtraDocs.Contains(@"<formulario>EVTCCE</formulario>"))
                    {
                        result = HelperXml.RemoveDanfeFormulary(result);
                        result = HelperXml.RemoveDanfeInfoFromCceXmlData(result);
                    }

                    var returningRetrieveDeliveryXmlText = @"<register><attribute>RETIRADA_ENTREGA_TITULO_RETRATO</attribute><value>INFORMAÇÕES DO LOCAL DE ENTREGA</value></register><register><attribute>RETIRADA_ENTREGA_TITULO_PAISAGEM</attribute><value>INF. DO LOCAL DE ENTREGA</value></register></XMLBody>";
                    var returningWithdrawnXmlText = @"<register><attribute>RETIRADA_ENTREGA_TITULO_RETRATO</attribute><value>INFORMAÇÕES DO LOCAL DE RETIRADA</value></register><register><attribute>RETIRADA_ENTREGA_TITULO_PAISAGEM</attribute><value>INF. DO LOCAL DE RETIRADA</value></register></XMLBody>";

                    // Delivery takes precedence over withdrawal, exactly as in the NFe emission
                    // branch.
                    if (parametros.XmlDocumento.Contains("<entrega>"))
                    {
                        result = result.Replace("</XMLBody>", returningRetrieveDeliveryXmlText);
                    }
                    else if (parametros.XmlDocumento.Contains("<retirada>"))
                    {
                        result = result.Replace("</XMLBody>", returningWithdrawnXmlText);
                    }

                    break;
                }
                // CTe emission: codes are converted to text, the emission type digit from the
                // access key can add an EPEC watermark, and landscape printing swaps whole CTe
                // formulary objects.
                case TorrelioJobType.CTe:
                {
                    var job = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioCteJobVO>(cnpjFilial, parametros.TipoJob, _provider);

                    var xmlDataParameters = new CTeXmlDataParameters();

                    job.CertName = null;

                    XMLDataUtil.FillConvertCTeXmlDataVO(xmlDataParameters, job);

                    // ConvertCodesToString is set after the fill helper ran, so it is true
                    // whatever the helper set. Only three contingency counts are forced here;
                    // ContingencyJobEPECTotalPrint is not assigned in CTe branches.
                    xmlDataParameters.ConvertCodesToString = true;
                    xmlDataParameters.ContingencyFSDATotalPrint = 1;
                    xmlDataParameters.ContingencyGeneralEPECTotalPrint = 1;
                    xmlDataParameters.ContingencyTotalPrint = 1;

                    xmlDataParameters.FilePath = "";
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAut);
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNRegEpec(xmlDataParameters.Xml, parametros.XmlAutEpec);

                    // Reads the character at zero-based index 34 of the access key. Chave must be
                    // at least 35 characters long or Substring throws ArgumentOutOfRangeException;
                    // a null Chave throws NullReferenceException.
                    var tpEmis = parametros.Chave.Substring(34, 1);

                    // A tpEmis of "4" gives the EPEC image only when Situacao is neither 2 nor 4;
                    // cancelled and forbidden take precedence.
                    if (parametros.Situacao == 2)
                    {
                        xmlDataParameters.WaterMark = "cancelled_watermark.png";
                    }
                    else if (parametros.Situacao == 4)
                    {
                        xmlDataParameters.WaterMark = "forbidden_watermark.png";
                    }
                    else if(tpEmis == "4")
                    {
                        xmlDataParameters.WaterMark = "cte_epec_watermark.png";
                    }

                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs))
                        xmlDataParameters.ExtraDoc = parametros.ExtraDocs;

                    xmlDataParameters.DocumentKey = parametros.Chave;

                    // Landscape for CTe replaces the formulary objects and the observation break
                    // setting, and only when the job's FormularyType is 3; with any other
                    // FormularyType, TipoImpressao 2 changes nothing here.
                    if (parametros.TipoImpressao == 2 && job.FormularyType == 3)
                    {
                        xmlDataParameters.FormularyCTe = job.FormularyCTeLandscape;
                        xmlDataParameters.ContingencyFormularyCTe = job.ContingencyFormularyCTeLandscape;
                        xmlDataParameters.InfCteComplxObsPrintBreaker = job.InfCteComplxObsPrintBreakerLandscape;
                    }

                    // Read from the GeneralSettings loaded in the constructor.
                    xmlDataParameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;

                    result = XmlDataService.GetXmlDataCTe(xmlDataParameters);

                    // The CTe branch uses the same DANFE removal helpers as the NFe branches when
                    // the CCe marker is present.
                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs) && parametros.ExtraDocs.Contains(@"<formulario>EVTCCE</formulario>"))
                    {
                        result = HelperXml.RemoveDanfeFormulary(result);
                        result = HelperXml.RemoveDanfeInfoFromCceXmlData(result);
                    }

                    break;
                }
                // CTe reception: like CTe emission, but without the landscape formulary swap, and
                // with code conversion chosen by the fill helper's converterCodigosParaString
                // argument instead of a later assignment.
                case TorrelioJobType.EntryCTe:
                {
                    var job = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryCTeJobVO>(cnpjFilial, parametros.TipoJob, _provider);

                    var xmlDataParameters = new CTeXmlDataParameters();

                    job.CertName = null;

                    XMLDataUtil.FillConvertEntryCTeXmlDataVO(xmlDataParameters, job, converterCodigosParaString: parametros.TipoImpressao == 2);

                    xmlDataParameters.ContingencyFSDATotalPrint = 1;
                    xmlDataParameters.ContingencyGeneralEPECTotalPrint = 1;
                    xmlDataParameters.ContingencyTotalPrint = 1;

                    xmlDataParameters.FilePath = "";
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAut);
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNRegEpec(xmlDataParameters.Xml, parametros.XmlAutEpec);

                    // Same index-34 read as the CTe emission branch, with the same length
                    // requirement on Chave.
                    var tpEmis = parametros.Chave.Substring(34, 1);

                    if (parametros.Situacao == 2)
                    {
                        xmlDataParameters.WaterMark = "cancelled_watermark.png";
                    }
                    else if (parametros.Situacao == 4)
                    {
                        xmlDataParameters.WaterMark = "forbidden_watermark.png";
                    }
                    else if (tpEmis == "4")
                    {
                        xmlDataParameters.WaterMark = "cte_epec_watermark.png";
                    }

                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs))
                        xmlDataParameters.ExtraDoc = parametros.ExtraDocs;

                    xmlDataParameters.DocumentKey = parametros.Chave;
                    // Set after DocumentKey but before rendering, from the same shared settings.
                    xmlDataParameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;

                    result = XmlDataService.GetXmlDataCTe(xmlDataParameters);

                    // Same CCe marker handling as the other NFe and CTe branches.
                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs) && parametros.ExtraDocs.Contains(@"<formulario>EVTCCE</formulario>"))
                    {
                        result = HelperXml.RemoveDanfeFormulary(result);
                        result = HelperXml.RemoveDanfeInfoFromCceXmlData(result);
                    }

                    break;
                }
                // CTe-OS reception: filled through FillConvertCTeOSXmlDataVO with the entry job.
                // It has no EPEC step, no tpEmis watermark, no CCe post-processing and no delivery
                // titles.
                case TorrelioJobType.EntryCTeOS:
                {
                    var job = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryCTeOSJobVO>(cnpjFilial, parametros.TipoJob, _provider);

                    var xmlDataParameters = new CTeOSXmlDataParameters();

                    job.CertName = null;

                    XMLDataUtil.FillConvertCTeOSXmlDataVO(xmlDataParameters, job, converterCodigosParaString: parametros.TipoImpressao == 2);

                    // Set after the fill helper, so ConvertCodesToString ends up true whatever
                    // TipoImpressao was passed as converterCodigosParaString.
                    xmlDataParameters.ConvertCodesToString = true;
                    xmlDataParameters.ContingencyTotalPrint = 1;

                    xmlDataParameters.FilePath = "";
                    // Only the authorization is merged; GetXmlWithNRegEpec is not called for
                    // CTe-OS, so XmlAutEpec is ignored here.
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAut);

                    if (parametros.Situacao == 2)
                    {
                        xmlDataParameters.WaterMark = "cancelled_watermark.png";
                    }
                    else if (parametros.Situacao == 4)
                    {
                        xmlDataParameters.WaterMark = "forbidden_watermark.png";
                    }

                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs))
                        xmlDataParameters.ExtraDoc = parametros.ExtraDocs;

                    xmlDataParameters.DocumentKey = parametros.Chave;
                    xmlDataParameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;

                    result = XmlDataService.GetXmlDataCTeOS(xmlDataParameters);

                    break;
                }
                // MDFe emission: landscape printing only changes the additional-information break
                // setting when it is positive; forms are not switched in this branch.
                case TorrelioJobType.MDFe:
                {
                    var job = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioMDFeJobVO>(cnpjFilial, parametros.TipoJob, this._provider);
                    job.CertName = null;

                    var xmlDataParameters = new MDFeXmlDataParameters();
                    XMLDataUtil.FillConvertMDFeXmlDataVO(xmlDataParameters, job);

                    // Only the general contingency count exists for MDFe and it is forced to 1.
                    xmlDataParameters.ContingencyTotalPrint = 1;

                    xmlDataParameters.FilePath = "";
                    // Authorization only, no EPEC step, as in the CTe-OS branch.
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAut);

                    if (parametros.TipoImpressao == 2)
                    {
                        if (job.InfAdicPrintBreakerLandscape > 0) 
                            xmlDataParameters.InfAdicPrintBreaker = job.InfAdicPrintBreakerLandscape;
                    }


                    // The MDFe branches add a third case, Situacao 7, for the closed watermark; 2
                    // and 4 still take precedence over it.
                    if (parametros.Situacao == 2)
                    {
                        xmlDataParameters.WaterMark = "cancelled_watermark.png";
                    }
                    else if (parametros.Situacao == 4)
                    {
                        xmlDataParameters.WaterMark = "forbidden_watermark.png";
                    }
                    else if (parametros.Situacao == 7)
                    {
                        xmlDataParameters.WaterMark = "closed_watermark.png";
                    }

                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs))
                        xmlDataParameters.ExtraDoc = parametros.ExtraDocs;

                    xmlDataParameters.DocumentKey = parametros.Chave;
                    // Set from the shared settings before rendering through the MDFe data service.
                    xmlDataParameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;

                    result = XmlDataService.GetXmlDataMDFe(xmlDataParameters);

                    break;
                }
                // MDFe reception: same watermark rules as MDFe emission but no landscape handling,
                // and IsAmbienteCentral is not assigned in this branch.
                case TorrelioJobType.EntryMDFe:
                {
                    var job = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryMDFeJobVO>(cnpjFilial, parametros.TipoJob, this._provider);

                    job.CertName = null;

                    var xmlDataParameters = new MDFeXmlDataParameters();
                    // Filled through the entry MDFe helper, followed by the forced single
                    // contingency copy.
                    XMLDataUtil.FillConvertEntryMDFeXmlDataVO(xmlDataParameters, job);
                    xmlDataParameters.ContingencyTotalPrint = 1;

                    xmlDataParameters.FilePath = "";
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(parametros.XmlDocumento, parametros.XmlAut);

                    if (parametros.Situacao == 2)
                    {
                        xmlDataParameters.WaterMark = "cancelled_watermark.png";
                    }
                    else if (parametros.Situacao == 4)
                    {
                        xmlDataParameters.WaterMark = "forbidden_watermark.png";
                    }
                    else if (parametros.Situacao == 7)
                    {
                        xmlDataParameters.WaterMark = "closed_watermark.png";
                    }

                    if (!string.IsNullOrWhiteSpace(parametros.ExtraDocs))
                        xmlDataParameters.ExtraDoc = parametros.ExtraDocs;

                    xmlDataParameters.DocumentKey = parametros.Chave;

                    // Rendered with the same MDFe data service as the emission branch.
                    result = XmlDataService.GetXmlDataMDFe(xmlDataParameters);

                    break;
                }
            }

            // Null for unmatched job types; otherwise the rendered string after any CCe or
            // delivery-title post-processing done in its branch.
            return result;
        }

        /// <summary>
        /// Lists every form mask that a branch's job configuration points to, each as name, path
        /// and bytes. Paths for which the formulary cache returns no data are skipped silently. The
        /// list is not de-duplicated, and a job type without a case returns an empty list.
        /// </summary>
        public List<FormularyMask> ObterMascaras(string cnpjFilial, TorrelioJobType tipoJob)
        {
            var formularies = new List<FormularyMask>();

            // Padding reassigns the local parameter only, so the caller's own string is unchanged.
            cnpjFilial = cnpjFilial.PadLeft(14, '0');

            switch (tipoJob)
            {
                case TorrelioJobType.NFe:
                    var nfeEmissao = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioNfeJobVO>(cnpjFilial, tipoJob, _provider);

                    // NFe emission: every configured formulary goes through AdicionaFormulario,
                    // which also walks its secondary formularies.
                    foreach (var formulary in nfeEmissao.Formulary)
                    {
                        AdicionaFormulario(formularies, formulary);
                    }

                    break;
                case TorrelioJobType.EntryNFe:
                    var nfeRecepcao = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryNFeJobVO>(cnpjFilial, tipoJob, _provider);

                    // NFe reception keeps its form paths in XMLConfig, so each of the nine
                    // non-blank paths is wrapped in a FormularyVO with only Path set. The list
                    // order is: Formulary1, FormularyLandscape1, Formulary2, FormularyLandscape2,
                    // the four without-delivery paths, then CCe.
                    if (!string.IsNullOrWhiteSpace(nfeRecepcao.XMLConfig.Formulary1))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = nfeRecepcao.XMLConfig.Formulary1 });
                    }

                    if (!string.IsNullOrWhiteSpace(nfeRecepcao.XMLConfig.FormularyLandscape1))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = nfeRecepcao.XMLConfig.FormularyLandscape1 });
                    }

                    if (!string.IsNullOrWhiteSpace(nfeRecepcao.XMLConfig.Formulary2))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = nfeRecepcao.XMLConfig.Formulary2 });
                    }

                    if (!string.IsNullOrWhiteSpace(nfeRecepcao.XMLConfig.FormularyLandscape2))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = nfeRecepcao.XMLConfig.FormularyLandscape2 });
                    }

                    if (!string.IsNullOrWhiteSpace(nfeRecepcao.XMLConfig.PortraitWithoutDeliveryOrWithdraw1))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = nfeRecepcao.XMLConfig.PortraitWithoutDeliveryOrWithdraw1 });
                    }

                    if (!string.IsNullOrWhiteSpace(nfeRecepcao.XMLConfig.PortraitWithoutDeliveryOrWithdraw2))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = nfeRecepcao.XMLConfig.PortraitWithoutDeliveryOrWithdraw2 });
                    }

                    if (!string.IsNullOrWhiteSpace(nfeRecepcao.XMLConfig.LandscapeWithoutDeliveryOrWithdraw1))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = nfeRecepcao.XMLConfig.LandscapeWithoutDeliveryOrWithdraw1 });
                    }

                    if (!string.IsNullOrWhiteSpace(nfeRecepcao.XMLConfig.LandscapeWithoutDeliveryOrWithdraw2))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = nfeRecepcao.XMLConfig.LandscapeWithoutDeliveryOrWithdraw2 });
                    }

                    if (!string.IsNullOrWhiteSpace(nfeRecepcao.XMLConfig.CCe))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = nfeRecepcao.XMLConfig.CCe });
                    }

                    break;
                case TorrelioJobType.CTe:
                    var cteEmissao = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioCteJobVO>(cnpjFilial, tipoJob, _provider);

                    // CTe emission adds the CTe-specific formularies first: main, contingency,
                    // landscape and landscape contingency, each through AdicionaFormularioCTe.
                    if (cteEmissao.FormularyCTe != null)
                    {
                        AdicionaFormularioCTe(formularies, cteEmissao.FormularyCTe);
                    }

                    // The contingency formulary is added only when its Id differs from the main
                    // one's, so a job using one formulary for both gets a single set of masks.
                    if (cteEmissao.ContingencyFormularyCTe != null &&
                        cteEmissao.FormularyCTe.Id != cteEmissao.ContingencyFormularyCTe.Id)
                    {
                        AdicionaFormularioCTe(formularies, cteEmissao.ContingencyFormularyCTe);
                    }

                    if (cteEmissao.FormularyCTeLandscape != null)
                    {
                        AdicionaFormularioCTe(formularies, cteEmissao.FormularyCTeLandscape);
                    }

                    // Same Id comparison for the landscape pair: a landscape contingency identical
                    // to the landscape formulary is not added again.
                    if (cteEmissao.ContingencyFormularyCTeLandscape != null &&
                        cteEmissao.FormularyCTeLandscape.Id != cteEmissao.ContingencyFormularyCTeLandscape.Id)
                    {
                        AdicionaFormularioCTe(formularies, cteEmissao.ContingencyFormularyCTeLandscape);
                    }

                    // After the CTe-specific formularies come the job's generic formularies,
                    // handled like NFe ones.
                    foreach (var formulary in cteEmissao.Formulary)
                    {
                        AdicionaFormulario(formularies, formulary);
                    }

                    break;
                case TorrelioJobType.EntryCTe:
                    // CTe reception has no contingency formularies here: main and landscape CTe
                    // formularies, then the CCe path from XMLConfig as a plain formulary.
                    var cteRecepcao = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryCTeJobVO>(cnpjFilial, tipoJob, _provider);

                    if (cteRecepcao.FormularyCTe != null)
                    {
                        AdicionaFormularioCTe(formularies, cteRecepcao.FormularyCTe);
                    }

                    if (cteRecepcao.FormularyCTeLandscape != null)
                    {
                        AdicionaFormularioCTe(formularies, cteRecepcao.FormularyCTeLandscape);
                    }

                    if (!string.IsNullOrWhiteSpace(cteRecepcao.XMLConfig.CCe))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = cteRecepcao.XMLConfig.CCe });
                    }

                    break;
                case TorrelioJobType.EntryCTeOS:
                    // CTe-OS reception: main and landscape CTe-OS formularies, then the CCe path
                    // from XMLConfig.
                    var cteosRecepcao = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryCTeOSJobVO>(cnpjFilial, tipoJob, _provider);

                    if (cteosRecepcao.FormularyCTeOS != null)
                    {
                        AdicionaFormularioCTeOS(formularies, cteosRecepcao.FormularyCTeOS);
                    }

                    if (cteosRecepcao.FormularyCTeOSLandscape != null)
                    {
                        AdicionaFormularioCTeOS(formularies, cteosRecepcao.FormularyCTeOSLandscape);
                    }

                    if (!string.IsNullOrWhiteSpace(cteosRecepcao.XMLConfig.CCe))
                    {
                        AdicionaFormulario(formularies, new FormularyVO { Path = cteosRecepcao.XMLConfig.CCe });
                    }

                    break;
                case TorrelioJobType.MDFe:
                    // MDFe emission adds the generic formularies first, then the MDFe-specific
                    // ones.
                    var mdfeEmissao = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioMDFeJobVO>(cnpjFilial, tipoJob, _provider);
                    foreach (var formulary in mdfeEmissao.Formulary)
                    {
                        AdicionaFormulario(formularies, formulary);
                    }

                    if (mdfeEmissao.PortraitFormularyMDFe != null)
                    {
                        AdicionaFormularioMDFe(formularies, mdfeEmissao.PortraitFormularyMDFe);
                    }

                    // A contingency formulary is added only when its Id differs from the matching
                    // portrait or landscape formulary, following the same rule as CTe emission.
                    if (mdfeEmissao.PortraitContingencyFormularyMDFe != null)
                    {
                        if (mdfeEmissao.PortraitFormularyMDFe.Id != mdfeEmissao.PortraitContingencyFormularyMDFe.Id)
                            AdicionaFormularioMDFe(formularies, mdfeEmissao.PortraitContingencyFormularyMDFe);
                    }

                    if (mdfeEmissao.LandscapeFormularyMDFe != null)
                    {
                        AdicionaFormularioMDFe(formularies, mdfeEmissao.LandscapeFormularyMDFe);
                    }

                    if (mdfeEmissao.LandscapeContingencyFormularyMDFe != null)
                    {
                        if (mdfeEmissao.LandscapeFormularyMDFe.Id != mdfeEmissao.LandscapeContingencyFormularyMDFe.Id)
                            AdicionaFormularioMDFe(formularies, mdfeEmissao.LandscapeContingencyFormularyMDFe);
                    }

                    break;
                case TorrelioJobType.EntryMDFe:
                    // MDFe reception has only a main and a landscape MDFe formulary and no CCe
                    // path.
                    var mdfeRecepcao = PlataformaJobCacheManager.Instance.FindJobByCnpjAndKind<TorrelioEntryMDFeJobVO>(cnpjFilial, tipoJob, _provider);
                    if (mdfeRecepcao.FormularyMDFe != null)
                    {
                        AdicionaFormularioMDFe(formularies, mdfeRecepcao.FormularyMDFe);
                    }

                    if (mdfeRecepcao.LandscapeFormularyMDFe != null)
                    {
                        AdicionaFormularioMDFe(formularies, mdfeRecepcao.LandscapeFormularyMDFe);
                    }

                    break;
            }

            // Masks appear in the order they were added above, secondaries right after the
            // formulary that led to them.
            return formularies;
        }

        /// <summary>
        /// Looks up up to six paths of a formulary in the formulary cache, in this order: Path,
        /// PathLandscape, PathContingencyLandscape, PathContingency, PathWithoutDeliveryOrWithdraw,
        /// PathWithoutDeliveryOrWithdrawLandscape. Each path found adds a mask and also recurses
        /// into the secondary formularies, so with two paths found the secondaries are added twice.
        /// </summary>
        private static void AdicionaFormulario(List<FormularyMask> mascaras, FormularyDefault formulario)
        {
            // The cache key is the file name without directory or extension plus the full path:
            // "masks/nfe_portrait.bin" gives the name "nfe_portrait". Unlike the other five paths,
            // Path is not tested for blankness first; GetFileNameWithoutExtension returns null for
            // a null path and the pair goes to the cache as is.
            var name = Path.GetFileNameWithoutExtension(formulario.Path);
            var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.Path);
            // A null from the cache means the mask is skipped, and the secondaries are then not
            // visited through this path.
            if (data != null)
            {
                mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.Path, MaskBuffer = data });

                // The null-conditional makes a null Formularies list behave like an empty one;
                // recursion depth follows the nesting of the formulary tree.
                if (formulario.Formularies?.Count > 0)
                {
                    foreach (var formularySecondary in formulario.Formularies)
                    {
                        AdicionaFormulario(mascaras, formularySecondary);
                    }
                }
            }


            // From here on each optional path is used only when it is not null or whitespace.
            if (!string.IsNullOrWhiteSpace(formulario.PathLandscape))
            {
                name = Path.GetFileNameWithoutExtension(formulario.PathLandscape);
                data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.PathLandscape);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.PathLandscape, MaskBuffer = data });

                    if (formulario.Formularies?.Count > 0)
                    {
                        foreach (var formularySecondary in formulario.Formularies)
                        {
                            AdicionaFormulario(mascaras, formularySecondary);
                        }
                    }
                }
            }
            // The landscape contingency path is looked up before the portrait contingency path, so
            // it comes earlier in the list.
            if (!string.IsNullOrWhiteSpace(formulario.PathContingencyLandscape))
            {
                name = Path.GetFileNameWithoutExtension(formulario.PathContingencyLandscape);
                data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.PathContingencyLandscape);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.PathContingencyLandscape, MaskBuffer = data });

                    if (formulario.Formularies?.Count > 0)
                    {
                        foreach (var formularySecondary in formulario.Formularies)
                        {
                            AdicionaFormulario(mascaras, formularySecondary);
                        }
                    }
                }
            }


            // Portrait contingency path; the same file as Path yields a second, identical mask
            // because the list is not de-duplicated.
            if (!string.IsNullOrWhiteSpace(formulario.PathContingency))
            {
                name = Path.GetFileNameWithoutExtension(formulario.PathContingency);
                data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.PathContingency);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.PathContingency, MaskBuffer = data });

                    if (formulario.Formularies?.Count > 0)
                    {
                        foreach (var formularySecondary in formulario.Formularies)
                        {
                            AdicionaFormulario(mascaras, formularySecondary);
                        }
                    }
                }
            }


            // Without-delivery portrait path, gathered regardless of whether any document actually
            // lacks delivery or withdrawal blocks.
            if (!string.IsNullOrWhiteSpace(formulario.PathWithoutDeliveryOrWithdraw))
            {
                name = Path.GetFileNameWithoutExtension(formulario.PathWithoutDeliveryOrWithdraw);
                data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.PathWithoutDeliveryOrWithdraw);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.PathWithoutDeliveryOrWithdraw, MaskBuffer = data });

                    if (formulario.Formularies?.Count > 0)
                    {
                        foreach (var formularySecondary in formulario.Formularies)
                        {
                            AdicionaFormulario(mascaras, formularySecondary);
                        }
                    }
                }
            }

            // Without-delivery landscape path; the last of the six lookups.
            if (!string.IsNullOrWhiteSpace(formulario.PathWithoutDeliveryOrWithdrawLandscape))
            {
                name = Path.GetFileNameWithoutExtension(formulario.PathWithoutDeliveryOrWithdrawLandscape);
                data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.PathWithoutDeliveryOrWithdrawLandscape);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.PathWithoutDeliveryOrWithdrawLandscape, MaskBuffer = data });

                    if (formulario.Formularies?.Count > 0)
                    {
                        foreach (var formularySecondary in formulario.Formularies)
                        {
                            AdicionaFormulario(mascaras, formularySecondary);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects masks from each modal sub-configuration of a CTe formulary, first page then
        /// second page for each, with no recursion. Every sub-object along these property chains is
        /// dereferenced without a null test, so each must be present for the method to complete.
        /// </summary>
        private static void AdicionaFormularioCTe(List<FormularyMask> mascaras, FormularyCTe formulario)
        {
            // name is reused by every lookup below; each block declares its own data variable.
            var name = string.Empty;

            #region MultiModal

            // Each block follows the same pattern: skip a blank file name, key the cache by file
            // name without extension plus the path, and add a mask only when data comes back.
            if (!string.IsNullOrWhiteSpace(formulario.MultiModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.MultiModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.MultiModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.MultiModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.MultiModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.MultiModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.MultiModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.MultiModal.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region PlaneRoad

            // PlaneRoadModal first and second page.
            if (!string.IsNullOrWhiteSpace(formulario.PlaneRoadModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.PlaneRoadModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.PlaneRoadModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.PlaneRoadModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.PlaneRoadModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.PlaneRoadModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.PlaneRoadModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.PlaneRoadModal.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region PlaneRoadDangerousBurden

            // The DangerousBurden group nested inside PlaneRoadModal, distinct from the one under
            // RoadModal further down.
            if (!string.IsNullOrWhiteSpace(formulario.PlaneRoadModal.DangerousBurden.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.PlaneRoadModal.DangerousBurden.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.PlaneRoadModal.DangerousBurden.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.PlaneRoadModal.DangerousBurden.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.PlaneRoadModal.DangerousBurden.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.PlaneRoadModal.DangerousBurden.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.PlaneRoadModal.DangerousBurden.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.PlaneRoadModal.DangerousBurden.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region RailRoad

            // RailRoadModal first and second page.
            if (!string.IsNullOrWhiteSpace(formulario.RailRoadModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RailRoadModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RailRoadModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RailRoadModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RailRoadModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RailRoadModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RailRoadModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RailRoadModal.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region RoadModal

            // RoadModal is split into several burden groups; ClosedBurden comes first.
            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.ClosedBurden.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.ClosedBurden.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.ClosedBurden.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.ClosedBurden.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.ClosedBurden.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.ClosedBurden.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.ClosedBurden.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.ClosedBurden.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region DangerousBurden

            // DangerousBurden under RoadModal.
            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.DangerousBurden.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.DangerousBurden.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.DangerousBurden.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.DangerousBurden.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.DangerousBurden.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.DangerousBurden.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.DangerousBurden.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.DangerousBurden.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region FractionedBurden

            // FractionedBurden under RoadModal.
            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.FractionedBurden.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.FractionedBurden.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.FractionedBurden.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.FractionedBurden.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.FractionedBurden.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.FractionedBurden.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.FractionedBurden.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.FractionedBurden.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region FractionedDangerousBurden

            // FractionedDangerousBurden under RoadModal.
            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.FractionedDangerousBurden.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.FractionedDangerousBurden.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.FractionedDangerousBurden.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.FractionedDangerousBurden.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.FractionedDangerousBurden.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.FractionedDangerousBurden.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.FractionedDangerousBurden.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.FractionedDangerousBurden.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region NewVehiclesClosed

            // NewVehiclesClosed under RoadModal.
            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.NewVehiclesClosed.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.NewVehiclesClosed.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.NewVehiclesClosed.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.NewVehiclesClosed.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.NewVehiclesClosed.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.NewVehiclesClosed.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.NewVehiclesClosed.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.NewVehiclesClosed.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region NewVehiclesFractionedBurden

            // NewVehiclesFractioned under RoadModal.
            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.NewVehiclesFractioned.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.NewVehiclesFractioned.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.NewVehiclesFractioned.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.NewVehiclesFractioned.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.NewVehiclesFractioned.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.NewVehiclesFractioned.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.NewVehiclesFractioned.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.NewVehiclesFractioned.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region RoadModal300

            // RoadModal300 has two groups, Burden and then NewVehicles, each with two pages.
            if (!string.IsNullOrWhiteSpace(formulario.RoadModal300.Burden.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal300.Burden.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal300.Burden.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal300.Burden.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal300.Burden.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal300.Burden.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal300.Burden.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal300.Burden.FileNameSecondPage, MaskBuffer = data });
                }
            }

            // NewVehicles group of RoadModal300.
            if (!string.IsNullOrWhiteSpace(formulario.RoadModal300.NewVehicles.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal300.NewVehicles.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal300.NewVehicles.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal300.NewVehicles.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal300.NewVehicles.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal300.NewVehicles.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal300.NewVehicles.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal300.NewVehicles.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region SupplementedModal

            // SupplementedModal first and second page.
            if (!string.IsNullOrWhiteSpace(formulario.SupplementedModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.SupplementedModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.SupplementedModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.SupplementedModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.SupplementedModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.SupplementedModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.SupplementedModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.SupplementedModal.FileNameSecondPage, MaskBuffer = data });
                }
            }


            #endregion

            #region WaySewerModal

            // WaySewerModal first and second page.
            if (!string.IsNullOrWhiteSpace(formulario.WaySewerModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.WaySewerModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.WaySewerModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.WaySewerModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.WaySewerModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.WaySewerModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.WaySewerModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.WaySewerModal.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region WayWaterModal

            // WayWaterModal, the last group, so its masks end the CTe part of the list.
            if (!string.IsNullOrWhiteSpace(formulario.WayWaterModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.WayWaterModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.WayWaterModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.WayWaterModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.WayWaterModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.WayWaterModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.WayWaterModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.WayWaterModal.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion
        }

        /// <summary>
        /// CTe-OS formularies carry only RoadModal pages here: first page, then second page, each
        /// added only when the cache returns data.
        /// </summary>
        private static void AdicionaFormularioCTeOS(List<FormularyMask> mascaras, FormularyCTeOS formulario)
        {
            var name = string.Empty;

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.FileNameSecondPage, MaskBuffer = data });
                }
            }
        }

        /// <summary>
        /// Collects MDFe masks from four modal groups in order, road, rail, waterway and air, each
        /// with a first and a second page and the same skip-on-blank and skip-on-missing-data
        /// rules.
        /// </summary>
        private static void AdicionaFormularioMDFe(List<FormularyMask> mascaras, FormularyMDFe formulario)
        {
            var name = string.Empty;

            #region RoadModal

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RoadModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RoadModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RoadModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RoadModal.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region RailRoad

            // RailRoadModal first and second page.
            if (!string.IsNullOrWhiteSpace(formulario.RailRoadModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RailRoadModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RailRoadModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RailRoadModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.RailRoadModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.RailRoadModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.RailRoadModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.RailRoadModal.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region WayWater

            // WayWaterModal first and second page.
            if (!string.IsNullOrWhiteSpace(formulario.WayWaterModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.WayWaterModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.WayWaterModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.WayWaterModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.WayWaterModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.WayWaterModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.WayWaterModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.WayWaterModal.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion

            #region WayAir

            // WayAirModal, the last group; its masks end the list for this MDFe formulary.
            if (!string.IsNullOrWhiteSpace(formulario.WayAirModal.FileNameFirstPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.WayAirModal.FileNameFirstPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.WayAirModal.FileNameFirstPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.WayAirModal.FileNameFirstPage, MaskBuffer = data });
                }
            }

            if (!string.IsNullOrWhiteSpace(formulario.WayAirModal.FileNameSecondPage))
            {
                name = Path.GetFileNameWithoutExtension(formulario.WayAirModal.FileNameSecondPage);
                var data = PlataformaFormularioCacheManager.Instance.FindFormularyData(name, formulario.WayAirModal.FileNameSecondPage);
                if (data != null)
                {
                    mascaras.Add(new FormularyMask { Name = name, FilePath = formulario.WayAirModal.FileNameSecondPage, MaskBuffer = data });
                }
            }

            #endregion
        }
    }
}
