/*
 * Reads XML data files into data sets and builds the server XML for a template from a data set.
 * CreateXMLServer writes only the root element, named after the first table and carrying its first
 * cell as an attribute. InsertRegisterInXMLForm then appends one "register" element per field row
 * under that root. Rows whose attribute matches a repeated-group base are expanded into numbered
 * registers, using the count from DocumentField.GetVetorFields.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Text;
using System.Xml.Serialization;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public class XMLMapper
    {
        /// <summary>
        /// Returns an empty data set when the file is missing, so callers that index Tables[1] need
        /// the file to exist.
        /// </summary>
        public DataSet GetData(string FilePath)
        {
            DataSet dsResult = new DataSet();
            if (File.Exists(FilePath))
            {
                FileStream fsXmlDataType = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                dsResult.ReadXml(fsXmlDataType);
                fsXmlDataType.Close();
            }
            return dsResult;
        }
        public string CreateXMLServer(DataSet dsData)
        {
            // For a first table T whose first column Id holds 0, the result is the declaration
            // followed by <T Id='0'></T>. Further rows and columns are ignored.
            StringBuilder xml = new StringBuilder("<?xml version='1.0' encoding='ISO-8859-1'?>");
            xml.Append("<" + dsData.Tables[0].TableName + " " + dsData.Tables[0].Columns[0].ColumnName + "=");
            xml.Append("'" + dsData.Tables[0].Rows[0][0].ToString() + "'>");

            xml.Append("</" + dsData.Tables[0].TableName + ">");

            return xml.ToString();
        }

        /// <summary>
        /// Expects dsRegister table 1 to have at least six columns and dsVet to hold the base table
        /// and count table from GetVetorFields. Any exception, including a missing root element,
        /// makes the method return an empty string.
        /// </summary>
        public string InsertRegisterInXMLForm(DataSet dsRegister, DataSet dsVet, string xml)
        {
            try
            {
                XmlDocument xdocument = new XmlDocument();
                xdocument.InnerXml = xml;

                // Registers go under the first element whose tag matches dsRegister's first table
                // name, which is the root CreateXMLServer built from the same data set.
                XmlNodeList Xlist = xdocument.GetElementsByTagName(dsRegister.Tables[0].TableName);

                foreach (DataRow dr in dsRegister.Tables[1].Rows)
                {
                    bool TestEvidence = false;
                    // Marks the row as a group base when its attribute exactly equals any base
                    // name.
                    for(int i = 0; i < dsVet.Tables[0].Rows.Count; i++)
                    {
                        if (dsVet.Tables[0].Rows[i][0].ToString() == dr["attribute"].ToString())
                        {
                            TestEvidence = true;
                        }
                    }
                    if (!TestEvidence)
                    {
                        XmlNode xn;
                        XmlNode newdNode = xdocument.CreateNode(XmlNodeType.Element, "register", "");
                        // Each new register goes after the root's current last child, so registers
                        // keep the row order of table 1.
                        newdNode = Xlist[0].InsertAfter(newdNode, Xlist[0].ChildNodes[Xlist[0].ChildNodes.Count - 1]);
                        XmlNode root = newdNode;
                        XmlNode xroot = root;
                        xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[0].ColumnName, "");
                        // The first child goes in first, and each later child is inserted right
                        // after that first child. The final order is therefore column 0 followed
                        // by columns 5, 4, 3, 2, 1.
                        root = root.InsertAfter(xn, root.ChildNodes[0]);
                        root.InnerText = dr[dsRegister.Tables[1].Columns[0].ColumnName].ToString();
                        xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[1].ColumnName, "");
                        root = xroot.InsertAfter(xn, xroot.ChildNodes[0]);
                        root.InnerText = dr[dsRegister.Tables[1].Columns[1].ColumnName].ToString();
                        xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[2].ColumnName, "");
                        root = xroot.InsertAfter(xn, xroot.ChildNodes[0]);
                        root.InnerText = dr[dsRegister.Tables[1].Columns[2].ColumnName].ToString();
                        xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[3].ColumnName, "");
                        root = xroot.InsertAfter(xn, xroot.ChildNodes[0]);
                        root.InnerText = dr[dsRegister.Tables[1].Columns[3].ColumnName].ToString();
                        xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[4].ColumnName, "");
                        root = xroot.InsertAfter(xn, xroot.ChildNodes[0]);
                        root.InnerText = dr[dsRegister.Tables[1].Columns[4].ColumnName].ToString();
                        xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[5].ColumnName, "");
                        root = xroot.InsertAfter(xn, xroot.ChildNodes[0]);
                        root.InnerText = dr[dsRegister.Tables[1].Columns[5].ColumnName].ToString();
                    }
                    else
                    {
                        // Writes count registers for the base, with the index appended to the
                        // attribute: base "item" with count 3 gives "item.0", "item.1", "item.2".
                        // These registers hold columns 0 to 4 only, in the order 0, 4, 3, 2, 1.
                        for (int i=0; i < Int32.Parse(dsVet.Tables[1].Rows[0][0].ToString()); i++)
                        {
                            XmlNode xn;
                            XmlNode newdNode = xdocument.CreateNode(XmlNodeType.Element, "register", "");
                            newdNode = Xlist[0].InsertAfter(newdNode, Xlist[0].ChildNodes[Xlist[0].ChildNodes.Count - 1]);
                            XmlNode root = newdNode;
                            XmlNode xroot = root;
                            xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[0].ColumnName, "");
                            root = root.InsertAfter(xn, root.ChildNodes[0]);
                            root.InnerText = dr[dsRegister.Tables[1].Columns[0].ColumnName].ToString()+"."+i.ToString();
                            xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[1].ColumnName, "");
                            root = xroot.InsertAfter(xn, xroot.ChildNodes[0]);
                            root.InnerText = dr[dsRegister.Tables[1].Columns[1].ColumnName].ToString();
                            xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[2].ColumnName, "");
                            root = xroot.InsertAfter(xn, xroot.ChildNodes[0]);
                            root.InnerText = dr[dsRegister.Tables[1].Columns[2].ColumnName].ToString();
                            xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[3].ColumnName, "");
                            root = xroot.InsertAfter(xn, xroot.ChildNodes[0]);
                            root.InnerText = dr[dsRegister.Tables[1].Columns[3].ColumnName].ToString();
                            xn = xdocument.CreateNode(XmlNodeType.Element, dsRegister.Tables[1].Columns[4].ColumnName, "");
                            root = xroot.InsertAfter(xn, xroot.ChildNodes[0]);
                            root.InnerText = dr[dsRegister.Tables[1].Columns[4].ColumnName].ToString();
                        }
                    }
                }
                return xdocument.InnerXml;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
