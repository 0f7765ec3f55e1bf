/*
 * Splits a flat list of PDF form field names into general fields and repeated item groups. A name
 * with no dot is a general field. A name containing ".0" marks the first element of a group, whose
 * base name is that name with ".0" removed. GetDataSetGeral adds a "check" column to the caller's
 * table, so it must run before GetDataSetItens on the same data set.
 */
using System;
using System.Data;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public class DocumentField
    {
        /// <summary>
        /// Returns table 0 with one row per base and table 1 with one count row. For "item.0",
        /// "item.1", "item.2" and "name" it yields base "item" and count 3.
        /// </summary>
        public DataSet GetVetorFields(DataSet dsFields)
        {
            System.Data.DataSet dsResult = new System.Data.DataSet();
            dsResult.Tables.Add("VetorFields");
            dsResult.Tables.Add("VetorCount");
            dsResult.Tables[0].Columns.Add("attribute");
            dsResult.Tables[1].Columns.Add("count");
            for (int i = 0; i < dsFields.Tables[0].Rows.Count; i++)
            {
                if (dsFields.Tables[0].Rows[i]["attribute"].ToString().IndexOf(".0") >= 0)
                {
                    System.Data.DataRow row = dsResult.Tables[0].NewRow();
                    // Replace removes every ".0", so "a.0.0" gives "a" and "x.05" gives "x5".
                    row[0] = dsFields.Tables[0].Rows[i]["attribute"].ToString().Replace(".0", "");
                    dsResult.Tables[0].Rows.Add(row);
                }
            }
            int count = 0;
            try
            {
                // Counts the dotted names that contain the first base as a substring, and only
                // that base. If there is no base, the first dotted name throws, the catch swallows
                // it and the count stays 0. The finally block still writes the count row.
                for (int i = 0; i < dsFields.Tables[0].Rows.Count; i++)
                {
                    if (dsFields.Tables[0].Rows[i]["attribute"].ToString().IndexOf(".") >= 0 && dsFields.Tables[0].Rows[i]["attribute"].ToString().IndexOf(dsResult.Tables[0].Rows[0][0].ToString()) >= 0)
                    {
                        count = count + 1;
                    }
                }
            }
            catch
            { 
            }
            finally
            { 
                DataRow row = dsResult.Tables[1].NewRow();
                row[0] = count.ToString();
                dsResult.Tables[1].Rows.Add(row);
            }
            
            return dsResult;
        }
        public DataSet GetDataSetGeral(DataSet dsPDF)
        {
            DataSet myDataSetResult = new DataSet();
            // The column is added to the caller's table, which GetDataSetItens then inherits
            // through Clone. Setting check below also writes to the caller's rows, and a second
            // call on the same data set fails on the duplicate column name.
            dsPDF.Tables[0].Columns.Add("check", typeof(bool));
            DataTable myDataTable = dsPDF.Tables[0].Clone();
            for (int i = 0; i < dsPDF.Tables[0].Rows.Count; i++)
            {
                if (dsPDF.Tables[0].Rows[i]["attribute"].ToString().IndexOf(".") < 0)
                {
                    DataRow row = dsPDF.Tables[0].Rows[i];
                    row["check"] = false;
                    myDataTable.ImportRow(row);
                }
            }
            myDataSetResult.Tables.Add(myDataTable.Copy());
            return myDataSetResult;
        }
        public DataSet GetDataSetItens(DataSet dsPDF)
        {
            DataSet myDataSetResult = new DataSet();
            DataTable myDataTable = dsPDF.Tables[0].Clone();
            for (int i = 0; i < dsPDF.Tables[0].Rows.Count; i++)
            {
                // Each group contributes only its ".0" element, stored under the base name, so the
                // item grid shows one row per group.
                if (dsPDF.Tables[0].Rows[i]["attribute"].ToString().IndexOf(".") >= 0 && dsPDF.Tables[0].Rows[i]["attribute"].ToString().IndexOf(".0") >= 0)
                {
                    DataRow row = myDataTable.NewRow();
                    row["attribute"] = dsPDF.Tables[0].Rows[i]["attribute"].ToString().Replace(".0", "");
                    row["specialtype"] = dsPDF.Tables[0].Rows[i]["specialtype"].ToString();
                    row["type"] = dsPDF.Tables[0].Rows[i]["type"].ToString();
                    row["lenght"] = dsPDF.Tables[0].Rows[i]["lenght"].ToString();
                    row["check"] = false;
                    myDataTable.Rows.Add(row);
                }
            }
            myDataSetResult.Tables.Add(myDataTable.Copy());
            return myDataSetResult;
        }
    }
}
