using JalvaTec.Security;
using System.Configuration;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Classe que le as configurações do WinTA.Exe.Config
    /// </summary>
    public class SelderixReg
    {
        private static readonly string rConnectionString = "ConnectionString";
        private static readonly string rUserID = "UserID";
        private static readonly string rLinkedServer = "LinkedServer";
        private static readonly string rTableCold2 = "TableCold2";
        private static readonly string rConnectionString2 = "ConnectionString2";

        /// <summary>
        /// All values are read once, when the type is first used. The stored ConnectionString stays
        /// encrypted and is decrypted again on every read of the property.
        /// </summary>
        private static string _ConnectionString = ConfigurationManager.AppSettings[rConnectionString];
        private static string _UserID = ConfigurationManager.AppSettings[rUserID];
        private static string _LinkedServer = ConfigurationManager.AppSettings[rLinkedServer];
        private static string _TableCold2 = ConfigurationManager.AppSettings[rTableCold2];
        private static string _ConnectionString2 = ConfigurationManager.AppSettings[rConnectionString2];
        private static SelderixReg _instance = null;

        /// <summary>
        /// Atributo da String de Conexão
        /// </summary>
        public string ConnectionString => Cryptography.Decrypt(Cryptography.DefaultKey, _ConnectionString);
        /// <summary>
        /// Atributo do id do usuário
        /// </summary>
        public string UserID => _UserID;
        /// <summary>
        /// Atributo do nome do Linked Server
        /// </summary>
        public string LinkedServer => _LinkedServer;
        /// <summary>
        /// Atributo do nome da Tabela Cold 2
        /// </summary>
        public string TableCold2 => _TableCold2;
        /// <summary>
        /// Atributo da segunda string de conexão
        /// </summary>
        public string ConnectionString2 => _ConnectionString2;

        /// <summary>
        /// Singleton de acesso
        /// </summary>
        public static SelderixReg Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SelderixReg();
                }

                return _instance;
            }
        }

        /// <summary>
        /// ConnectionString2 is decrypted once, at type load. If decryption fails, the raw value
        /// stays, so the property then returns the text exactly as configured.
        /// </summary>
        static SelderixReg()
        {
            try
            {
                _ConnectionString2 = Cryptography.Decrypt(Cryptography.DefaultKey, _ConnectionString2);
            }
            catch { /*Ao passar configuração INICIAL, não está criptografado...*/ }
        }

        /// <summary>
        /// Construtor da classe SelderixReg
        /// </summary>
        public SelderixReg()
        {
        }
    }
}
