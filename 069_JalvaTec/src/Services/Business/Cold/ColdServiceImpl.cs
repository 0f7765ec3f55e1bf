/*
 * Validates cold configuration objects (fields, templates, metadata, document fields, layouts and
 * NF-e parameter choices) and throws a BusinessException for the first rule that fails. It also
 * checks NF-e query rows for consistency, and wraps calls to the cold DAO. Each row check that
 * finds a problem adds one to the caller's counter under a ColdInconsistencyType and adds the
 * row's IDE_ID to the keys list under the same type. This lets a caller pass many rows through the
 * same two dictionaries and collect totals. VerifyDate and VerifyTotalPages also keep caller-owned
 * caches keyed by IDE_ID. Each database method creates its own connection, gets the cold DAO, sets
 * its DBProvider and delegates to it; most run inside a transaction that is committed before the
 * connection is disposed.
 */
using JalvaTec.eForms.Remoting;
using log4net;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Utilities;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Core.Service;
using JalvaTec.Validation;
using Oblato.Parser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using JalvaTec.Core.DAL;
using System.Xml.Linq;
using JalvaTec.eForms.Core;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using JalvaTec.eForms.PowerBIReport;

namespace JalvaTec.Services.Business.Cold
{
    /// <inheritdoc cref="IColdService"/>
    internal partial class ColdServiceImpl : IColdService, IBusinessService
    {
        #region Private Atributtes
        private IDictionary<string, Hashtable> _codeFields = null;
        #endregion

        #region Services Contract
        #region Layer Services
        /// <summary>
        /// Runs the rules in a fixed order, so only the first failing one is reported. The size
        /// rule runs only when CheckSize is true.
        /// </summary>
        public void CheckColdField(ColdFieldVO ColdField, bool CheckSize)
        {
            //Validações
            if (string.IsNullOrEmpty(ColdField.name))
            {
                throw new BusinessException("O campo nome deve estar preenchido");
            }
            if (string.IsNullOrEmpty(ColdField.description))
            {
                throw new BusinessException("O campo descrição deve estar preenchido");
            }
            if (string.IsNullOrEmpty(ColdField.databaseName))
            {
                throw new BusinessException("O nome do campo no banco de dados deve estar preenchido");
            }
            if (string.IsNullOrEmpty(ColdField.databaseName))
            {
                throw new BusinessException("O nome do campo no banco de dados deve estar preenchido");
            }

            // A true result from uUtil.validateBDorTable means the name is rejected, not accepted.
            if (JalvaTec.Util.uUtil.validateBDorTable(ColdField.databaseName))
            {
                throw new BusinessException("O nome do banco está inválido, utilize letras, números e o símbolo \"_\", o 1º digito deve ser letra");
            }

            // The names are upper-cased before the comparison, so "oid", "HashCode" or
            // "docsequence" are rejected as well.
            if ((ColdField.databaseName.ToUpper() == "OID") || (ColdField.databaseName.ToUpper() == "HASHCODE") || ColdField.databaseName.ToUpper() == "DOCSEQUENCE")
            {
                throw new BusinessException(ColdField.databaseName + " é uma palavra reservada ao sistema e não pode ser utilizada como nome de campo no banco de dados");
            }

            if (ColdField.type == FieldType.UNKNOWN)
            {
                throw new BusinessException("O campo tipo deve estar selecionado");
            }
            // A DATETIME field needs both an input format and a database format; other types skip
            // both rules.
            if (ColdField.type == FieldType.DATETIME && string.IsNullOrEmpty(ColdField.InputFormat))
            {
                throw new BusinessException("O campo formato de entrada deve estar preenchido");
            }

            if (ColdField.type == FieldType.DATETIME && string.IsNullOrEmpty(ColdField.DatabaseFormat))
            {
                throw new BusinessException("O formato do campo para o banco de dados deve estar preenchido");
            }

            if (string.IsNullOrEmpty(ColdField.Decimal.ToString()))
            {
                throw new BusinessException("O campo decimal deve estar preenchido");
            }

            if (CheckSize)
            {
                // The size must parse as an integer greater than zero; for example 0 or -5 throws
                // the BusinessException.
                if (string.IsNullOrEmpty(ColdField.size.ToString()) || !(int.Parse(ColdField.size.ToString()) > 0))
                {
                    throw new BusinessException("O campo tamanho deve estar preenchido e ser maior que zero(0)");
                }
            }
        }
        /// <summary>
        /// String, range and combo templates share the label and size rules. A range template also
        /// needs a middle label, and a combo template needs at least one item.
        /// </summary>
        public void CheckColdFieldStringTemplate(StringTemplateVO StringTemplate)
        {
            if (string.IsNullOrEmpty(StringTemplate.primaryLabel.ToString()))
            {
                throw new BusinessException("O campo nome deve estar preenchido ");
            }
            if (string.IsNullOrEmpty(StringTemplate.size.ToString()) || !(int.Parse(StringTemplate.size.ToString()) > 0))
            {
                throw new BusinessException("O campo tamanho deve estar preenchido e ser maior que zero(0)");
            }
        }
        public void CheckColdFieldRangeTemplate(RangeTemplateVO RangeTemplate)
        {
            if (string.IsNullOrEmpty(RangeTemplate.primaryLabel.ToString()))
            {
                throw new BusinessException("O campo nome deve estar preenchido ");
            }
            if (string.IsNullOrEmpty(RangeTemplate.size.ToString()) || !(int.Parse(RangeTemplate.size.ToString()) > 0))
            {
                throw new BusinessException("O campo tamanho deve estar preenchido e ser maior que zero(0)");
            }
            if (string.IsNullOrEmpty(RangeTemplate.middleLabel.ToString()))
            {
                throw new BusinessException("O campo meio deve estar preenchido ");
            }
        }
        public void CheckColdFieldComboTemplate(ComboTemplateVO ComboTemplate)
        {
            if (string.IsNullOrEmpty(ComboTemplate.primaryLabel.ToString()))
            {
                throw new BusinessException("O campo nome deve estar preenchido ");
            }
            if (string.IsNullOrEmpty(ComboTemplate.size.ToString()) || !(int.Parse(ComboTemplate.size.ToString()) > 0))
            {
                throw new BusinessException("O campo tamanho deve estar preenchido e ser maior que zero(0)");
            }
            if (!(ComboTemplate.items.Count > 0))
            {
                throw new BusinessException("É necessário adicionar pelo menos um campo ao combo");
            }
        }
        /// <summary>
        /// The cheap in-memory checks come first, so the database lookup for a duplicate name only
        /// runs once the name, the fields and the identifier rule have passed.
        /// </summary>
        public void CheckColdMetaData(ColdMetadataVO ColdMetadata)
        {
            if (string.IsNullOrEmpty(ColdMetadata.name.ToString()))
            {
                throw new BusinessException("O campo nome deve estar preenchido ");
            }
            // As with field names, a true result from uUtil.ValidateNameMetadata means the name is
            // invalid.
            if (JalvaTec.Util.uUtil.ValidateNameMetadata(ColdMetadata.name.ToString()))
            {
                throw new BusinessException("O nome do Metadata está inválido, utilize letras, números e o símbolo \"_\"");
            }
            if (!(ColdMetadata.fields.Count > 0))
            {
                throw new BusinessException("É necessário selecionar um formulário e posteriormente configurar pelo menos um campo");
            }

            // Identifier fields are only required when the metadata allows multiple pages.
            if (ColdMetadata.AllowMultiplePages)
            {
                if (ColdMetadata.GetIdentifierFieldList().Count == 0)
                    throw new BusinessException("Ao menos um campo deve ser definido como identificador");
            }

            // The metadata's own oid is sent with the name; a true result is reported as the name
            // already being taken.
            if (CheckIfExistMetadaName(ColdMetadata.name.ToString(), ColdMetadata.oid))
            {
                throw new BusinessException("Já existe um metadata com este nome");
            }

            // At least one field must have Allowable set, or the metadata is refused even when
            // every other rule passes.
            if (!ColdMetadata.fields.Any(x => x.Allowable))
            {
                throw new BusinessException("Ao menos um campo deve ser definido como restritivo");
            }

        }
        /// <summary>
        /// Gets the provider from DatabaseContext.Instance rather than GetProvider, and runs the
        /// lookup without a transaction. The connection is disposed once the DAO result has been
        /// returned.
        /// </summary>
        public bool CheckIfExistMetadaName(string metadataName, int coldId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, cnn);
                dao.DBProvider = provider;

                return dao.CheckIfExistMetadaName(metadataName, coldId);
            }
        }
        /// <summary>
        /// The checks run in this order: the type must not be UNKNOWN, the database name must be
        /// filled, and the name must pass CheckColdBDname.
        /// </summary>
        public void CheckDocumentField(DocumentFieldVO DocumentField)
        {
            //Validações
            if (DocumentField.typedoc == DocumentType.UNKNOWN)
            {
                throw new BusinessException("O campo tipo deve estar preenchido");
            }

            if (string.IsNullOrEmpty(DocumentField.databaseName.ToString()))
            {
                throw new BusinessException("O nome do campo documento no banco de dados deve estar preenchido");
            }

            if (CheckColdBDname(DocumentField.databaseName))
            {
                throw new BusinessException("O nome do campo está inválido, utilize letras, números e o símbolo \"_\", o 1º digito deve ser letra");
            }
        }
        /// <summary>
        /// Returns true when the name is invalid, that is when it starts with a digit or contains
        /// whitespace, punctuation or a symbol other than an underscore. For example "1abc" gives
        /// true, "nome_campo" gives false, and "nome-campo" gives true because '-' is punctuation.
        /// </summary>
        private bool CheckColdBDname(string xTableName)
        {
            char[] chars = xTableName.ToCharArray();
            try
            {
                // For an empty name, chars[0] throws, and the catch below returns false.
                if (Char.IsNumber(chars[0]))
                {
                    return true;
                }

                //Valida se é alfanumérico e se tem espaço ou pontuação
                for (int i = 0; i < chars.Length; i++)
                {
                    if ((Char.IsWhiteSpace(chars[i])) || (Char.IsPunctuation(chars[i])) || Char.IsSymbol(chars[i]))
                    {
                        // An underscore counts as punctuation for Char.IsPunctuation, so it has to
                        // be let through here explicitly.
                        if (!(chars[i] == Convert.ToChar("_")))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        /// <summary>
        /// A layout needs a name without '&amp;', a file buffer that is not null, and a Date that
        /// is not DateTime.MinValue, which is the value of an unset DateTime.
        /// </summary>
        public void CheckDocumentLayout(DocumentLayoutVO layout)
        {
            if (string.IsNullOrEmpty(layout.Name))
            {
                throw new BusinessException("O campo Nome deve estar preenchido");
            }

            if (layout.Name.Contains("&"))
            {
                throw new BusinessException("Existem caracteres inválidos no nome do formulário");
            }

            if (layout.FileBuffer == null)
            {
                throw new BusinessException("O arquivo deve ser selecionado");
            }

            if (layout.Date == DateTime.MinValue)
            {
                throw new BusinessException("O campo Data deve estar preenchido");
            }
        }
        /// <summary>
        /// Each of the four selected column names is required, and they are checked in the order
        /// access key, authorization, cancellation XML, status.
        /// </summary>
        public void CheckNFeAdditionalParamters(string accessKeyField, string authField, string cancelField, string statusField)
        {
            if (string.IsNullOrEmpty(accessKeyField))
            {
                throw new BusinessException("O campo Chave de acesso deve ser selecionado");
            }

            if (string.IsNullOrEmpty(authField))
            {
                throw new BusinessException("O campo Autorização de uso deve ser selecionado");
            }

            if (string.IsNullOrEmpty(cancelField))
            {
                throw new BusinessException("O campo XML de cancelamento deve ser selecionado");
            }

            if (string.IsNullOrEmpty(statusField))
            {
                throw new BusinessException("O campo Status da NF-e deve ser selecionado");
            }
        }
        #endregion
        #region Verificar Documentos NF-e
        /// <summary>
        /// Verificar data do XML da NF-e
        /// </summary>
        /// <param name="dr">Linha da consulta</param>
        /// <param name="lstNewDates">Lista de novas datas de emissão do XML</param>
        public void VerifyDate(DataRow dr, Dictionary<string, DateTime> lstNewDates, IDictionary<ColdInconsistencyType, int> counter, IDictionary<ColdInconsistencyType, List<string>> keys, Dictionary<string, DateTime> dicOriginalDates)
        {
            // The IDE_DEMI column is compared with the dEmi value in the row's XML by day, month
            // and year only, so the time of day is ignored.
            DateTime emission = Convert.ToDateTime(dr["IDE_DEMI"].ToString());
            DateTime newEmission = new DateTime();

            // The first dEmi date found for an IDE_ID is cached in dicOriginalDates. A later row
            // with the same key whose XML has no dEmi then uses that cached date. If there is
            // neither, newEmission keeps its default of 0001-01-01, and the row is counted as a
            // mismatch.
            string date = GetDate(dr["XML_NFE"].ToString());
            if (date.Length > 0)
            {
                // The date text is parsed with brProvider rather than the current culture.
                newEmission = Convert.ToDateTime(date, brProvider);
                if (!dicOriginalDates.ContainsKey(dr["IDE_ID"].ToString())) dicOriginalDates.Add(dr["IDE_ID"].ToString(), newEmission);
            }
            else if (dicOriginalDates.ContainsKey(dr["IDE_ID"].ToString())) newEmission = dicOriginalDates[dr["IDE_ID"].ToString()];

            // Example: 2012-03-05 10:00 against 2012-03-05 00:00 passes, while 2012-03-05 against
            // 2012-05-03 is counted as InvalidIssueDate.
            if (!((emission.Day == newEmission.Day && emission.Month == newEmission.Month) && emission.Year == newEmission.Year))
            {
                // The count and the key list grow once per failing row, so a key found in several
                // rows appears more than once.
                if (!counter.ContainsKey(ColdInconsistencyType.InvalidIssueDate)) counter[ColdInconsistencyType.InvalidIssueDate] = 1;
                else counter[ColdInconsistencyType.InvalidIssueDate] += 1;
                if (!keys.ContainsKey(ColdInconsistencyType.InvalidIssueDate)) keys[ColdInconsistencyType.InvalidIssueDate] = new List<string>();
                keys[ColdInconsistencyType.InvalidIssueDate].Add(dr["IDE_ID"].ToString());
            }
        }
        /// <summary>
        /// Returns the text between the first "&lt;dEmi&gt;" and "&lt;/dEmi&gt;"; adding 6 skips
        /// the opening tag. For "&lt;dEmi&gt;2012-03-05&lt;/dEmi&gt;", start becomes 6, end is 16,
        /// and the result is "2012-03-05".
        /// </summary>
        private string GetDate(string xml)
        {
            int start = xml.IndexOf("<dEmi>");
            int end = xml.IndexOf("</dEmi>");
            start += 6;

            if (end > start) return xml.Substring(start, end - start);
            else return string.Empty;
        }
        /// <summary>
        /// Verificar totalidade de páginas de uma NF-e
        /// </summary>
        /// <param name="dr">Linha da consulta</param>
        /// <param name="lstItens">Grupo de itens</param>
        public void VerifyTotalPages(DataRow dr, Dictionary<string, List<string>> lstItens)
        {
            //Verificar páginas completas
            if (!lstItens.ContainsKey(dr["IDE_ID"].ToString()))
            {
                // The product codes from the XML are stored only the first time an IDE_ID is seen,
                // so all rows for that document share one list.
                lstItens.Add(dr["IDE_ID"].ToString(), GetXmlItens(dr["XML_NFE"].ToString()));
            }
            // Each row's FDF removes the codes it contains from the shared list. After every page
            // of a document has been processed, any code still in the list was not found on any
            // page.
            GetFdfItens(dr["DOC_NFE"].ToString(), lstItens[dr["IDE_ID"].ToString()]);
        }
        /// <summary>
        /// Collects every cProd value in order. The substring starts at the opening tag, which
        /// Replace then removes. For "&lt;cProd&gt;A1&lt;/cProd&gt;&lt;cProd&gt;B2&lt;/cProd&gt;"
        /// the result is ["A1","B2"].
        /// </summary>
        private List<string> GetXmlItens(string xml)
        {
            List<string> returnList = new List<string>();
            int start = -1; int end = -1;

            start = xml.IndexOf("<cProd>");

            while (!(start == -1))
            {
                end = xml.IndexOf("</cProd>", start);
                if (end > start) returnList.Add(xml.Substring(start, end - start).Replace("<cProd>", ""));
                // The next search starts at the previous closing tag, so each cProd element is
                // read only once.
                start = xml.IndexOf("<cProd>", end);
            }

            return returnList;
        }
        /// <summary>
        /// For each DET_PROD_CPROD marker, takes the value between the next "/V(" and ")
        /// &gt;&gt;&lt;&lt;" and removes one matching entry from the list. List.Remove drops only
        /// the first match, so a code listed twice in the XML needs two matching FDF entries to
        /// disappear.
        /// </summary>
        private void GetFdfItens(string fdf, List<string> lstXmlItens)
        {
            int start = -1;
            int end = -1;
            start = fdf.IndexOf("DET_PROD_CPROD");
            while (!(start == -1))
            {
                // Adding 3 skips past "/V(" to the first character of the value.
                start = fdf.IndexOf("/V(", start) + 3;
                end = fdf.IndexOf(") >><<", start);
                if (end > start) lstXmlItens.Remove(fdf.Substring(start, end - start));
                // When no closing ") >><<" is found, end is -1 and the loop stops.
                start = (end == -1) ? -1 : fdf.IndexOf("DET_PROD_CPROD", end);
            }
        }
        /// <summary>
        /// Verificar se documento está duplicado
        /// </summary>
        /// <param name="dr">Linha da query</param>
        public void VerifyDuplication(DataRow dr, IDictionary<ColdInconsistencyType, int> counter, IDictionary<ColdInconsistencyType, List<string>> keys, String tableName)
        {
            // A key already flagged as duplicated is not queried again, so the database is asked
            // once per document and the document is counted once.
            if (keys.ContainsKey(ColdInconsistencyType.DuplicatedDocument) && keys[ColdInconsistencyType.DuplicatedDocument].Contains(dr["IDE_ID"].ToString())) return;
            Boolean duplicated = HasDuplicatedRegister(dr["IDE_ID"].ToString(), tableName);
            if (duplicated)
            {
                if (!counter.ContainsKey(ColdInconsistencyType.DuplicatedDocument)) counter[ColdInconsistencyType.DuplicatedDocument] = 1;
                else counter[ColdInconsistencyType.DuplicatedDocument] += 1;
                if (!keys.ContainsKey(ColdInconsistencyType.DuplicatedDocument)) keys[ColdInconsistencyType.DuplicatedDocument] = new List<string>();
                keys[ColdInconsistencyType.DuplicatedDocument].Add(dr["IDE_ID"].ToString());
            }
        }
        /// <summary>
        /// Verificar conteúdos do elemento ide
        /// </summary>
        /// <param name="dr">Linha da query</param>
        public void VerifyIdeId(DataRow dr, IDictionary<ColdInconsistencyType, int> counter, IDictionary<ColdInconsistencyType, List<string>> keys)
        {
            // The Id attribute of the infNFe tag in the XML must equal the IDE_ID column exactly,
            // as an ordinal string comparison.
            if (xmap.TagSeekAttribute(dr["XML_NFE"].ToString(), "infNFe", "Id") != dr["IDE_ID"].ToString())
            {
                if (!counter.ContainsKey(ColdInconsistencyType.WrongIdeId)) counter[ColdInconsistencyType.WrongIdeId] = 1;
                else counter[ColdInconsistencyType.WrongIdeId] += 1;
                if (!keys.ContainsKey(ColdInconsistencyType.WrongIdeId)) keys[ColdInconsistencyType.WrongIdeId] = new List<string>();
                keys[ColdInconsistencyType.WrongIdeId].Add(dr["IDE_ID"].ToString());
            }
        }
        /// <summary>
        /// Verificar se o documento não possui protocolo de recibo
        /// </summary>
        /// <param name="dr">Linha da query</param>
        public void VerifyAuthorizationProtocol(DataRow dr, IDictionary<ColdInconsistencyType, int> counter, IDictionary<ColdInconsistencyType, List<string>> keys)
        {
            // Only the presence of the text IDE_NPROT anywhere in the FDF is tested, not the value
            // it carries.
            if (!dr["DOC_NFE"].ToString().Contains("IDE_NPROT"))
            {
                if (!counter.ContainsKey(ColdInconsistencyType.WithoutAuthorizationProtocol)) counter[ColdInconsistencyType.WithoutAuthorizationProtocol] = 1;
                else counter[ColdInconsistencyType.WithoutAuthorizationProtocol] += 1;
                if (!keys.ContainsKey(ColdInconsistencyType.WithoutAuthorizationProtocol)) keys[ColdInconsistencyType.WithoutAuthorizationProtocol] = new List<string>();
                keys[ColdInconsistencyType.WithoutAuthorizationProtocol].Add(dr["IDE_ID"].ToString());
            }
        }
        /// <summary>
        /// Verificar se a resposta de autorização possui digest value diferente da assinatura
        /// </summary>
        /// <param name="dr">Linha da query</param>
        public void VerifyIssueType(DataRow dr, IDictionary<ColdInconsistencyType, int> counter, IDictionary<ColdInconsistencyType, List<string>> keys)
        {
            // The DigestValue in the NF-e XML must equal the digVal in the authorization XML; a
            // difference is recorded as WrongIssueType.
            if (xmap.TagSeek(dr["XML_NFE"].ToString(), "DigestValue") != xmap.TagSeek(dr["XML_AUT"].ToString(), "digVal"))
            {
                if (!counter.ContainsKey(ColdInconsistencyType.WrongIssueType)) counter[ColdInconsistencyType.WrongIssueType] = 1;
                else counter[ColdInconsistencyType.WrongIssueType] += 1;
                if (!keys.ContainsKey(ColdInconsistencyType.WrongIssueType)) keys[ColdInconsistencyType.WrongIssueType] = new List<string>();
                keys[ColdInconsistencyType.WrongIssueType].Add(dr["IDE_ID"].ToString());
            }
        }
        /// <summary>
        /// Verificar se o XML de cancelamento é inválido para documentos cancelados
        /// </summary>
        /// <param name="dr">Linha da query</param>
        public void VerifyCancel(DataRow dr, IDictionary<ColdInconsistencyType, int> counter, IDictionary<ColdInconsistencyType, List<string>> keys)
        {
            // Only rows whose STATUSNFE equals 101 are checked; other rows leave the counter and
            // keys unchanged.
            if (Convert.ToInt32(dr["STATUSNFE"]) == 101)
            {
                // A cancellation XML that is missing or has no "<infCanc" is recorded as
                // InvalidCancelXml. Otherwise, one without any double quote is recorded as
                // CancelXmlWithoutQuotes. A row is therefore counted under at most one of the two
                // types.
                if (string.IsNullOrEmpty(dr["XML_CANC"].ToString()) || !dr["XML_CANC"].ToString().Contains("<infCanc"))
                {
                    if (!counter.ContainsKey(ColdInconsistencyType.InvalidCancelXml)) counter[ColdInconsistencyType.InvalidCancelXml] = 1;
                    else counter[ColdInconsistencyType.InvalidCancelXml] += 1;
                    if (!keys.ContainsKey(ColdInconsistencyType.InvalidCancelXml)) keys[ColdInconsistencyType.InvalidCancelXml] = new List<string>();
                    keys[ColdInconsistencyType.InvalidCancelXml].Add(dr["IDE_ID"].ToString());
                }
                else if (!dr["XML_CANC"].ToString().Contains("\""))
                {
                    if (!counter.ContainsKey(ColdInconsistencyType.CancelXmlWithoutQuotes)) counter[ColdInconsistencyType.CancelXmlWithoutQuotes] = 1;
                    else counter[ColdInconsistencyType.CancelXmlWithoutQuotes] += 1;
                    if (!keys.ContainsKey(ColdInconsistencyType.CancelXmlWithoutQuotes)) keys[ColdInconsistencyType.CancelXmlWithoutQuotes] = new List<string>();
                    keys[ColdInconsistencyType.CancelXmlWithoutQuotes].Add(dr["IDE_ID"].ToString());
                }
            }
        }
        /// <summary>
        /// Records WithoutAuthorization and returns false when XML_AUT is empty; the result tells
        /// the caller whether authorization content is present.
        /// </summary>
        public Boolean VerifyAuthorization(DataRow dr, IDictionary<ColdInconsistencyType, int> counter, IDictionary<ColdInconsistencyType, List<string>> keys)
        {
            if (dr["XML_AUT"].ToString().Length == 0)
            {
                if (!counter.ContainsKey(ColdInconsistencyType.WithoutAuthorization)) counter[ColdInconsistencyType.WithoutAuthorization] = 1;
                else counter[ColdInconsistencyType.WithoutAuthorization] += 1;
                if (!keys.ContainsKey(ColdInconsistencyType.WithoutAuthorization)) keys[ColdInconsistencyType.WithoutAuthorization] = new List<string>();
                keys[ColdInconsistencyType.WithoutAuthorization].Add(dr["IDE_ID"].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Records Unsigned and returns false when the text "Signature" appears nowhere in the NF-e
        /// XML.
        /// </summary>
        public Boolean VerifySignature(DataRow dr, IDictionary<ColdInconsistencyType, int> counter, IDictionary<ColdInconsistencyType, List<string>> keys)
        {
            if (!dr["XML_NFE"].ToString().Contains("Signature"))
            {
                if (!counter.ContainsKey(ColdInconsistencyType.Unsigned)) counter[ColdInconsistencyType.Unsigned] = 1;
                else counter[ColdInconsistencyType.Unsigned] += 1;
                if (!keys.ContainsKey(ColdInconsistencyType.Unsigned)) keys[ColdInconsistencyType.Unsigned] = new List<string>();
                keys[ColdInconsistencyType.Unsigned].Add(dr["IDE_ID"].ToString());
                return false;
            }
            return true;
        }
        #endregion

        #region ExtraDocuments
        /// <summary>
        /// Wraps each extra FDF in a Document element holding its form name and its compacted FDF
        /// in a CDATA section, then compacts the whole XML. An EXTRADOCS entry is always added;
        /// with a null or empty list its QueryValue is an empty string.
        /// </summary>
        private void AddExtraDocumentsEntryItem(List<EntryItemVO> entries, List<string> extraDocs)
        {
            string xmlDocuments = string.Empty;
            if (extraDocs != null && extraDocs.Count > 0)
            {
                StringBuilder sbAdditionalDocs = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                sbAdditionalDocs.Append("<ExtraDocuments>");

                foreach (string fdf in extraDocs)
                {
                    string formName = GetFormName(fdf);
                    string fdfCompact = ConvertToFDF(fdf, null, false);

                    sbAdditionalDocs.Append("<Document>");
                    sbAdditionalDocs.Append("<FormName>").Append(formName).Append("</FormName>");
                    sbAdditionalDocs.Append("<FDF><![CDATA[").Append(fdfCompact).Append("]]></FDF>");
                    sbAdditionalDocs.Append("</Document>");
                }

                sbAdditionalDocs.Append("</ExtraDocuments>");
                xmlDocuments = sbAdditionalDocs.ToString();
            }

            EntryItemVO item = new EntryItemVO();
            item.FieldName = "EXTRADOCS";
            // CompactDocument is applied only to non-empty XML, so the no-documents case stores
            // the plain empty string.
            item.QueryValue = (!string.IsNullOrEmpty(xmlDocuments)) ? CompactDocument(xmlDocuments) : xmlDocuments;
            entries.Add(item);
        }
        #endregion
        /// <summary>
        /// Runs the query in a ReadCommitted transaction and returns the DataTable built by the
        /// DAO.
        /// </summary>
        public DataTable VerifyStatusDocument(List<EntryItemVO> parameters, string documentTableName)
        {
            DataTable dt = new DataTable();
            IProvider provider = this.GetProvider();
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                IDbTransaction idb = provider.BeginTransaction(cnn, IsolationLevel.ReadCommitted);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, cnn, idb);
                dao.DBProvider = provider;

                dt = dao.VerifyStatusDocument(parameters, documentTableName);
                provider.CommitTransaction(idb);
            }
            return dt;
        }
        public void VerifyStatusDocument(List<string> docKeys, string documentTableName, IDictionary<string, int> documentsInCold)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                // Oracle connections use the provider's default BeginTransaction because Oracle
                // does not offer ReadUncommitted; every other connection reads uncommitted data.
                IDbTransaction idb = (cnn is System.Data.OracleClient.OracleConnection) ? provider.BeginTransaction(cnn) : provider.BeginTransaction(cnn, IsolationLevel.ReadUncommitted);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, cnn, idb);
                dao.DBProvider = provider;
                // Behaves like the overload below with both emission dates set to
                // DateTime.MinValue. Since the method returns nothing, results can only come back
                // through the documentsInCold dictionary handed to the DAO.
                dao.VerifyStatusDocument(docKeys, documentTableName, documentsInCold, DateTime.MinValue, DateTime.MinValue);
                provider.CommitTransaction(idb);
            }
        }
        public void VerifyStatusDocument(List<string> docKeys, string documentTableName, IDictionary<string, int> documentsInCold, DateTime startEmissionDate, DateTime endEmissionDate)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                IDbTransaction idb = (cnn is System.Data.OracleClient.OracleConnection) ? provider.BeginTransaction(cnn) : provider.BeginTransaction(cnn, IsolationLevel.ReadUncommitted);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, cnn, idb);
                dao.DBProvider = provider;
                dao.VerifyStatusDocument(docKeys, documentTableName, documentsInCold, startEmissionDate, endEmissionDate);
                provider.CommitTransaction(idb);
            }
        }
        /// <summary>
        /// Returns whatever list the DAO gives back; the null starting value is replaced by the DAO
        /// result.
        /// </summary>
        public List<string> VerifyDocumentsWithRelatedDocument(List<string> docKeys, string documentTableName)
        {
            IProvider provider = this.GetProvider();            
            List<string> lstRelatedDoc = null;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                IDbTransaction idb = (cnn is System.Data.OracleClient.OracleConnection) ? provider.BeginTransaction(cnn) : provider.BeginTransaction(cnn, IsolationLevel.ReadUncommitted);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, cnn, idb);
                dao.DBProvider = provider;
                lstRelatedDoc = dao.VerifyDocumentsWithRelatedDocument(docKeys, documentTableName);
                provider.CommitTransaction(idb);
            }
            return lstRelatedDoc;
        }
        /// <summary>
        /// Uses the same Oracle-aware transaction choice as the other key-list checks and returns
        /// the DAO's list of keys.
        /// </summary>
        public List<string> VerifyColdDocuments(List<string> docKeys, string documentTableName)
        {
            IProvider provider = this.GetProvider();
            List<string> retVal = new List<string>();
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                IDbTransaction idb = (cnn is System.Data.OracleClient.OracleConnection) ? provider.BeginTransaction(cnn) : provider.BeginTransaction(cnn, IsolationLevel.ReadUncommitted);
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, cnn, idb);
                dao.DBProvider = provider;
                retVal = dao.VerifyColdDocuments(docKeys, documentTableName);
                provider.CommitTransaction(idb);
            }           
            return retVal;
        }
        /// <summary>
        /// Unlike the Verify methods, no transaction is started and OpenConnection is not called
        /// here before the DAO is used.
        /// </summary>
        public int GetDocumentStatus(string documentKey, string tableName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, cnn);
                dao.DBProvider = provider;
                return dao.GetDocumentStatus(documentKey, tableName);
            }
        }
        public Int64 GetDocumentOID(string documentKey, string tableName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, cnn);
                dao.DBProvider = provider;
                return dao.GetDocumentOID(documentKey, tableName);
            }
        }
        /// <summary>
        /// Loads the stored document by key from metadata.tablename and hands its XML, the XML_AUT
        /// content and jobID to B2BHelper.GetXmlB2B. It returns an empty string when there is no
        /// DataSet or the first table has no rows.
        /// </summary>
        public string GetDocumentProc(string documentKey, int jobID, ColdMetadataVO metadata)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IColdDAO dao = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, cnn);
                dao.DBProvider = provider;
                DataSet ds = dao.GetDocument(documentKey, metadata.tablename);
                if (ds != null)
                {
                    // NFe metadata reads XML_NFE, CTe and CTeEntrada read XML_CTE, and every other
                    // SpecialKind falls through to XML_MDFE.
                    string xmlFieldName = (metadata.SpecialKind != SpecialMetadataKind.NFe) ? ((metadata.SpecialKind == SpecialMetadataKind.CTe || metadata.SpecialKind == SpecialMetadataKind.CTeEntrada) ? "XML_CTE" : "XML_MDFE") : "XML_NFE";
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is used, even if the key matches several rows.
                        string xml = ds.Tables[0].Rows[0][xmlFieldName].ToString();
                        string xmlAut = ds.Tables[0].Rows[0]["XML_AUT"].ToString();

                        return JalvaTec.eForms.Services.Business.B2BService.B2BHelper.GetXmlB2B(xml, xmlAut, jobID, false);
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion
    }
}
