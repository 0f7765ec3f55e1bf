/*
 * One form from the data file, holding either XML register markup or a base64 PDF, plus PJL header
 * and footer text. GetRegistersTable wraps Registers and the register part of AutomaticFields in
 * an XMLDataFile root and loads the result through DataSet.ReadXml. The "register" table it
 * returns is the input FDF expects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.FDF
{
    public class Formularys
    {
        public virtual string Name { get; set; }
        public virtual string AutomaticFields { get; set; }
        public virtual string Registers { get; set; }
        public virtual string PdfBase64 { get; set; }
        public virtual string GroupFileName { get; set; }

        public virtual string PjlHeaderData { get; set; }

        public virtual string PjlFooterData { get; set; }

        public virtual FormularyContentTypeEnum ContentType { get; set; }

        public virtual bool PrintSeparately
        {
            get { return NotEmptyNullOrWhiteSpace(PjlHeaderData) || NotEmptyNullOrWhiteSpace(PjlFooterData); }
        }

        /// <summary>
        /// Only spaces are removed, so a string holding just a tab or newline still counts as not
        /// empty; null gives false.
        /// </summary>
        public static bool NotEmptyNullOrWhiteSpace(String value)
        {
            value = value?.Replace(" ", String.Empty);
            return !String.IsNullOrEmpty(value);
        }

        public virtual DataTable GetRegistersTable()
        {
            string data = BuildXmlDataWithRegisters();

            DataSet dataSet = new DataSet();

            byte[] bytes = Encoding.UTF8.GetBytes(data);

            dataSet.ReadXml(new MemoryStream(bytes));

            // Null when the data contains no register element.
            DataTable registers = dataSet.Tables["register"];

            return registers;
        }

        public virtual string BuildXmlDataWithRegisters()
        {
            string autoFields = GetRegisterFromAutomaticFields();

            string data = @"<?xml version=""1.0"" encoding=""utf-8""?><XMLDataFile>"
                          + Registers
                          + autoFields
                          + "</XMLDataFile>";

            return data;
        }

        public virtual string GetRegisterFromAutomaticFields()
        {
            string autoFields = string.Empty;

            if (NotEmptyNullOrWhiteSpace(AutomaticFields))
            {
                // Drops everything before the first "<register>", so
                // "<AutomaticFields><register>..." becomes "<register>..."; without one, nothing
                // is added.
                int index = AutomaticFields.IndexOf("<register>");

                if (index != -1)
                    autoFields = AutomaticFields.Remove(0, index);
            }

            return autoFields;
        }
    }
}
