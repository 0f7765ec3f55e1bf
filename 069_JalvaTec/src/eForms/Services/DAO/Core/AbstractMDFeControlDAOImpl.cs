/*
 * Keeps one TBMDFECONTROL row per log document id, holding an MDF-e's emission data, route count,
 * vehicle plate and emitter CNPJ, and queries earlier rows of the same emitter. Add upserts: it
 * looks up an existing ID with GetIdForRegister and calls Update, or inserts and then reads the
 * new ID back. Every method that needs the CNPJ pads it to 14 characters and splits it with
 * HelperXml.GetParamsCNPJAlfa into the string, base, order and check-digit columns that the
 * lookups filter on. Remove depends on DatabaseStructureExists, which throws here unless a
 * subclass overrides it.
 */
using System;
using JalvaTec.Services.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Util;
using System.Data;
using System.Collections.Generic;
using JalvaTec.eForms.VO.MDFeControl;
using JalvaTec.eForms.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.DAO.Core
{
    public class AbstractMDFeControlDAOImpl : AbstractDAOImpl, IMDFeControlDAO
    {
        /// <summary>
        /// An ID above zero means a row with this LogDocId is stored, so the object's Id is set to
        /// it and every column is overwritten; zero sends it down the insert path. After the
        /// insert, Id is read back by LogDocId since the INSERT returns no key.
        /// </summary>
        public void Add(MDFeControlVO mdfeControl)
        {
            long idSaved = GetIdForRegister(mdfeControl.LogDocId);

            if (idSaved > 0)
            {
                mdfeControl.Id = idSaved;
                Update(mdfeControl);
            }
            else
            {
                // Left-padding with zeros fixes the width at 14, so a CnpjEmit of "1234" becomes
                // "00000000001234"; a value of 14 or more characters is left as is.
                string cnpjStr = mdfeControl.CnpjEmit.PadLeft(14, '0');
                CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(cnpjStr);

                var query = $@"INSERT INTO TBMDFECONTROL(LOGDOCID, EMISSIONDATE, TPEMIT, UFORIG, UFDEST, PLATENUMBER, TOTALROUTES,
                                                       CNPJEMITSTR, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) 
                           VALUES({{0}}LOGDOCID, {{0}}EMISSIONDATE, {{0}}TPEMIT, {{0}}UFORIG, {{0}}UFDEST, {{0}}PLATENUMBER, {{0}}TOTALROUTES,
                                  {{0}}CNPJEMITSTR, {{0}}CNPJEMITBASE, {{0}}CNPJEMITORDEM, {{0}}CNPJEMITDV)";

                DataBaseParameters db = new DataBaseParameters();
                db.Add("LOGDOCID", mdfeControl.LogDocId);
                db.Add("EMISSIONDATE", mdfeControl.EmissionDate);
                db.Add("TPEMIT", mdfeControl.TpEmit);
                db.Add("UFORIG", mdfeControl.UfOrig);
                db.Add("UFDEST", mdfeControl.UfDest);
                db.Add("PLATENUMBER", mdfeControl.PlateNumber);
                db.Add("TOTALROUTES", mdfeControl.TotalRoutes);
                // Any CNPJ part that is missing, or all of them when GetParamsCNPJAlfa returns
                // null, is written as DBNull; the check digit is cast to int when present.
                db.Add("CNPJEMITSTR", cnpj?.CnpjStr ?? (object)DBNull.Value);
                db.Add("CNPJEMITBASE", cnpj?.CnpjBase ?? (object)DBNull.Value);
                db.Add("CNPJEMITORDEM", cnpj?.CnpjOrdem ?? (object)DBNull.Value);
                db.Add("CNPJEMITDV", cnpj?.CnpjDv == null ? (object)DBNull.Value : (int)(cnpj?.CnpjDv).Value);

                query = string.Format(query, dbProvider.DBParameterPrefix());

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, db, false);
                mdfeControl.Id = GetIdForRegister(mdfeControl.LogDocId);
            }
        }

        /// <summary>
        /// Returns, oldest first, the LogDocIds lower than this one that share its plate number and
        /// all three CNPJ parts. If a CNPJ part is DBNull, the SQL equality test matches no row, so
        /// the list comes back empty.
        /// </summary>
        public List<long> FindListPreviousLogDocIdForPlate(MDFeControlVO mdfeControl)
        {
            CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(mdfeControl.CnpjEmit.PadLeft(14, '0'));
            List<long> logDocIds = new List<long>();

            var query = @"SELECT LOGDOCID FROM TBMDFECONTROL WHERE PLATENUMBER = {0}PLATENUMBER AND CNPJEMITBASE = {0}CNPJEMITBASE AND CNPJEMITORDEM = {0}CNPJEMITORDEM AND CNPJEMITDV = {0}CNPJEMITDV AND LOGDOCID < {0}LOGDOCID ORDER BY LOGDOCID ASC";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters db = new DataBaseParameters();
            db.Add("PLATENUMBER", mdfeControl.PlateNumber);
            db.Add("CNPJEMITBASE", cnpj?.CnpjBase ?? (object)DBNull.Value);
            db.Add("CNPJEMITORDEM", cnpj?.CnpjOrdem ?? (object)DBNull.Value);
            db.Add("CNPJEMITDV", cnpj?.CnpjDv == null ? (object)DBNull.Value : (int)(cnpj?.CnpjDv).Value);
            db.Add("LOGDOCID", mdfeControl.LogDocId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection,
                                                        dbTransaction,
                                                        CommandType.Text,
                                                        query,
                                                        db);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                long logDocId = Convert.ToInt64(dr["LOGDOCID"]);
                logDocIds.Add(logDocId);
            }
            return logDocIds;
        }

        /// <summary>
        /// Lists, oldest first, the lower LogDocIds of the same emitter that meet any of four
        /// conditions joined by OR inside one bracket: emitted more than 30 days ago; same plate,
        /// fewer than 3 routes and emitted more than 5 days ago; same plate, same origin and
        /// destination UF but a different emission date; or same plate, same TpEmit and same
        /// destination UF. Both day limits are measured from DateTime.Now at call time.
        /// </summary>
        public List<long> FindListLogDocIdWhoBlocksMdFeSend(MDFeControlVO mdfeControl)
        {
            CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(mdfeControl.CnpjEmit.PadLeft(14, '0'));
            List<long> logDocIds = new List<long>();

            DataBaseParameters db = new DataBaseParameters();

            var query = @"SELECT LOGDOCID FROM TBMDFECONTROL WHERE CNPJEMITBASE = {0}CNPJEMITBASE AND CNPJEMITORDEM = {0}CNPJEMITORDEM AND CNPJEMITDV = {0}CNPJEMITDV AND LOGDOCID < {0}LOGDOCID AND (";
            db.Add("CNPJEMITBASE", cnpj?.CnpjBase ?? (object)DBNull.Value);
            db.Add("CNPJEMITORDEM", cnpj?.CnpjOrdem ?? (object)DBNull.Value);
            db.Add("CNPJEMITDV", cnpj?.CnpjDv == null ? (object)DBNull.Value : (int)(cnpj?.CnpjDv).Value);
            db.Add("LOGDOCID", mdfeControl.LogDocId);

            // The {0} placeholders appended here are replaced only once, by the string.Format
            // after the last clause, so every clause must be appended before that call.
            query += " ( EMISSIONDATE < {0}A_EMISSIONDATE ) ";
            db.Add("A_EMISSIONDATE", DateTime.Now.AddDays(-30));

            query += " OR ( PLATENUMBER = {0}PLATENUMBER AND TOTALROUTES < 3 AND EMISSIONDATE < {0}B_EMISSIONDATE ) ";
            // PLATENUMBER is added once, and each of the three clauses that mention it binds to
            // this one value by name.
            db.Add("PLATENUMBER", mdfeControl.PlateNumber);
            db.Add("B_EMISSIONDATE", DateTime.Now.AddDays(-5));

            // EMISSIONDATE is tested for exact inequality, so a row with the very same timestamp
            // is not caught by this clause.
            query += " OR ( PLATENUMBER = {0}PLATENUMBER AND UFORIG = {0}C_UFORIG AND UFDEST = {0}C_UFDEST AND EMISSIONDATE <> {0}C_EMISSIONDATE ) ";
            db.Add("C_UFORIG", mdfeControl.UfOrig);
            db.Add("C_UFDEST", mdfeControl.UfDest);
            db.Add("C_EMISSIONDATE", mdfeControl.EmissionDate);

            query += " OR ( PLATENUMBER = {0}PLATENUMBER AND TPEMIT = {0}TPEMIT AND UFDEST = {0}D_UFDEST ) ) ORDER BY LOGDOCID ASC";
            db.Add("TPEMIT", mdfeControl.TpEmit);
            db.Add("D_UFDEST", mdfeControl.UfDest);

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection,
                                                        dbTransaction,
                                                        CommandType.Text,
                                                        query,
                                                        db);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                long logDocId = Convert.ToInt64(dr["LOGDOCID"]);
                logDocIds.Add(logDocId);
            }
            return logDocIds;
        }

        /// <summary>
        /// Does nothing unless DatabaseStructureExists returns true; otherwise it deletes every row
        /// with the given LOGDOCID.
        /// </summary>
        public void Remove(long logDocId)
        {
            if (DatabaseStructureExists())
            {
                var query = $"DELETE FROM TBMDFECONTROL WHERE LOGDOCID = {dbProvider.DBParameterPrefix()}LOGDOCID";
                DataBaseParameters parameters = new DataBaseParameters();

                parameters.Add(
                    dbProvider.CreateParameter(
                        "LOGDOCID",
                        logDocId,
                        ParameterDirection.Input,
                        DbType.Int32
                    )
                );

                DataBaseHelper.ExecuteNonQuery(dbConnection,
                                                dbTransaction,
                                                CommandType.Text,
                                                query,
                                                parameters,
                                                false);
            }
        }

        /// <summary>
        /// Overwrites all columns, LOGDOCID included, of the row whose ID equals mdfeControl.Id, so
        /// Id must be set first, as Add does; the CNPJ is padded and split as on the insert path.
        /// </summary>
        public void Update(MDFeControlVO mdfeControl)
        {
            string cnpjStr = mdfeControl.CnpjEmit.ToString().PadLeft(14, '0');
            CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(cnpjStr);

            var query = $@"UPDATE  TBMDFECONTROL SET  LOGDOCID = {{0}}LOGDOCID, EMISSIONDATE = {{0}}EMISSIONDATE,
                            TPEMIT = {{0}}TPEMIT, UFORIG = {{0}}UFORIG, UFDEST = {{0}}UFDEST, PLATENUMBER = {{0}}PLATENUMBER, TOTALROUTES = {{0}}TOTALROUTES,
                            CNPJEMITSTR = {{0}}CNPJEMITSTR, CNPJEMITBASE = {{0}}CNPJEMITBASE, CNPJEMITORDEM = {{0}}CNPJEMITORDEM, CNPJEMITDV = {{0}}CNPJEMITDV
                            WHERE ID = {{0}}ID";

            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters db = new DataBaseParameters();
            db.Add("LOGDOCID", mdfeControl.LogDocId);
            db.Add("EMISSIONDATE", mdfeControl.EmissionDate);
            db.Add("TPEMIT", mdfeControl.TpEmit);
            db.Add("UFORIG", mdfeControl.UfOrig);
            db.Add("UFDEST", mdfeControl.UfDest);
            db.Add("PLATENUMBER", mdfeControl.PlateNumber);
            db.Add("TOTALROUTES", mdfeControl.TotalRoutes);
            db.Add("ID", mdfeControl.Id);
            db.Add("CNPJEMITSTR", cnpj?.CnpjStr ?? (object)DBNull.Value);
            db.Add("CNPJEMITBASE", cnpj?.CnpjBase ?? (object)DBNull.Value);
            db.Add("CNPJEMITORDEM", cnpj?.CnpjOrdem ?? (object)DBNull.Value);
            db.Add("CNPJEMITDV", cnpj?.CnpjDv == null ? (object)DBNull.Value : (int)(cnpj?.CnpjDv).Value);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, db, false);
        }

        public virtual bool CreateDatabaseStructure()
        {
            throw new NotImplementedException();
        }

        public virtual bool DatabaseStructureExists()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the ID of the first row returned for this LOGDOCID, or 0 when there is none,
        /// which Add reads as not stored yet.
        /// </summary>
        private long GetIdForRegister(long logDocId)
        {
            var query = $@"SELECT ID FROM TBMDFECONTROL WHERE LOGDOCID = {{0}}LOGDOCID";
            query = string.Format(query, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("LOGDOCID", logDocId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection,
                                                        dbTransaction,
                                                        CommandType.Text,
                                                        query,
                                                        parameters);

            if (ds.Tables[0].Rows.Count > 0)
            {
                return Convert.ToInt64(ds.Tables[0].Rows[0]["ID"]);
            }
            else
                return 0;
        }
    }
}
