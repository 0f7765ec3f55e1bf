/*
 * Produces the document, authorization and XMLData payloads that an entry cold-storage send needs
 * for a received NF-e, CT-e or CT-e OS, choosing the right XML groups and configuration by the
 * entry document type resolved once in the constructor. The overrides read the document XML from
 * the base processor through the shared xmap reader. GetXmlData switches on the cold connection's
 * metadata file, either filling typed parameter objects for XmlDataService or falling back to
 * GetXmldataCTe. That fallback builds register elements by hand and repoints xmap, first at the
 * authorization XML and then at the document XML, so its helpers read the document.
 */
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.ThreadJob;
using System;
using System.Text;

namespace JalvaTec.Services.Business.Processor.Impl
{
   public class EntryColdNFeCTeAuthSendProcessor : AbstractEntryColdAuthSendProcessor
    {
        /// <summary>
        /// Holds the processor's job cast to the entry job type; the other methods cast it again to
        /// the NFe, CTe or CTeOS subtype that matches _entryDocType.
        /// </summary>
        TorrelioEntryJobVO _entryJob;
        EntryDocTypeEnum _entryDocType;

        public EntryColdNFeCTeAuthSendProcessor(ProcessorVO processorVO) : base(processorVO)
        {
            // With a null processorVO both fields keep their defaults, and the later casts and
            // member accesses on _entryJob would then fail.
            if (processorVO != null)
            {
                _entryJob = (TorrelioEntryJobVO)processorVO.TorrelioJob;
                _entryDocType = ProcessorHelper.GetEntryDocType(_entryJob);
            }
        }

        /// <summary>
        /// Nome do processador
        /// </summary>
        public override string Name
        {
            get { return "EntryColdNFeCTeAuthSend"; }
        }

        /// <summary>
        /// Obtem conexão de saída da conexão de saída
        /// </summary>
        protected override ColdConnectionVO GetColdConnection()
        {
            // NFe reads NFeColdConnectionID; CTe and any other type read CTeColdConnectionID, from
            // a CTe job or a CTeOS job. A job whose runtime type does not match the resolved doc
            // type throws InvalidCastException here.
            int connectionIndex = _entryDocType == EntryDocTypeEnum.NFe ?
                                  ((TorrelioEntryNFeJobVO)_entryJob).XMLConfig.NFeColdConnectionID :
                                  _entryDocType == EntryDocTypeEnum.CTe ? ((TorrelioEntryCTeJobVO)_entryJob).XMLConfig.CTeColdConnectionID : ((TorrelioEntryCTeOSJobVO)_entryJob).XMLConfig.CTeColdConnectionID;

            // The ID indexes the output connection manager, and the result is cast to
            // ColdConnectionVO, so the configured connection must be a cold one.
            return (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(connectionIndex);
        }

        /// <summary>
        /// Obtem xml do documento para processamento
        /// </summary>
        protected override string GetDocumentXml()
        {
            string result = string.Empty;
            string groupName = string.Empty;

            // The group name is the root element extracted from the input XML; a doc type outside
            // these three cases leaves it empty.
            switch (_entryDocType)
            {
                case EntryDocTypeEnum.NFe:
                    groupName = "NFe";
                    break;
                case EntryDocTypeEnum.CTe:
                    // A plain substring test: any occurrence of "<CTeSimp" in the raw XML,
                    // including inside "<CTeSimpProc", switches to the simplified CT-e group.
                    if (processor.eXml.Contains("<CTeSimp"))
                        groupName = "CTeSimp";
                    else
                        groupName = "CTe";
                    break;
                case EntryDocTypeEnum.CTeOS:
                    groupName = "CTeOS";
                    break;
            }

            xmap.ExecuteXMLReader(processor.eXml, groupName, groupName, true);

            // Every match the reader yields is appended in order, so the result stays empty when
            // the group is absent and holds the matches back to back when there are several.
            while (xmap.Read())
            {
                result += xmap.XMLResult;
            }

            return result;
        }

        /// <summary>
        /// Obtem xml de autorizacao para processamento
        /// </summary>
        protected override string GetAuthorizationXml()
        {
            string protocolo = string.Empty;
            // NF-e uses protNFe; both CT-e and CT-e OS use protCTe.
            string groupName = _entryDocType == EntryDocTypeEnum.NFe ? "protNFe" : "protCTe";

            xmap.ExecuteXMLReader(processor.eXml, groupName, groupName, true);

            while (xmap.Read())
            {
                protocolo += xmap.XMLResult;
            }

            return protocolo;
        }

        /// <summary>
        /// Obtem string contendo XMLData
        /// </summary>
        protected override string GetXmlData()
        {
            // Checks run in order on the lowercased metadata file, so the match is
            // case-insensitive. The quote after the kind keeps specialkind="cte" from matching
            // specialkind="cteos".
            if (connection.metadataFile.ToLower().Contains("specialkind=\"nfe\""))
            {
                NFeXmlDataParameters param = new NFeXmlDataParameters();
                // A temporary NFe job is built from the entry job and the current connection,
                // because the fill routine expects a print-job shape rather than an entry job.
                XMLDataUtil.FillConvertNFeXmlDataVO(param, GetNFeJob((TorrelioEntryNFeJobVO)_entryJob, connection));
                param.FilePath = processor.InputFileName;
                // Each later assignment transforms the previous result, so nProt is inserted first
                // and the reprint message is then applied to that XML.
                param.Xml = HelperXml.GetXmlWithNprot(processor);
                param.Xml = HelperXml.GetXmlWithRePrintMessage(-1, param.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, false);
                param.DocumentKey = processor.DocumentKey;

                return XmlDataService.GetXmlDataNFe(param);
            }
            else if (connection.metadataFile.ToLower().Contains("specialkind=\"cte\""))
            {
                CTeXmlDataParameters param = new CTeXmlDataParameters();
                XMLDataUtil.FillConvertCTeXmlDataVO(param, GetCTeJob((TorrelioEntryCTeJobVO)_entryJob, connection));
                param.FilePath = processor.InputFileName;
                param.Xml = HelperXml.GetXmlWithNprot(processor);
                param.Xml = HelperXml.GetXmlWithRePrintMessage(-1, param.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, false);
                // The CT-e and CT-e OS paths also add the EPEC registration and the
                // original-document description, both keyed by the log document ID. These happen
                // after the nProt and reprint steps.
                param.Xml = HelperXml.GetXmlWithNRegEPEC(processor.LogDocID, param.Xml);
                param.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, param.Xml);
                param.ExtraDoc            = processor.ExtraDoc;
                param.DocumentKey         = processor.DocumentKey;
                param.ConvertCodesToString = false;

                return XmlDataService.GetXmlDataCTe(param);
            }
            else if (connection.metadataFile.ToLower().Contains("specialkind=\"cteos\""))
            {
                CTeOSXmlDataParameters param = new CTeOSXmlDataParameters();
                // Unlike the NFe and CTe branches, the CTeOS fill takes the entry job directly and
                // needs no temporary job.
                XMLDataUtil.FillConvertCTeOSXmlDataVO(param, (TorrelioEntryCTeOSJobVO)_entryJob, false);
                param.FilePath = processor.InputFileName;
                param.Xml = HelperXml.GetXmlWithNprot(processor);
                param.Xml = HelperXml.GetXmlWithRePrintMessage(-1, param.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, false);
                param.Xml = HelperXml.GetXmlWithNRegEPEC(processor.LogDocID, param.Xml);
                param.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, param.Xml);
                param.ExtraDoc            = processor.ExtraDoc;
                param.DocumentKey         = processor.DocumentKey;
                param.ConvertCodesToString = false;

                return XmlDataService.GetXmlDataCTeOS(param);
            }
            else //Fallback CTe Simplificado
                return GetXmldataCTe(HelperXml.GetXmlWithNprot(processor), processor.eAutXml);
        }

        /// <summary>
        /// Obtem o ColdInstance
        /// </summary>
        protected override ColdInstanceVO GetColdInstance()
        {
            return _entryJob.EntryExecutor.ColdInstance;
        }

        /// <summary>
        /// Builds a grouped NFe job with the same name and ID as the entry job, whose thread ID is
        /// the entry executor's ID. It holds a two-level formulary tree for cold insertion.
        /// </summary>
        public TorrelioNfeJobVO GetNFeJob(TorrelioEntryNFeJobVO entryJob, ColdConnectionVO coldConn)
        {
            TorrelioNfeJobVO job = new TorrelioNfeJobVO();

            job.jobName = entryJob.jobName;
            job.id = entryJob.id;
            job.Grouped = true;

            ThreadTORRELIOJobVO thread = new ThreadTORRELIOJobVO();
            thread.id = entryJob.EntryExecutor.id;
            job.ThreadTORRELIOJob = thread;

            FormularyVO form = new FormularyVO();
            form.IsDanfe = true;
            form.InsertInCold = true;
            form.TorrelioJob = (JalvaTec.eForms.VO.Job.TorrelioJobVO)job;
            form.Norder = 1;
            form.Path = entryJob.XMLConfig.Formulary1;
            form.NumberItems = entryJob.XMLConfig.QtyItemsFormulary1;
            form.ColdConnection = (OutputConnectionVO)coldConn;
            form.TotalPrint = 1;
            form.Printer = new FormularyPrinter(0, "Teste");
            form.PrinterContingency = new FormularyPrinter(0, "Teste");

            // The second formulary is linked as a child of the first (ParentFormulary plus
            // Formularies.Add). Only the first is added to the job's list, so the second is
            // reached through the first.
            FormularyVO form2 = new FormularyVO();
            form2.IsDanfe = true;
            form2.InsertInCold = true;
            form2.TorrelioJob = (JalvaTec.eForms.VO.Job.TorrelioJobVO)job;
            form2.Norder = 2;
            form2.Path = entryJob.XMLConfig.Formulary2;
            form2.NumberItems = entryJob.XMLConfig.QtyItemsFormulary2;
            form2.ColdConnection = (OutputConnectionVO)coldConn;
            form2.TotalPrint = 1;
            form2.Printer = new FormularyPrinter(0, "Teste");
            form2.PrinterContingency = new FormularyPrinter(0, "Teste");
            form2.ParentFormulary = form;
            form.Formularies.Add(form2);

            job.Formulary.Add(form);
            job.DynamicField = entryJob.DynamicField;

            return job;
        }

        public TorrelioCteJobVO GetCTeJob(TorrelioEntryCTeJobVO entryJob, ColdConnectionVO coldConn)
        {
            TorrelioCteJobVO job = new TorrelioCteJobVO();

            job.jobName = entryJob.jobName;
            job.id = entryJob.id;
            job.Grouped = true;

            ThreadTORRELIOJobVO thread = new ThreadTORRELIOJobVO();
            thread.id = entryJob.EntryExecutor.id;
            job.ThreadTORRELIOJob = thread;
            // One PrinterVO instance serves as both the normal and contingency printer, so a
            // change to either affects both.
            PrinterVO printerCTe = new PrinterVO();
            printerCTe.name = "EmptyPrinter";
            job.Printer = printerCTe;
            job.PrinterContingency = printerCTe;

            job.TotalPrint = 1;
            // The CT-e formulary is shared by reference from the entry job rather than built here.
            job.FormularyCTe = entryJob.FormularyCTe;

            return job;
        }


        /// <summary>
        /// Obtem a string xml com os dados para impressão na cold
        /// </summary>
        /// <param name="eXml"> xml do documento </param>
        /// <param name="eAutXml"> xml de autorização </param>
        /// <returns> string xml </returns>
        public string GetXmldataCTe(string eXml, string eAutXml)
        {
            // The header opens XMLDataFile, Groups, Formulary and XMLBody; the closing append at
            // the end must match this nesting.
            StringBuilder xml = new StringBuilder(@"<?xml version=""1.0"" encoding=""utf-8""?>
            <XMLDataFile>
	        <Groups pjlHeaderData="""" pjlFooterData="""">
		    <Formulary>
			<XMLHead>
				<Form name=""Formulario"">
					<PrinterName>teste</PrinterName>
					<RawData/>
					<InsertInCold>1</InsertInCold>
					<IsDanfe>1</IsDanfe>
					<DocumentUser>FormsUser</DocumentUser>
					<DocumentTitle>No Name</DocumentTitle>
					<pjlHeaderData/>
					<pjlFooterData/>
					<AutomaticFields/>
				</Form>
			</XMLHead>
			<XMLBody>");

            //Dados de Aprovação
            xmap = new Oblato.Parser.XmlManipulation(eAutXml);
            // Reading nProt from the authorization XML must happen before xmap is repointed at the
            // document XML on the next step.
            xml.Append(GetRegister("PROTCTE_INFPROT_NPROT", xmap.TagSeek("nProt")));

            //Dados de CTe
            xmap = new Oblato.Parser.XmlManipulation(eXml);

            // Dados Gerais
            xml.Append(GetRegister("IDE_CCT", xmap.TagSeek("cCT")));
            // These are plain TagSeek calls that look up each tag without naming a group.
            xml.Append(GetRegister("IDE_SERIE", xmap.TagSeek("serie")));
            xml.Append(GetRegister("IDE_NCT", xmap.TagSeek("nCT")));
            xml.Append(GetRegister("IDE_DHEMI", xmap.TagSeek("dhEmi")));
            xml.Append(GetRegister("IDE_MODAL", xmap.TagSeek("modal")));
            xml.Append(GetRegister("IDE_TPSERV", xmap.TagSeek("tpServ")));

            // Emitente   

            xml.Append(GetCNPJOrCPFRegister("emit"));


            // Remetente
            xml.Append(GetCNPJOrCPFRegister("rem"));


            // Expedidor
            xml.Append(GetCNPJOrCPFRegister("exped"));

            // Destinatário
            xml.Append(GetCNPJOrCPFRegister("dest"));


            // Emitente
            xml.Append(GetRegister("EMIT_IE", xmap.TagSeekInGroup("IE", "emit")));

            // Remetente
            xml.Append(GetRegister("REM_IE", xmap.TagSeekInGroup("IE", "rem")));

            // Expedidor
            xml.Append(GetRegister("EXPED_IE", xmap.TagSeekInGroup("IE", "exped")));

            // Destinatário
            xml.Append(GetRegister("DEST_IE", xmap.TagSeekInGroup("IE", "dest")));

            // ID
            xml.Append(GetRegister("IDE_ID", xmap.TagSeekAttribute(eXml, "infCte", "Id")));

            // Get modal atribution subtype
            xml.Append(GetModalSubtypeRegister(eXml));

            // Tomador
            xml.Append(GetTomadorRegister(eXml));


            // Serviço
            xml.Append(GetRegister("VPREST_VTPREST", xmap.TagSeek("vTPrest")));

            // Closes the elements opened in the header, in reverse order.
            xml.Append(@"</XMLBody></Formulary></Groups></XMLDataFile>");
            string ret = xml.ToString();
            // Empties and drops the builder after the string is taken; the returned string is
            // unaffected.
            xml.Length = 0; xml = null;
            return ret;
        }

        private string GetModalSubtypeRegister(string eXml)
        {
            // The tag is read from the shared xmap, which must already hold the document XML. Only
            // the exact text "1" counts as lota.
            bool hasLota = xmap.TagSeekInGroup("lota", "infCTeNorm") == "1";
            // Without lota the subtype stays "2". With lota it starts at "0" and becomes "3" when
            // <veicNovos> appears, and "1" when <peri> appears. The peri check runs last, so a
            // document with both tags gets "1".
            string modalSubtipo = "2";

            if (hasLota)
            {
                modalSubtipo = "0";

                if (eXml.IndexOf("<veicNovos>") != -1)
                    modalSubtipo = "3";
                if (eXml.IndexOf("<peri>") != -1)
                    modalSubtipo = "1";
            }

            return string.Format("<register><attribute>MODAL_SUBTIPO</attribute><value>{0}</value></register>", modalSubtipo);
        }

        private string GetTomadorRegister(string eXml)
        {
            string registerTomador = string.Empty;

            // A <toma4> element takes priority. Its own CNPJ or CPF is used, and toma03 is never
            // read.
            if (eXml.IndexOf("<toma4>") != -1)
            {
                registerTomador = GetCNPJOrCPFRegister("TOMADOR_CNPJ", "toma4");
            }
            else
            {
                string toma = xmap.TagSeekInGroup("toma", "toma03");

                // The toma code selects a party: 0 is rem, 1 is exped, 2 is receb, 3 is dest. Any
                // other value, or a missing one, returns an empty string, so no tomador register
                // is added.
                switch (toma)
                {
                    case "0":
                        registerTomador = GetCNPJOrCPFRegister("TOMADOR_CNPJ", "rem");
                        break;
                    case "1":
                        registerTomador = GetCNPJOrCPFRegister("TOMADOR_CNPJ", "exped");
                        break;
                    case "2":
                        registerTomador = GetCNPJOrCPFRegister("TOMADOR_CNPJ", "receb");
                        break;
                    case "3":
                        registerTomador = GetCNPJOrCPFRegister("TOMADOR_CNPJ", "dest");
                        break;
                }
            }
            return registerTomador;
        }

        private string GetCNPJOrCPFRegister(string attributeName, string group)
        {
            // Looks up CNPJ inside the named group. When it is null or empty, CPF is used instead,
            // and "CNPJ" in the attribute name is swapped for "CPF" (TOMADOR_CNPJ becomes
            // TOMADOR_CPF).
            string value = GetCNPJMasked(xmap.TagSeekInGroup("CNPJ", group));

            if (string.IsNullOrEmpty(value))
            {
                value = GetCPFMasked(xmap.TagSeekInGroup("CPF", group));
                // When neither CNPJ nor CPF exists, the register is still written, under the CPF
                // name and with an empty value.
                return string.Format("<register><attribute>{0}</attribute><value>{1}</value></register>", attributeName.Replace("CNPJ", "CPF"), value);
            }
            else
            {

                return string.Format("<register><attribute>{0}</attribute><value>{1}</value></register>", attributeName, value);
            }
        }

        private string GetCNPJOrCPFRegister(string group)
        {
            // This overload searches from the XML base, and the attribute name comes from the
            // group. For "emit" it yields EMIT_CNPJ, or EMIT_CPF when no CNPJ is found.
            string cnpjMasked = GetCNPJMasked(xmap.TagSeek(xmap.XMLBase, "CNPJ", group));
            string attributeName = group.ToUpper() + "_CNPJ";

            if (string.IsNullOrEmpty(cnpjMasked))
            {
                cnpjMasked = GetCPFMasked(xmap.TagSeek(xmap.XMLBase, "CPF", group));
                attributeName = attributeName.Replace("CNPJ", "CPF");
            }
            return string.Format("<register><attribute>{0}</attribute><value>{1}</value></register>", attributeName, cnpjMasked);
        }

        private static string GetCNPJMasked(string cnpj)
        {
            // Null, empty or whitespace input is returned unchanged. Anything else must have at
            // least 14 characters, or Substring throws ArgumentOutOfRangeException.
            if (string.IsNullOrWhiteSpace(cnpj)) return cnpj;
            // Formats the first 14 characters as 2.3.3/4-2; for example, 12345678000195 becomes
            // 12.345.678/0001-95.
            return $"{cnpj.Substring(0, 2)}.{cnpj.Substring(2, 3)}.{cnpj.Substring(5, 3)}/{cnpj.Substring(8, 4)}-{cnpj.Substring(12, 2) }";
        }

        public string GetCPFMasked(string cpf)
        {
            if (string.IsNullOrEmpty(cpf)) return cpf;
            // The numeric conversion drops leading zeros and the custom format pads them back. For
            // example, 01234567890 becomes 1234567890 and then 012.345.678-90.
            return string.Format(@"{0:000\.000\.000\-00}", Convert.ToDouble(cpf));
        }
    }
}
