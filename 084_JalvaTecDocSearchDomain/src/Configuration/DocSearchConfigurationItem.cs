using System;
using System.Linq;
using System.Xml.Serialization;
using JalvaTec.Util;
using JalvaTec.Security;

namespace JalvaTec.DocSearch.Domain.Configuration
{
    public class DocSearchConfigurationItem
    {
        [XmlAttribute("tableName")]
        public string TableName { get; set; }

        [XmlAttribute("executionTime")]
        public int ExecutionTime { get; set; }

        /// <summary>
        /// Pega a String de conexão do Banco de dados
        /// </summary>
        [XmlElement("ConnectionString")]
        public string ConnectionString { get; set; }

        /// <summary>
        /// Pega a String de conexão Descriptografada da propriedade "ConnectionString"
        /// </summary>
        [XmlIgnore]
        public string DecryptConnectionString {
            // Any failure to decrypt returns the stored text unchanged, so a plain-text connection
            // string works as well as an encrypted one.
            get {
                try {
                    return Cryptography.Decrypt(Cryptography.DefaultKey, this.ConnectionString);
                } catch (Exception) {
                    return this.ConnectionString;
                }
            }
        }

        /// <summary>
        /// Pega o Provedor de Dados
        /// </summary>
        [XmlElement("Provider")]
        public int Provider { get; set; }

        /// <summary>
        /// Pega a Assembly com o Type a ser carregada
        /// </summary>
        [XmlElement("Assembly")]
        public string Assembly { get; set; }

        /// <summary>
        /// Caminho da .dll
        /// </summary>
        [XmlIgnore]
        public string AssemblyName {
            // The part before the first ';' of Assembly. With no ';', this and TypeName both
            // return the whole value. A null Assembly throws.
            get {
                string[] properties = this.Assembly.Split(';');
                return properties.First();
            }
        }

        /// <summary>
        /// O Nome da classe (Type)
        /// </summary>
        [XmlIgnore]
        public string TypeName {
            // The part after the last ';', so "a.dll;Ns.Type" gives "Ns.Type".
            get {
                string[] properties = this.Assembly.Split(';');
                return properties.Last();
            }
        }

        [XmlElement("SupportedType")]
        public string SupportedType { get; set; }
        
        /// <summary>
        /// Items are keyed by TableName alone, matching Equals. A null TableName throws here.
        /// </summary>
        public override int GetHashCode() {
            return this.TableName.GetHashCode();
        }

        /// <summary>
        /// Two entries for the same table count as equal even if their other settings differ.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is DocSearchConfigurationItem)
            {
                var target = (DocSearchConfigurationItem)obj;
                return this.TableName == target.TableName;
            }
            return false;
        }
    }
}
