/*
 * Stores FPS and NFe connection rows and turns the per-connection settings for NFe, CTe and MDFe
 * into XML and back. Every query runs through DataBaseHelper on the class's shared dbConnection
 * and dbTransaction. That lets the base TBCONNECTION row, written by AddConnection,
 * UpdateConnection or RemoveConnections, and the type-specific detail row share the caller's
 * transaction. Add methods first get the new id from AddConnection and then insert the detail row
 * under that id. Each Encode method writes an indented root element holding a "fields" element,
 * and the matching Decode method reads those same paths back into a VO.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.IO;


using JalvaTec.Core.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.DAO;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractConnectionDAOImpl : AbstractDAOImpl, IConnectionDAO, IDatabaseDAO
    {

        /// <summary>
        /// Both joins are inner joins, so an FPS row whose base connection or printer row is
        /// missing does not appear in the result.
        /// </summary>
        public DataSet FindAllFPSConnections() //Conexões FPS
        {
            string sql = @"
                SELECT
                    CONN.ID, CONN.NAME, FPS.DESTADDRESS, FPS.PRINTERID, pr.NAME AS PRINTERNAME
                FROM
                    TBFPSCONNECTION FPS
                    INNER JOIN TBCONNECTION CONN ON FPS.ID = CONN.ID
                    INNER JOIN TBPRINTER pr ON FPS.PRINTERID = pr.ID";

            // The DataSet holds one table whose columns follow the SELECT list, with the printer
            // name aliased as PRINTERNAME.
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Objectpar must carry a non-null Printer, because its id is put straight into the SQL
        /// text.
        /// </summary>
        public void AddFPSConnection(FPSConnectionVO objFPSConnection)
        {
            // The base row is written first and its generated id is stored back on the VO, so the
            // caller sees the new id and the detail row uses the same key.
            objFPSConnection.id = AddConnection(objFPSConnection);

            string strSQL = string.Empty;
            // ID and PRINTERID are put into the text as numbers, while DESTADDRESS is bound as a
            // parameter named with the provider's prefix. For example, id 7 and printer 3 give
            // "... VALUES (7, <prefix>DESTADDRESS,3)".
            strSQL = "INSERT INTO TBFPSCONNECTION (ID, DESTADDRESS, PRINTERID) VALUES (" + objFPSConnection.id.ToString();
            strSQL = strSQL + ", " + dbProvider.DBParameterPrefix() + "DESTADDRESS," + objFPSConnection.Printer.id.ToString() + ")";

            // The parameter name "DESTADDRESS" must match the placeholder after the prefix, or the
            // provider cannot bind the value.
            DataBaseParameters oDBParameters = new DataBaseParameters(this.dbProvider);
            oDBParameters.Add("DESTADDRESS", objFPSConnection.DestAddress);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL, oDBParameters, false);
        }

        /// <summary>
        /// Returns the FPS detail rows without joins: one row for a given id, or every row when id
        /// equals InitField.iNumberOpt.
        /// </summary>
        public DataSet GetFPSConnection(Int32 id)
        {
            string strSQL = string.Empty;
            string strWH = string.Empty;

            strSQL = "SELECT ID, DESTADDRESS, PRINTERID FROM TBFPSCONNECTION ";
            // Each filter is added with a leading "AND ", so more conditions could be chained the
            // same way.
            if (id != InitField.iNumberOpt)
            {
                strWH = strWH + "AND ID = " + id.ToString() + " ";
            }

            // Substring(4) drops the first "AND ". For id 5, strWH is "AND ID = 5 " and the query
            // ends in " WHERE ID = 5 ". An empty strWH adds no WHERE clause at all.
            strSQL += (strWH.Length > 0 ? " WHERE " + strWH.Substring(4) : string.Empty);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSQL);
        }
        /// <summary>
        /// Updates the base connection row before the detail row, both on the shared transaction.
        /// Like AddFPSConnection, it needs a non-null Printer.
        /// </summary>
        public void SetFPSConnection(FPSConnectionVO fps)
        {
            UpdateConnection(fps);

            StringBuilder strSQL = new StringBuilder();

            strSQL.Append("UPDATE TBFPSCONNECTION SET ");
            strSQL.Append("DESTADDRESS = ").Append(dbProvider.DBParameterPrefix()).Append("DESTADDRESS, ");
            // The trailing space here and the leading space before WHERE keep the printer id and
            // the keyword apart in the text.
            strSQL.Append("PRINTERID = ").Append(fps.Printer.id).Append(" ");
            strSQL.Append(" WHERE ID = ").Append(fps.id);

            DataBaseParameters oDBParameters = new DataBaseParameters(this.dbProvider);
            oDBParameters.Add("DESTADDRESS", fps.DestAddress);

            string sql = strSQL.ToString();
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, oDBParameters, false);
        }

        /// <summary>
        /// Deletes an FPS connection only when no TBNDDLINKCOMPONENT row has this id as its
        /// OUTPUTID. Otherwise it throws, and nothing is deleted by this method.
        /// </summary>
        public void RemoveFPSConnection(Int32 id)
        {

            // VerifyExistProcess runs before the count query, so whatever it checks or throws
            // takes effect before any delete.
            VerifyExistProcess(id);

            string strSQL = string.Empty;
            object iCount = new object();
            strSQL = "SELECT COUNT(OUTPUTID) FROM TBNDDLINKCOMPONENT WHERE OUTPUTID = " + id.ToString();

            // ExecuteScalar returns the count as an object, which the next check compares by its
            // string form. A count of 0 matches "0", and any other count goes to the else branch.
            iCount = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, strSQL);

            //Só será deletada a conexão FPS, caso NÃO tenha um TORRELIOJob atrelado a essa conexão FPS
            if (iCount.ToString() == "0")
            {
                // The base connection is removed through RemoveConnections with a one-element
                // array, and then the detail row is deleted. Both run on the same transaction.
                RemoveConnections(new int[] { id });
                strSQL = "DELETE FROM TBFPSCONNECTION WHERE ID = " + id.ToString();
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL);
            }
            else
            {
                // The message says the connection cannot be deleted because it is linked to a
                // TORRELIOJob. BusinessException lets callers tell this rule apart from database
                // errors.
                throw new BusinessException("A Conexão não pode ser excluída pois está vinculada a um TORRELIOJob.");
            }

        }


       /// <param name="id"> Connection id </param>
        public FPSConnectionVO FindFPSConnection(int id)
        {
           // Same joined query as FindAllFPSConnections, filtered to one id, so a connection with
           // no matching base or printer row gives null here.
           string sql = @"
                SELECT
                    CONN.ID, CONN.NAME, FPS.DESTADDRESS, FPS.PRINTERID, pr.NAME AS PRINTERNAME
                FROM
                    TBFPSCONNECTION FPS
                    INNER JOIN TBCONNECTION CONN ON FPS.ID = CONN.ID
                    INNER JOIN TBPRINTER pr ON FPS.PRINTERID = pr.ID
                WHERE CONN.ID = " + id.ToString();
            DataSet dtsData = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            // No matching row returns null instead of an empty VO, so callers must check for null.
            if (dtsData.Tables[0].Rows.Count == 0) return null;
           
         
            DataRow dttRow = dtsData.Tables[0].Rows[0];

            FPSConnectionVO fps = new FPSConnectionVO();
            fps.id = Convert.ToInt32(dttRow["ID"]);
            fps.name = Convert.ToString(dttRow["NAME"]);
            fps.DestAddress = Convert.ToString(dttRow["DESTADDRESS"]);
          
            // The printer is loaded again through the job DAO rather than from the PRINTERNAME
            // column of this query. If the job DAO returns no row, fps.Printer is left as the VO's
            // default.
            if (dttRow["PRINTERID"] != System.DBNull.Value)
            {
                // The job DAO is obtained with this DAO's own connection and transaction, so it
                // sees rows that this transaction has not committed yet.
                IJobDAO jobDAO = (IJobDAO)DatabaseContext.Instance.Provider.GetDAO(DAOConst.JobDAO, dbConnection, dbTransaction);
                DataSet printerDataSet = jobDAO.GetPrinter(Convert.ToInt32(dttRow["PRINTERID"]), InitField.iTextOpt);

                // Only the first printer row is used, and only its ID and NAME are copied.
                if (printerDataSet.Tables[0].Rows.Count > 0)
                {
                    PrinterVO printer = new PrinterVO();
                    printer.id = Convert.ToInt32(printerDataSet.Tables[0].Rows[0]["ID"]);
                    printer.name = Convert.ToString(printerDataSet.Tables[0].Rows[0]["NAME"]);

                    fps.Printer = printer;
                }
            }

            return fps;
        }
        /// <summary>
        /// Inserts the NFe detail row after AddConnection has created the base row and assigned its
        /// id to the VO. The settings that have no column of their own go into CONFIGXML.
        /// </summary>
        public void AddNfeConnection(NfeConnectionVO objNfeConnection)
        {
            // The id from AddConnection is also bound as the ID parameter below, so both rows
            // share one key.
            objNfeConnection.id = AddConnection(objNfeConnection);


            string strSQL = @"INSERT INTO TBNFECONNECTION
                    (ID, NFERECEIPT, NFEREGRESS, NFECANCELING, NFECONSULTATION, NFENULLIFY, NFESTATUS,
                     CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCANCELING, CABVERSIONCONSULTATION, CABVERSIONNULLIFY,CABVERSIONSTATUS,
                     AMBIENTTYPE,UF, LOTSTOOFFLINE, CONFIGXML, NFEEVENT, CABVERSIONEVENT, 
                    NFEREGISTERCONSULT, CABVERSIONREGISTERCONSULT, NFEDFECONSULTATION, CABVERSIONDFECONSULTATION, NFERECOPI,
                    NFECHECKOUT, CABCHECKOUT, NFECANCELCHECKOUT, CABCANCELCHECKOUT, ACTIVEDSVRS)
                  VALUES
                    ({0}ID, {0}NFERECEIPT, {0}NFEREGRESS, {0}NFECANCELING, {0}NFECONSULTATION, {0}NFENULLIFY, {0}NFESTATUS,
                     {0}CABVERSIONRECEIPT, {0}CABVERSIONREGRESS, {0}CABVERSIONCANCELING, {0}CABVERSIONCONSULTATION, {0}CABVERSIONNULLIFY, {0}CABVERSIONSTATUS,
                     {0}AMBIENTTYPE,{0}UF, {0}LOTSTOOFFLINE, {0}CONFIGXML, {0}NFEEVENT, {0}CABVERSIONEVENT, 
                     {0}NFEREGISTERCONSULT, {0}CABVERSIONREGISTERCONSULT, {0}NFEDFECONSULTATION, {0}CABVERSIONDFECONSULTATION, {0}NFERECOPI,
                    {0}NFECHECKOUT, {0}CABCHECKOUT,{0}NFECANCELCHECKOUT,{0}CABCANCELCHECKOUT, {0}ACTIVEDSVRS)";

            // Every {0} becomes the provider's parameter prefix, so each column placeholder turns
            // into a named parameter whose name matches an Add call below.
            strSQL = string.Format(strSQL, dbProvider.DBParameterPrefix());

            DataBaseParameters oDBParameters = new DataBaseParameters(this.dbProvider);
            oDBParameters.Add("ID", objNfeConnection.id);
            oDBParameters.Add("NFERECEIPT", objNfeConnection.nfeReceipt);
            oDBParameters.Add("NFEREGRESS", objNfeConnection.nfeRegress);
            oDBParameters.Add("NFECANCELING", objNfeConnection.nfeCanceling);
            oDBParameters.Add("NFECONSULTATION", objNfeConnection.nfeConsultation);
            oDBParameters.Add("NFENULLIFY", objNfeConnection.nfeNullify);
            oDBParameters.Add("NFESTATUS", objNfeConnection.nfeStatus);
            oDBParameters.Add("CABVERSIONRECEIPT", objNfeConnection.CabReceipt);
            oDBParameters.Add("CABVERSIONREGRESS", objNfeConnection.CabRegress);
            oDBParameters.Add("CABVERSIONCANCELING", objNfeConnection.CabCanceling);
            oDBParameters.Add("CABVERSIONCONSULTATION", objNfeConnection.CabConsultation);
            oDBParameters.Add("CABVERSIONNULLIFY", objNfeConnection.CabNullify);
            oDBParameters.Add("CABVERSIONSTATUS", objNfeConnection.CabStatus);
            oDBParameters.Add("AMBIENTTYPE", objNfeConnection.ambientType);
            oDBParameters.Add("UF", objNfeConnection.uf);
            oDBParameters.Add("LOTSTOOFFLINE", objNfeConnection.NumberLotsToOffline);
            // The XML settings are produced at insert time from the same VO, so properties that
            // are only in the XML are saved with the row.
            oDBParameters.Add("CONFIGXML", EncodeNFeConnectionConfigXml(objNfeConnection));
            oDBParameters.Add("NFEEVENT", objNfeConnection.NFeEvents);
            oDBParameters.Add("CABVERSIONEVENT", objNfeConnection.CabEvents);

            oDBParameters.Add("NFEREGISTERCONSULT", objNfeConnection.NfeRegisterConsult);
            oDBParameters.Add("CABVERSIONREGISTERCONSULT", objNfeConnection.CabRegisterConsult);
            oDBParameters.Add("NFEDFECONSULTATION", objNfeConnection.NFeDFeConsultation);
            oDBParameters.Add("CABVERSIONDFECONSULTATION", objNfeConnection.CabDFeConsultation);
            oDBParameters.Add("NFERECOPI", objNfeConnection.NfeRecopi);
            oDBParameters.Add("NFECHECKOUT", objNfeConnection.NFeCheckout);
            oDBParameters.Add("CABCHECKOUT", objNfeConnection.CabCheckout);
            oDBParameters.Add("NFECANCELCHECKOUT", objNfeConnection.NFeCancelCheckout);
            oDBParameters.Add("CABCANCELCHECKOUT", objNfeConnection.CabCancelCheckout);
            // The bool is stored as 1 or 0 rather than as a boolean value.
            oDBParameters.Add("ACTIVEDSVRS", objNfeConnection.IsSVRSEnabled ? 1 : 0);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strSQL, oDBParameters, false);
        }

        /// <summary>
        /// Builds the NFe settings XML as a string. TagsToRemove and OfflineMsg must be non-null,
        /// since they are looped over and dereferenced. No XML declaration is written, because
        /// WriteStartDocument is never called.
        /// </summary>
        private string EncodeNFeConnectionConfigXml(NfeConnectionVO nfe)
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xml = new XmlTextWriter(stringWriter);
            // Indented formatting only changes whitespace. Decoding reads elements by path, so the
            // layout does not matter.
            xml.Formatting = Formatting.Indented;

            xml.WriteStartElement("NFeConnectionConfig");
            //fields
            xml.WriteStartElement("fields");
            xml.WriteElementString("ControlCancelTime", nfe.ControlCancelTime.ToString());
            xml.WriteElementString("TimeLimitCanc", nfe.TimeLimitCanc.ToString());
            xml.WriteElementString("TimeZone", nfe.TimeZone.ToString());
            xml.WriteElementString("USEONLYDEFAULTNAMESPACE", nfe.UseOnlyDefaultNamespace.ToString());
            // Decoding casts the parsed integer back to ConnectionStatus, so the number written
            // here has to be the enum's numeric value for the round trip to hold.
            xml.WriteElementString("CurrentStatus", nfe.CurrentStatus.GetHashCode().ToString());
            xml.WriteElementString("FillDestFieldsNT", nfe.FillDestFieldsNT.ToString());
            xml.WriteElementString("CompactedSending", nfe.CompactedSending.ToString());
            xml.WriteElementString("DontUseSOAPHeader", nfe.DontUseSOAPHeader.ToString());
            xml.WriteElementString("OfflineMsg", nfe.OfflineMsg.ToString());
            xml.WriteElementString("UseEPECAuthorizationDate", nfe.UseEPECAuthorizationDate.ToString());
            xml.WriteElementString("ChangeStatusToOffline", nfe.ChangeStatusToOffline.ToString());
            // The custom format copies the T literally and has no fractional seconds or offset, so
            // sub-second precision and the DateTime kind are lost. DateTime.Parse reads the value
            // back when decoding.
            xml.WriteElementString("ChangeStatusToOfflineStart", nfe.ChangeStatusToOfflineStart.ToString("yyyy-MM-ddTHH:mm:ss"));
            xml.WriteElementString("ChangeStatusToOfflineEnd", nfe.ChangeStatusToOfflineEnd.ToString("yyyy-MM-ddTHH:mm:ss"));
            xml.WriteElementString("ConnectionOfflineTime", nfe.ConnectionOfflineTime.ToString());
            xml.WriteElementString("ConnectionOfflineDelay", nfe.ConnectionOfflineDelay.ToString());
            xml.WriteElementString("NumberCstatTolerated", nfe.NumberCstatTolerated.ToString());
            xml.WriteElementString("DisableSendSyncOnlyOneDoc", nfe.DisableSendSyncOnlyOneDoc.ToString());
            xml.WriteStartElement("TagsToRemove");
            // Each tag becomes its own tagToRemove child. An empty list still writes an empty
            // TagsToRemove element.
            foreach (string tag in nfe.TagsToRemove)
                xml.WriteElementString("tagToRemove", tag);
            xml.WriteEndElement();
            
            xml.WriteEndElement();
            xml.WriteEndElement();
            // Close flushes and ends the writer, so the StringWriter holds the complete document
            // before ToString reads it.
            xml.Close();

            return stringWriter.ToString();
        }

        /// <summary>
        /// Builds the CTe settings XML in the same shape as the NFe one, but under a
        /// CTeConnectionConfig root that carries a version attribute. Booleans are written as
        /// "True" or "False", which bool.Parse accepts when decoding.
        /// </summary>
        private string EncodeCTeConnectionConfigXml(CteConnectionVO cte)
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xml = new XmlTextWriter(stringWriter);
            xml.Formatting = Formatting.Indented;

            xml.WriteStartElement("CTeConnectionConfig");
            // DecodeCTeConnectionConfigXml does not read this attribute. It only selects elements
            // under the fields path.
            xml.WriteAttributeString("version", "2.0");
            //fields
            xml.WriteStartElement("fields");
            xml.WriteElementString("CurrentStatus", cte.CurrentStatus.GetHashCode().ToString());
            xml.WriteElementString("USEONLYDEFAULTNAMESPACE", cte.UseOnlyDefaultNamespace.ToString());
            xml.WriteElementString("ControlCancelTime", cte.ControlCancelTime.ToString());
            xml.WriteElementString("TimeLimitCanc", cte.TimeLimitCanc.ToString());
            xml.WriteElementString("TimeZone", cte.TimeZone.ToString());
            xml.WriteElementString("TimeZoneEpec", cte.TimeZoneEpec.ToString());
            xml.WriteElementString("OfflineMsg", cte.OfflineMsg.ToString());
            xml.WriteElementString("UseEPECAuthorizationDate", cte.UseEPECAuthorizationDate.ToString());
            xml.WriteElementString("ChangeStatusToOffline", cte.ChangeStatusToOffline.ToString());
            xml.WriteElementString("ChangeStatusToOfflineStart", cte.ChangeStatusToOfflineStart.ToString("yyyy-MM-ddTHH:mm:ss"));
            xml.WriteElementString("ChangeStatusToOfflineEnd", cte.ChangeStatusToOfflineEnd.ToString("yyyy-MM-ddTHH:mm:ss"));
            xml.WriteElementString("RemoveEventNamespaces", cte.RemoveEventNamespaces.ToString());
            xml.WriteElementString("ConnectionOfflineTime", cte.ConnectionOfflineTime.ToString());
            xml.WriteElementString("ConnectionOfflineDelay", cte.ConnectionOfflineDelay.ToString());
            xml.WriteElementString("NumberCstatTolerated", cte.NumberCstatTolerated.ToString());
            xml.WriteElementString("ConnectionCte400", cte.ConnectionCte400.ToString());
            xml.WriteStartElement("TagsToRemove");
            foreach (string tag in cte.TagsToRemove)
                xml.WriteElementString("tagToRemove", tag);
            xml.WriteEndElement();
            
            xml.WriteEndElement();
            xml.WriteEndElement();
            xml.Close();

            return stringWriter.ToString();
        }

        /// <summary>
        /// Fills an existing NFe VO from stored XML. A null or empty string leaves the VO
        /// untouched. Malformed XML, unparsable values or a missing required element throw out to
        /// the caller.
        /// </summary>
        public void DecodeNFeConnectionConfigXml(string configXml, NfeConnectionVO nfe)
        {
            // The early return lets rows with an empty CONFIGXML keep the VO's defaults.
            if (string.IsNullOrEmpty(configXml)) return;

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(configXml);

            //Fields
            nfe.ControlCancelTime = bool.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/ControlCancelTime").InnerText);
            // TimeLimitCanc, TimeZone and USEONLYDEFAULTNAMESPACE, like ControlCancelTime just
            // above, are read without a null check, so XML lacking any of them throws
            // NullReferenceException. Every later element is optional and leaves its property
            // unchanged when absent.
            nfe.TimeLimitCanc = int.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/TimeLimitCanc").InnerText);
            nfe.TimeZone = int.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/TimeZone").InnerText);
            nfe.UseOnlyDefaultNamespace = bool.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/USEONLYDEFAULTNAMESPACE").InnerText);

            XmlNode currentStatus = xml.SelectSingleNode("/NFeConnectionConfig/fields/CurrentStatus");
            // A missing or blank CurrentStatus keeps the VO's current value instead of failing in
            // int.Parse.
            if (currentStatus != null && !(string.IsNullOrWhiteSpace(currentStatus.InnerText)))
                nfe.CurrentStatus = (ConnectionStatus)int.Parse(currentStatus.InnerText);
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/FillDestFieldsNT") != null)
                nfe.FillDestFieldsNT = bool.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/FillDestFieldsNT").InnerText);
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/CompactedSending") != null)
                nfe.CompactedSending = bool.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/CompactedSending").InnerText);
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/DontUseSOAPHeader") != null)
                nfe.DontUseSOAPHeader = bool.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/DontUseSOAPHeader").InnerText);
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/OfflineMsg") != null)
                nfe.OfflineMsg = xml.SelectSingleNode("/NFeConnectionConfig/fields/OfflineMsg").InnerText;
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/UseEPECAuthorizationDate") != null)
                nfe.UseEPECAuthorizationDate = bool.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/UseEPECAuthorizationDate").InnerText);
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/ChangeStatusToOffline") != null)
                nfe.ChangeStatusToOffline = bool.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/ChangeStatusToOffline").InnerText);
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/ChangeStatusToOfflineStart") != null)
                nfe.ChangeStatusToOfflineStart = DateTime.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/ChangeStatusToOfflineStart").InnerText);
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/ChangeStatusToOfflineEnd") != null)
                nfe.ChangeStatusToOfflineEnd = DateTime.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/ChangeStatusToOfflineEnd").InnerText);
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/ConnectionOfflineTime") != null)
                nfe.ConnectionOfflineTime = int.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/ConnectionOfflineTime").InnerText);
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/ConnectionOfflineDelay") != null)
                nfe.ConnectionOfflineDelay = int.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/ConnectionOfflineDelay").InnerText);
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/NumberCstatTolerated") != null)
                nfe.NumberCstatTolerated = int.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/NumberCstatTolerated").InnerText);
            // Each optional element is looked up twice, once for the null test and once for the
            // read. Both lookups use the same XPath, so a renamed element must be changed in both
            // places.
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/TagsToRemove") != null)
                foreach (XmlNode tag in xml.SelectSingleNode("/NFeConnectionConfig/fields/TagsToRemove").ChildNodes)
                {
                    // Tags are appended and the list is never cleared, so decoding twice into the
                    // same VO repeats each tag.
                    nfe.TagsToRemove.Add(tag.InnerText.ToString());
                }
            if (xml.SelectSingleNode("/NFeConnectionConfig/fields/DisableSendSyncOnlyOneDoc") != null)
                nfe.DisableSendSyncOnlyOneDoc = bool.Parse(xml.SelectSingleNode("/NFeConnectionConfig/fields/DisableSendSyncOnlyOneDoc").InnerText);

        }

        /// <summary>
        /// Builds the MDFe settings XML with a smaller field set than the NFe and CTe versions. The
        /// element name DontUseSoapHeader differs in case from the NFe DontUseSOAPHeader, and XPath
        /// lookups are case-sensitive.
        /// </summary>
        private string EncodeMDFeConnectionConfigXml(MdfeConnectionVO mdfe)
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xml = new XmlTextWriter(stringWriter);
            xml.Formatting = Formatting.Indented;

            xml.WriteStartElement("MDFeConnectionConfig");
            //fields
            xml.WriteStartElement("fields");
            xml.WriteElementString("CurrentStatus", mdfe.CurrentStatus.GetHashCode().ToString());
            xml.WriteElementString("ControlCancelTime", mdfe.ControlCancelTime.ToString());
            xml.WriteElementString("TimeLimitCanc", mdfe.TimeLimitCanc.ToString());
            xml.WriteElementString("TimeZone", mdfe.TimeZone.ToString());
            xml.WriteElementString("OfflineMsg", mdfe.OfflineMsg.ToString());
            xml.WriteElementString("ConnectionOfflineTime", mdfe.ConnectionOfflineTime.ToString());
            // The decoder reads exactly this element name, so the two must stay in step.
            xml.WriteElementString("DontUseSoapHeader", mdfe.DontUseSoapHeader.ToString());

            xml.WriteStartElement("TagsToRemove");
            foreach (String tag in mdfe.TagsToRemove)
                xml.WriteElementString("tagToRemove", tag);
            xml.WriteEndElement();
            xml.WriteEndElement();
            xml.WriteEndElement();
            xml.Close();

            return stringWriter.ToString();
        }

        /// <summary>
        /// Fills an MDFe VO from stored XML. Every element is optional, and all errors are absorbed
        /// by the catch below.
        /// </summary>
        public void DecodeMDFeConnectionConfigXml(string configXml, MdfeConnectionVO mdfe)
        {
            if (string.IsNullOrEmpty(configXml)) return;

            // Any exception, including malformed XML, ends decoding quietly. Properties set before
            // the failing element keep their new values, and the rest stay as they were.
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.LoadXml(configXml);
                XmlNode currentStatus = xml.SelectSingleNode("/MDFeConnectionConfig/fields/CurrentStatus");
                if (currentStatus != null && !(string.IsNullOrWhiteSpace(currentStatus.InnerText)))
                    mdfe.CurrentStatus = (ConnectionStatus)int.Parse(currentStatus.InnerText);
                if (xml.SelectSingleNode("/MDFeConnectionConfig/fields/ControlCancelTime") != null)
                    mdfe.ControlCancelTime = bool.Parse(xml.SelectSingleNode("/MDFeConnectionConfig/fields/ControlCancelTime").InnerText);
                if (xml.SelectSingleNode("/MDFeConnectionConfig/fields/TimeLimitCanc") != null)
                    mdfe.TimeLimitCanc = int.Parse(xml.SelectSingleNode("/MDFeConnectionConfig/fields/TimeLimitCanc").InnerText);
                if (xml.SelectSingleNode("/MDFeConnectionConfig/fields/TimeZone") != null)
                    mdfe.TimeZone = int.Parse(xml.SelectSingleNode("/MDFeConnectionConfig/fields/TimeZone").InnerText);
                if (xml.SelectSingleNode("/MDFeConnectionConfig/fields/OfflineMsg") != null)
                    mdfe.OfflineMsg = xml.SelectSingleNode("/MDFeConnectionConfig/fields/OfflineMsg").InnerText;
                if (xml.SelectSingleNode("/MDFeConnectionConfig/fields/ConnectionOfflineTime") != null)
                    mdfe.ConnectionOfflineTime = int.Parse(xml.SelectSingleNode("/MDFeConnectionConfig/fields/ConnectionOfflineTime").InnerText);
                if (xml.SelectSingleNode("/MDFeConnectionConfig/fields/DontUseSoapHeader") != null)
                    mdfe.DontUseSoapHeader = bool.Parse(xml.SelectSingleNode("/MDFeConnectionConfig/fields/DontUseSoapHeader").InnerText);

                if (xml.SelectSingleNode("/MDFeConnectionConfig/fields/TagsToRemove") != null)
                    foreach (XmlNode tag in xml.SelectSingleNode("/MDFeConnectionConfig/fields/TagsToRemove").ChildNodes)
                    {
                        mdfe.TagsToRemove.Add(tag.InnerText.ToString());
                    }
            }
            catch
            {
            }
        }

        
        /// <summary>
        /// Fills a CTe VO from stored XML, with every element optional. Unlike the MDFe decoder,
        /// malformed XML or a bad value such as "abc" for TimeZone throws to the caller.
        /// TagsToRemove is appended to, as in the NFe decoder.
        /// </summary>
        public void DecodeCTeConnectionConfigXml(string configXml, CteConnectionVO cte)
        {
            if (string.IsNullOrEmpty(configXml)) return;

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(configXml);

            //Fields
            XmlNode currentStatus = xml.SelectSingleNode("/CTeConnectionConfig/fields/CurrentStatus");
            if (currentStatus != null && !(string.IsNullOrWhiteSpace(currentStatus.InnerText)))
                cte.CurrentStatus = (ConnectionStatus)int.Parse(currentStatus.InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/USEONLYDEFAULTNAMESPACE") != null)
                cte.UseOnlyDefaultNamespace = bool.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/USEONLYDEFAULTNAMESPACE").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/ControlCancelTime") != null)
                cte.ControlCancelTime = bool.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/ControlCancelTime").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/TimeLimitCanc") != null)
                cte.TimeLimitCanc = int.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/TimeLimitCanc").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/TimeZone") != null)
                cte.TimeZone = int.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/TimeZone").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/TimeZoneEpec") != null)
                cte.TimeZoneEpec = int.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/TimeZoneEpec").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/OfflineMsg") != null)
                cte.OfflineMsg = xml.SelectSingleNode("/CTeConnectionConfig/fields/OfflineMsg").InnerText;
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/UseEPECAuthorizationDate") != null)
                cte.UseEPECAuthorizationDate = bool.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/UseEPECAuthorizationDate").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/ChangeStatusToOffline") != null)
                cte.ChangeStatusToOffline = bool.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/ChangeStatusToOffline").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/ChangeStatusToOfflineStart") != null)
                cte.ChangeStatusToOfflineStart = DateTime.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/ChangeStatusToOfflineStart").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/ChangeStatusToOfflineEnd") != null)
                cte.ChangeStatusToOfflineEnd = DateTime.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/ChangeStatusToOfflineEnd").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/RemoveEventNamespaces") != null)
                cte.RemoveEventNamespaces = bool.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/RemoveEventNamespaces").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/ConnectionOfflineTime") != null)
                cte.ConnectionOfflineTime = int.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/ConnectionOfflineTime").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/ConnectionOfflineDelay") != null)
                cte.ConnectionOfflineDelay = int.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/ConnectionOfflineDelay").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/NumberCstatTolerated") != null)
                cte.NumberCstatTolerated = int.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/NumberCstatTolerated").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/ConnectionCte400") != null)
                cte.ConnectionCte400 = bool.Parse(xml.SelectSingleNode("/CTeConnectionConfig/fields/ConnectionCte400").InnerText);
            if (xml.SelectSingleNode("/CTeConnectionConfig/fields/TagsToRemove") != null)
                foreach (XmlNode tag in xml.SelectSingleNode("/CTeConnectionConfig/fields/TagsToRemove").ChildNodes)
                {
                    cte.TagsToRemove.Add(tag.InnerText.ToString());
                }
        }

        /// <summary>
        /// Returns the NFe detail rows with the raw CONFIGXML column. Callers would pass that
        /// column to DecodeNFeConnectionConfigXml to get the settings it holds.
        /// </summary>
        public DataSet GetNfeConnection(int id)
        {

            string strSQL = @"SELECT
                                ID, NFERECEIPT, NFEREGRESS, NFECANCELING, NFECONSULTATION, NFENULLIFY, NFESTATUS,
                                CABVERSIONRECEIPT, CABVERSIONREGRESS, CABVERSIONCANCELING, CABVERSIONCONSULTATION,
                                CABVERSIONNULLIFY, CABVERSIONSTATUS, AMBIENTTYPE, UF, LOTSTOOFFLINE, CONFIGXML, NFEEVENT, CABVERSIONEVENT,
                                NFEREGISTERCONSULT, CABVERSIONREGISTERCONSULT, 
                                NFEDFECONSULTATION, CABVERSIONDFECONSULTATION, NFERECOPI,
                                NFECHECKOUT, CABCHECKOUT, NFECANCELCHECKOUT, CABCANCELCHECKOUT, ACTIVEDSVRS
                            FROM TBNFECONNECTION";

            string strWH = string.Empty;

            if (id != InitField.iNumberOpt)
            {
                strWH = strWH + "AND ID = " + id.ToString() + " ";
            }

            // Same WHERE construction as GetFPSConnection. For id 12 this appends " WHERE ID = 12
            // ", and for InitField.iNumberOpt it returns every row.
            strSQL += (strWH.Length > 0 ? " WHERE " + strWH.Substring(4) : string.Empty);

            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, strSQL);
        }
    }
}
