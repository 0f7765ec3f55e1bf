/*
 * Exposes the cold-storage document queries of the service as single calls that each build their
 * own database access. Every method except RetrieveExtraDocumentPages starts the same way: it gets
 * the provider from GetProvider, creates a connection inside a using block, fetches the cold DAO
 * for that connection, sets the DAO's DBProvider and then calls the DAO method of the same name.
 * Several overloads fill in a default before delegating, either AccessTypeEnum.None or
 * ManifestationDocumentFilter.None, so paging and counting calls with matching arguments reach the
 * DAO with matching settings. GetDocumentCSTAT picks a status column by document kind, and
 * CheckColdTableName turns an existing table name into a BusinessException.
 * RetrieveExtraDocumentPages turns an XML list of extra documents into printable pages and loads
 * each layout file only once through RetrieveLayoutFile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using System.Xml.Schema;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.ExportCold;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Services.Business.Cold
{
    #region Business class
    internal partial class ColdServiceImpl : IColdService, IBusinessService
    {


        /// <summary>
        /// Returns the status text of one document, looked up by documentKey in the table named by
        /// metadata.tablename. It returns an empty string when the DAO gives back no data set or
        /// the first table has no rows.
        /// </summary>
        public string GetDocumentCSTAT(string documentKey, int jobID, ColdMetadataVO metadata)
        {
            // The provider is fetched on every call, so each call works on a connection of its own
            // that ends with the call.
            IProvider provider = this.GetProvider();
            // The using block disposes the connection when the method leaves, whether through the
            // return inside it or through an exception, so the DAO built on it must not be kept
            // after the call.
            using (IDbConnection connection = provider.CreateConnection())
            {
                // GetDAO returns an object that is cast to IColdDAO. The cast throws
                // InvalidCastException if the provider returns another type for DAOConst.ColdDAO.
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                // DBProvider is set right after the DAO is fetched and before any query runs, the
                // same order every method here keeps, so the DAO holds the provider that created
                // its connection.
                coldDAO.DBProvider = provider;
                string len = string.Empty;

                // The document is looked up by its key in the table that the metadata names, not
                // in a table passed by the caller.
                System.Data.DataSet ds = coldDAO.GetDocument(documentKey, metadata.tablename);

                if (ds != null)
                {
                    // Picks the status column from the document kind. NFe reads STATUSNFE, CTe and
                    // CTeEntrada both read STATUS_CTE, and every other kind falls through to
                    // STATUS_MDFE. For example, a CTeEntrada document fails the first test, passes
                    // the second and gets STATUS_CTE.
                    len = metadata.SpecialKind == SpecialMetadataKind.NFe ? "STATUSNFE" : (metadata.SpecialKind == SpecialMetadataKind.CTe || metadata.SpecialKind == SpecialMetadataKind.CTeEntrada) ? "STATUS_CTE" : "STATUS_MDFE";
                    // Only the first row of the first table is read. A DBNull value turns into an
                    // empty string through ToString, which is the same result as having no rows.
                    return ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][len].ToString() : string.Empty;
                }
                else
                {
                    // A null data set is treated the same way as a missing document.
                    return string.Empty;
                }
            }

        }

        /// <summary>
        /// Returns the event ID that the DAO finds for record OID, event type tpEvento and sequence
        /// nSeq in tableName, passing the DAO's value back unchanged.
        /// </summary>
        public long GetEventID(long OID, int tpEvento, short nSeq, string tableName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;

                return coldDAO.GetEventID(OID, tpEvento, nSeq, tableName);
            }
        }

        /// <summary>
        /// Stores a new layout through the DAO. ValidateDocumentLayoutInsert is a separate call
        /// that this method does not run, so any check before the insert is up to the caller.
        /// </summary>
        public void InsertDocumentLayout(DocumentLayoutVO documentLayout)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;

                coldDAO.InsertDocumentLayout(documentLayout);
            }
        }

        /// <summary>
        /// Writes a changed layout through the DAO. As with InsertDocumentLayout, no validation
        /// runs in between.
        /// </summary>
        public void UpdateDocumentLayout(DocumentLayoutVO documentLayout)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                coldDAO.UpdateDocumentLayout(documentLayout);
            }
        }

        /// <summary>
        /// Passes the table name and primary key field to the DAO's connection check. This method
        /// itself returns nothing.
        /// </summary>
        public void CheckDatabaseConnection(string documentTableName, string fieldPrimaryKey)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;

                coldDAO.CheckDatabaseConnection(documentTableName, fieldPrimaryKey);
            }
        }

        /// <summary>
        /// Returns one page of the documents whose keys are in OIDs, sorted by fieldSort. actualPag
        /// and sizePag select the page, and the manifestation filter is passed through unchanged.
        /// </summary>
        public DataSet Retrieve(string documentTableName, string fieldPrimaryKey, List<long> OIDs, string fieldSort, int actualPag, int sizePag, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;

                return coldDAO.Retrieve(documentTableName, fieldPrimaryKey, OIDs, fieldSort, actualPag, sizePag, manifestationDocumentFilter);
            }
        }

        /// <summary>
        /// Uses the same key-list paging as the Retrieve overload above, but calls the DAO's
        /// nullify query and takes no manifestation filter.
        /// </summary>
        public DataSet RetrieveNullify(string documentTableName, string fieldPrimaryKey, List<long> OIDs, string fieldSort, int actualPag, int sizePag)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;

                return coldDAO.RetrieveNullify(documentTableName, fieldPrimaryKey, OIDs, fieldSort, actualPag, sizePag);
            }
        }

        /// <summary>
        /// Pages query results under the permission filter. This overload fixes the access type to
        /// AccessTypeEnum.None and passes the caller's manifestation filter on.
        /// </summary>
        public DataSet Retrieve(List<QueryItemVO> queryItems, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, ManifestationDocumentFilter manifestationDocumentFilterOnly)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.Retrieve(queryItems, permissionFilter, documentTableName, metadata, fieldPrimaryKey, fieldSort, actualPag, sizePag, OutputConnection.AccessTypeEnum.None, manifestationDocumentFilterOnly);
            }
        }

        /// <summary>
        /// Nullify version of the query paging, with neither an access type nor a manifestation
        /// filter among its arguments.
        /// </summary>
        public DataSet RetrieveNullify(List<QueryItemVO> queryItems, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveNullify(queryItems, permissionFilter, documentTableName, metadata, fieldPrimaryKey, fieldSort, actualPag, sizePag);
            }
        }

        /// <summary>
        /// Mirror image of the overload above it: the caller chooses the access type and the
        /// manifestation filter is fixed to ManifestationDocumentFilter.None. Both overloads end in
        /// the same DAO method.
        /// </summary>
        public DataSet Retrieve(List<QueryItemVO> queryItems, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, OutputConnection.AccessTypeEnum accessType)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.Retrieve(queryItems, permissionFilter, documentTableName, metadata, fieldPrimaryKey, fieldSort, actualPag, sizePag, accessType, ManifestationDocumentFilter.None);
            }
        }

        /// <summary>
        /// Adds secondTableFullName, which goes with the access type to a different DAO overload.
        /// No manifestation filter is passed on this path.
        /// </summary>
        public DataSet Retrieve(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag, OutputConnection.AccessTypeEnum accessType, string secondTableFullName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.Retrieve(parameters, permissionFilter, documentTableName, metadata, fieldPrimaryKey, fieldSort, actualPag, sizePag, accessType, secondTableFullName);
            }
        }

        /// <summary>
        /// Returns the query that a CSV export will run instead of running it. The DAO builds it
        /// from the same items, permissions, table, metadata, sort and filter that retrieval uses.
        /// </summary>
        public CSVQueryVO GetQueryToExecuteExportCSV(List<QueryItemVO> retArgCopy, List<ColdPermission> permissionList, string tableName, ColdMetadataVO metadata, string sort, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.GetQueryToExecuteExportCSV(retArgCopy, permissionList, tableName, metadata, sort, manifestationDocumentFilter);
            }

        }

        /// <summary>
        /// CSV query for the nullify set, built without a manifestation filter.
        /// </summary>
        public CSVQueryVO GetQueryToExecuteExportCSVNullify(List<QueryItemVO> retArgCopy, List<ColdPermission> permissionList, string tableName, ColdMetadataVO metadata, string sort)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.GetQueryToExecuteExportCSVNullify(retArgCopy, permissionList, tableName, metadata, sort);
            }

        }

        /// <summary>
        /// Export paging by query items. Unlike the Retrieve overloads, it takes no permission
        /// list.
        /// </summary>
        public DataSet RetrieveToExport(List<QueryItemVO> queryItems, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort, int actualPag, int sizePag)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveToExport(queryItems, documentTableName, metadata, fieldPrimaryKey, fieldSort, actualPag, sizePag);
            }
        }

        /// <summary>
        /// Reads the export rows for an explicit list of IDs, sorted by fieldSort, with no paging
        /// arguments.
        /// </summary>
        public DataSet RetrieveToExport(string documentTableName, string fieldPrimaryKey, string fieldSort, List<long> idsToExport)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveToExport(documentTableName, fieldPrimaryKey, fieldSort, idsToExport);
            }

        }

        /// <summary>
        /// Returns every matching ID without paging, in fieldSort order. The result has the same
        /// type as the idsToExport parameter of the ID-based RetrieveToExport.
        /// </summary>
        public List<long> RetrieveAllIdsToExport(List<QueryItemVO> queryItems, string documentTableName, ColdMetadataVO metadata, string fieldPrimaryKey, string fieldSort)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveAllIdsToExport(queryItems, documentTableName, metadata, fieldPrimaryKey, fieldSort);
            }
        }

        /// <summary>
        /// Counts matches with the access type fixed to AccessTypeEnum.None, the same default as
        /// the paging Retrieve overload that takes a manifestation filter. A count and a page built
        /// from the same arguments therefore reach the DAO with the same settings.
        /// </summary>
        public int RetrieveCount(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveCount(parameters, permissionFilter, documentTableName, metadata, OutputConnection.AccessTypeEnum.None, manifestationDocumentFilter);
            }
        }

        /// <summary>
        /// Collects IDs from ExportFilterVO items. Unlike RetrieveAllIdsToExport, it takes no
        /// metadata and no sort field.
        /// </summary>
        public List<long> RetrieveAllId(List<ExportFilterVO> parameters, string documentTableName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveAllId(parameters, documentTableName);
            }
        }

        /// <summary>
        /// Count for the nullify set. It takes the query-based RetrieveNullify arguments without
        /// the sort and paging values.
        /// </summary>
        public int RetrieveNullifyCount(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveNullifyCount(parameters, permissionFilter, documentTableName, metadata);
            }
        }

        /// <summary>
        /// The caller sets the access type and the manifestation filter is fixed to None, matching
        /// the paging overload that has the same settings.
        /// </summary>
        public int RetrieveCount(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, OutputConnection.AccessTypeEnum accessType)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveCount(parameters, permissionFilter, documentTableName, metadata, accessType, ManifestationDocumentFilter.None);
            }
        }

        /// <summary>
        /// Count for the two-table path. It passes secondTableFullName and the access type to the
        /// DAO, as the matching Retrieve overload does.
        /// </summary>
        public int RetrieveCount(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, OutputConnection.AccessTypeEnum accessType, string secondTableFullName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveCount(parameters, permissionFilter, documentTableName, metadata, accessType, secondTableFullName);
            }
        }

        /// <summary>
        /// Returns request data as ColdRequestDocumentVO items instead of a DataSet, without
        /// paging, and applies the caller's manifestation filter.
        /// </summary>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, ManifestationDocumentFilter manifestationDocumentFilter)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveDocumentDataToRequest(parameters, permissionFilter, documentTableName, metadata, manifestationDocumentFilter);
            }
        }

        /// <summary>
        /// Returns all nullify rows under the permission filter as one DataSet, with no sort or
        /// paging arguments.
        /// </summary>
        public DataSet RetrieveAllNullify(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveAllNullify(parameters, permissionFilter, documentTableName, metadata);
            }
        }

        /// <summary>
        /// Overload selected by a bool fifth argument. It passes the isFromLinkedServer flag
        /// through to the DAO.
        /// </summary>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, bool isFromLinkedServer)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveDocumentDataToRequest(parameters, permissionFilter, documentTableName, metadata, isFromLinkedServer);
            }
        }

        /// <summary>
        /// Overload selected by a string fifth argument, the full name of a second table. C#
        /// chooses between this one and the bool version by the type of that argument.
        /// </summary>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string secondTableFullName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveDocumentDataToRequest(parameters, permissionFilter, documentTableName, metadata, secondTableFullName);
            }
        }

        /// <summary>
        /// Overload that takes only an access type after the metadata. The caller's value is used
        /// as is.
        /// </summary>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, OutputConnection.AccessTypeEnum type)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveDocumentDataToRequest(parameters, permissionFilter, documentTableName, metadata, type);
            }
        }

        /// <summary>
        /// Combines the linked-server flag with an access type. Both are passed to the DAO overload
        /// with the same parameter list.
        /// </summary>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, bool isFromLinkedServer, OutputConnection.AccessTypeEnum type)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveDocumentDataToRequest(parameters, permissionFilter, documentTableName, metadata, isFromLinkedServer, type);
            }
        }

        /// <summary>
        /// Combines the second table name with an access type. Like every
        /// RetrieveDocumentDataToRequest overload here, it forwards its arguments in the order it
        /// received them.
        /// </summary>
        public List<ColdRequestDocumentVO> RetrieveDocumentDataToRequest(List<QueryItemVO> parameters, List<ColdPermission> permissionFilter, string documentTableName, ColdMetadataVO metadata, string secondTableFullName, OutputConnection.AccessTypeEnum type)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveDocumentDataToRequest(parameters, permissionFilter, documentTableName, metadata, secondTableFullName, type);
            }
        }

        /// <summary>
        /// Returns the stored layout file bytes for the given ID. RetrieveExtraDocumentPages calls
        /// it with the layout name taken from each document's FormName tag.
        /// </summary>
        public byte[] RetrieveLayoutFile(object layoutID)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveLayoutFile(layoutID);
            }
        }

        /// <summary>
        /// The retrieveMask flag goes to the DAO, and the list it returns is handed back as is.
        /// </summary>
        public List<DocumentLayoutVO> RetrieveDocumentLayoutList(bool retrieveMask)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                List <DocumentLayoutVO> lstTeste = coldDAO.RetrieveDocumentLayoutList(retrieveMask);

                return lstTeste;
            }
        }

        /// <summary>
        /// Returns the DAO's verdict on whether the layout can be inserted. Nothing is written
        /// here.
        /// </summary>
        public bool ValidateDocumentLayoutInsert(DocumentLayoutVO documentLayout)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.ValidateDocumentLayoutInsert(documentLayout);
            }
        }

        /// <summary>
        /// Builds pages for the documents selected by query items, reading the document content
        /// from documentFieldName.
        /// </summary>
        public List<DocumentPage> RetrieveAllDocumentPages(ColdMetadataVO metadata, string documentFieldName, string tableName, List<QueryItemVO> parameters)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveAllDocumentPages(metadata, documentFieldName, tableName, parameters);
            }
        }

        /// <summary>
        /// Builds pages for the one document with the given access key. Callers that leave out
        /// generateExtraDocs pass false to the DAO.
        /// </summary>
        public List<DocumentPage> RetrieveAllDocumentPages(ColdMetadataVO metadata, string documentFieldName, string tableName, string accessKey, bool generateExtraDocs = false)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveAllDocumentPages(metadata, documentFieldName, tableName, accessKey, generateExtraDocs);
            }
        }

        /// <summary>
        /// Parses the XML list of extra documents and returns one page per Document element, except
        /// for the documents whose form matches event type 110110. Of those, only one page is
        /// produced, and it is added last. Each page gets its layout from a per-call cache, so
        /// RetrieveLayoutFile runs once per distinct layout name.
        /// </summary>
        public List<DocumentPage> RetrieveExtraDocumentPages(string extraDocumentXml)
        {
            // Pages in the order they are built: non-matching documents in their XML order first,
            // then the selected event document.
            var documents = new List<DocumentPage>();
            // Cache of layout bytes keyed by layout name. It lives only for this call and is
            // shared by the loop and the final block.
            IDictionary<string, byte[]> layouts = new Dictionary<string, byte[]>();

            // XDocument.Parse throws XmlException if the input is not well-formed XML, so no page
            // is built in that case.
            var xDoc = XDocument.Parse(extraDocumentXml);
            IEnumerable<XElement> xmlDocs = xDoc.FindElement("ExtraDocuments").FindChildren("Document");

            // Holds the serialized text of the selected event document. An empty string means no
            // document matched, and the final block is skipped.
            string CTEImprFormaEmissao = string.Empty;
            // Starting at int.MinValue makes sure the first matching document is selected,
            // whatever its sequence number, even 0.
            int maxSeqEvento = int.MinValue;

            foreach (XElement xmlDoc in xmlDocs)
            {
                var document = new DocumentPage();
                
                // The layout name is read from the FormName tag in this document's text and later
                // serves as both the MaskId and the cache key.
                string dLayoutName = xmlDoc.ToString().GetTagValue("FormName");
                //verifica se o XML já faz parte de uma CTE
                System.Text.RegularExpressions.Match CTEFound = System.Text.RegularExpressions.Regex.Match(xmlDoc.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), "/T\\(DOCUMENTO_EVENTO_TPEVENTO\\) /V\\(110110\\)");
                // The match above collapses the doubled DOCUMENTO_DOCUMENTO_ prefix to DOCUMENTO_
                // first, so fields written with either prefix satisfy the same pattern.
                if (CTEFound.Success)
                {
                    // Reads the sequence number from the same form text, with the same prefix
                    // collapse. For example, a match of /T(DOCUMENTO_EVENTO_NSEQEVENTO) /V(2)
                    // keeps only the digits and becomes 2.
                    int nSeqEvento = Convert.ToInt32(System.Text.RegularExpressions.Regex.Match(xmlDoc.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), "/T\\(DOCUMENTO_EVENTO_NSEQEVENTO\\) /V\\(\\d*\\)").ToString().OnlyNumerics());
                    // The last document in order with the highest sequence is selected. Example:
                    // with sequences 1 then 2 in document order, sequence 2 is printed.
                    if (nSeqEvento >= maxSeqEvento)
                    {
                        // The whole document is kept as text so that it can be parsed again after
                        // the loop, once the highest sequence is known.
                        CTEImprFormaEmissao = xmlDoc.ToString();
                        maxSeqEvento = nSeqEvento;
                    }
                    // Matching documents never get a page inside this loop. Only the one selected
                    // above is printed, after the loop.
                    continue;
                }

                // The name from FormName identifies the layout to load for this page.
                document.MaskId = dLayoutName;
                // Takes the FDF child's text and removes the CDATA opening marker.
                document.Content = xmlDoc.FindChild("FDF").ToString().Replace("<![CDATA[", "");
                // Drops the last three characters, as many as the ]]> CDATA closing marker has, so
                // the content must be at least three characters long at this point.
                document.Content = document.Content.Substring(0, document.Content.Length - 3);
                byte[] buffer;
                // A layout name seen before reuses the cached bytes. Otherwise the file is loaded
                // once and stored, which also prevents a duplicate key in Add.
                if (!layouts.TryGetValue(document.MaskId, out buffer))
                {
                    // A layout load happens only here and in the final block, and both go through
                    // the same cache.
                    document.MaskFileBuffer = RetrieveLayoutFile(document.MaskId);
                    layouts.Add(document.MaskId, document.MaskFileBuffer);
                }
                else
                {
                    document.MaskFileBuffer = buffer;
                }

                // Extra documents are always marked as not fiscal, here and in the final block.
                document.IsFiscalDocument = false;

                documents.Add(document);
            }

            //checa se existe tag de cc-e na versão mais atual da cte
            if(!string.IsNullOrWhiteSpace(CTEImprFormaEmissao))
            {
                // The selected text was serialized from a Document element, so after parsing it is
                // looked up by that element name before its FDF child is read.
                var xmlDoc = XDocument.Parse(CTEImprFormaEmissao);
                string dLayoutName = xmlDoc.ToString().GetTagValue("FormName");

                var document = new DocumentPage();
                document.MaskId = dLayoutName;
                // Same CDATA handling as in the loop: the opening marker is removed here, and the
                // last three characters are dropped on the next line.
                document.Content = xmlDoc.FindElement("Document").FindChild("FDF").ToString().Replace("<![CDATA[", "");
                document.Content = document.Content.Substring(0, document.Content.Length - 3);
                byte[] buffer;
                // Shares the loop's cache, so a layout already loaded for a non-matching document
                // is not loaded a second time.
                if (!layouts.TryGetValue(document.MaskId, out buffer))
                {
                    document.MaskFileBuffer = RetrieveLayoutFile(document.MaskId);
                    layouts.Add(document.MaskId, document.MaskFileBuffer);
                }
                else
                {
                    document.MaskFileBuffer = buffer;
                }

                document.IsFiscalDocument = false;

                // Added after every page from the loop, so the selected event document is always
                // the last page.
                documents.Add(document);
            }

            // Returns an empty list when the XML has no Document elements.
            return documents;
        }

        /// <summary>
        /// Returns the stored XML text of the document selected by the query items, read from
        /// xmlFieldName in tableName.
        /// </summary>
        public string RetrieveXmDocument(ColdMetadataVO metadata, string xmlFieldName, string tableName, List<QueryItemVO> parameters)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.RetrieveXmDocument(metadata, xmlFieldName, tableName, parameters);
            }
        }

        /// <summary>
        /// Returns the DAO's cancellation verdict for the key. The out parameter status is filled
        /// by the DAO call before this method returns.
        /// </summary>
        public bool isCancell(string tablename, string keyNFe, ColdMetadataVO metadata, out int status)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;
                return coldDAO.isCancell(tablename, keyNFe, metadata, out status);
            }
        }

        /// <summary>
        /// Throws BusinessException, with a message saying that the table name already exists in
        /// the database, when FindTable reports currentName. Otherwise it returns normally.
        /// </summary>
        public void CheckColdTableName(OutputConnection.ColdConnectionVO cold, string currentName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;

                if (coldDAO.FindTable(currentName))
                {
                    throw new BusinessException("Nome da tabela já existente no banco");
                }
            }
        }

        /// <summary>
        /// Runs the same existence check without a connection object. A table name that is already
        /// taken throws, and a free name returns normally.
        /// </summary>
        public void CheckColdTableName(string currentName)
        {
            IProvider provider = this.GetProvider();
            using (IDbConnection connection = provider.CreateConnection())
            {
                IColdDAO coldDAO = (IColdDAO)provider.GetDAO(DAOConst.ColdDAO, connection);
                coldDAO.DBProvider = provider;

                if (coldDAO.FindTable(currentName))
                {
                    throw new BusinessException("Nome da tabela já existente no banco");
                }
            }
        }
    }
    #endregion
}
