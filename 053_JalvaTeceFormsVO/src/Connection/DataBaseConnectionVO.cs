/*
 * Describes one named database connection: provider, connection string and extra information.
 * ConnectionStringForVisualize is left out of XML and is recomputed on every read from
 * MaskPassword, which returns the connection string with the password value replaced by the same
 * number of asterisks.
 */
using JalvaTec.Core.DAL;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.Connection
{
    public class DataBaseConnectionVO
    {
        public string Name { get; set; }

        public DBProviders Provider { get; set; }

        public string ConnectionString { get; set; }

        [XmlIgnore]
        public string ConnectionStringForVisualize
        {
            get 
            {
                return MaskPassword();
            }
        }

        private string MaskPassword()
        {
            // Informix strings hold the password after "Pwd=" and every other provider after
            // "Password="; IndexOf matches the tag case-sensitively.
            string passwordTag = this.Provider == DBProviders.Informix ? "Pwd=" : "Password=";

            if (string.IsNullOrEmpty(this.ConnectionString))
                return string.Empty;

            if (ConnectionString.IndexOf(passwordTag) < 0)
                return this.ConnectionString;

            // Skips the tag itself, 4 characters for "Pwd=" and 9 for "Password=". For
            // "Server=x;Password=abc;" the tag is found at 9, so the password starts at 18.
            int beginIndex = (this.Provider == DBProviders.Informix ? 4 : 9) + ConnectionString.IndexOf(passwordTag);

            // For Informix the password runs to the end of the string; otherwise it stops at the
            // next semicolon, or at the end when none follows.
            int finalIndex = this.Provider == DBProviders.Informix ? ConnectionString.Length : ConnectionString.IndexOf(";", beginIndex);

            if (finalIndex < 0)
                finalIndex = ConnectionString.Length;

            string passwordMask = string.Empty;

            string password = string.IsNullOrEmpty(this.ConnectionString) ? string.Empty : this.ConnectionString.Substring(beginIndex, finalIndex - beginIndex);

            for (int i = 0; i < password.Length; i++)
                passwordMask += "*";


            // Replaces tag plus password with tag plus mask, so the example becomes
            // "Server=x;Password=***;".
            return string.IsNullOrEmpty(this.ConnectionString) ? string.Empty : this.ConnectionString.Replace(passwordTag + password, passwordTag + passwordMask);            
        }

        public string ExtraInformation { get; set; }
    }        
}
