using JalvaTec.Security;
using System;

using Microsoft.Win32;
using JalvaTec.Core.Service;
using JalvaTec.Services.Util;
using JalvaTec.Util;


namespace JalvaTec.Services.Business.Licence
{
    //Responsavel por fazer todas as validações de licença do eforms
	public class LicenceServiceImpl : ILicenceService, IBusinessService
    {
		private static readonly string EncriptDecriptKey = "<LICENSE_ENCRYPTION_KEY>";
		/// <summary>
		/// Name of the subkey under Licenses that holds the "data" value. HasKey and GetVirtualKey
		/// both depend on it.
		/// </summary>
		private static readonly string MasterKey = "229CB276-45E5-6794-A521-5AE8D259D611";
		private static readonly string VirtualRootKey = "Licenses";

        //Master{0};{1};{2};{3};{4};{5}
		private static readonly string MasterKeyEncoding = "{0};{1};{2};{3};{4};{5}";

		/// <summary>
		/// These fields hold the last decoded licence and are overwritten by every decode on this
		/// instance.
		/// </summary>
		private string _server;
		private DateTime _date;
		private int _days;
		private string _customer;
		private int _kind;
		private int _numberLicenses;

        #region Cria uma Licença demonstração de 30 dias.
        /// <summary>
        /// Writes a 30-day licence bound to this machine's name, but only when no Master subkey
        /// exists. An existing licence is never overwritten here.
        /// </summary>
        public void CreateLicense()
		{
            //Só cria se a licença ainda não existir.
            if (!HasKey())
            {
                //Cria a chave raiz de licença no Registry
                //Root keys como 'HKEY_CURRENT_USER' or 'HKEY_LOCAL_MACHINE'. 

                RegistryKey rKey = GetVirtualKey();

                //Inicializa variáveis de instância para obter a CHAVE DE LICENÇA já com encriptação.
                this._server = Environment.MachineName;
                // Kind 3 is the only kind for which CheckLicense counts remaining days.
                this._kind = 3;
                this._numberLicenses = 0;
                this._date = DateTime.Today.Date;
                this._days = 30;
                this._customer = "Empresa Demonstracao Ltda";

                string key = MountKey();

                // Set the Value
                rKey.SetValue("data", key);
            }
		}

        /// <summary>
        /// Método que consulta as chaves de licença no Registry.
        /// </summary>
        /// <returns></returns>
        private RegistryKey GetVirtualKey()
        {
            //Abre a chave de licença LICENSES no Registro.
            RegistryKey licKey = Registry.ClassesRoot.OpenSubKey(VirtualRootKey, true);
            //Lê da pasta de licença (licKey) a chave master(MasterKey).
            RegistryKey rKey = licKey.CreateSubKey(MasterKey);

            // CreateSubKey opens the subkey if it exists and creates it otherwise. The root is
            // opened writable because RecalculateDays writes back through this key.
            return rKey;
        }

        /// <summary>
        /// Método para inserir uma chave de licença.
        /// </summary>
        /// <param name="key"></param>
        public void InsertLicense(string key)
        {
            RegistryKey rKey = GetVirtualKey();
            rKey.SetValue("data", key);
        }
        #endregion

        /// <summary>
        /// Verifica se a licença está válida para este eForms.
        /// </summary>
        ///<exceptions>
        ///LicenseException
        ///</exceptions>
        public void CheckLicense()
        {
            RegistryKey rKey = GetVirtualKey();
            // The "data" value must exist, otherwise ToString is called on null.
            string key = rKey.GetValue("data").ToString();

            //Lê as variáveis de instância das chaves de licença.
            BreakKeyMembers(key);

            //Verifica Licença 
            //_server é o servidor da licença e Environment.MachineName é o PC 
            if (!this._server.Equals(Environment.MachineName))
                throw new LicenseException("O nome do servidor não corresponde ao nome do servidor na Licença.");

            // Only kind 3 can expire. From 6 down to 0 remaining days it warns with days+1 (0
            // gives "1 dia"). From -1 to -15 it reports expiry by -days days. Below -15 it throws
            // a plain Exception with no message.
            if (this._kind == 3 && this._days < 7)
            {
                if (this._days < -15)
                    throw new Exception();

                if (this._days < 0)
                    throw new LicenseException("Sua licença expirou há " + (0 - this._days) + " dia(s). Entre em contato com a JalvaTec pelo telefone 000 0000-0000.");

                throw new LicenseException("Sua licença expira em " + (this._days + 1) + " dia(s). Entre em contato com a JalvaTec pelo telefone 000 0000-0000.");
            }
                
        }

        #region Monta a chave de licensa MasterKey para encriptação.
        /// <summary>
        /// Fields are joined with ';' in the order server, kind, numberLicenses, days, date,
        /// customer, then encrypted. The date has no zero padding (month 3 is written as 3). A ';'
        /// inside server or customer would shift the fields read back.
        /// </summary>
        private string MountKey()
		{
			string server	    = this._server;
			string kind	        = this._kind.ToString();
			string numberLicenses = this._numberLicenses.ToString();
			string days			= this._days.ToString();
			string date			= string.Format("{0}/{1}/{2}", this._date.Year, this._date.Month, this._date.Day);
			string customer		= this._customer;

            //Monta a chave de licensa MasterKey, lembrando que cada TAG separa com ";" ponto e vírgula.
            //MasterKeyEncoding ="{0};{1};{2};{3};{4};{5}";
            //SERVER, KIND, NUMBERLICENSES, DAYS, DATA e CUSTOMER
			string rawKey = string.Format(MasterKeyEncoding
										, server
										, kind
                                        , numberLicenses
										, days
										, date
										, customer);

            //Encripta a chave MASTERKEY para uso da chave de Licença .
            string returnValue = Cryptography.Encrypt(EncriptDecriptKey, rawKey);

            return returnValue;
		}

        /// <summary>
        /// Metódo para decriptar uma chave de Licença e retornar em váriáveis de instância da classe.
        /// </summary>
        /// <param name="key">Chave de Licença a ser DECRIPTADA.</param>
		private void BreakKeyMembers(string key)
		{
			string decrypted = Cryptography.Decrypt(EncriptDecriptKey, key);
			// Fields are read by position, so the order must match MountKey. Fewer than six tokens
			// throws IndexOutOfRangeException.
			string[] tokens = decrypted.Split(';');

            //Atribuí para as variáveis de instâncias os valores da chave de licença.
			this._server = tokens[0];
			this._kind = int.Parse(tokens[1]);
			this._numberLicenses = int.Parse(tokens[2]);
			this._days = int.Parse(tokens[3]);

            //Monta data instanceDate
            string[] splitDate = tokens[4].Split('/');
			int year = int.Parse(splitDate[0]);
			int month = int.Parse(splitDate[1]);
			int day = int.Parse(splitDate[2]);

            //Finaliza chave de Licença.
			this._date = new DateTime(year, month, day);

			// A stored date later than now is rejected with a plain Exception.
			if (DateTime.Now.CompareTo(this._date) < 0)
                throw new Exception();
            
			this._customer = tokens[5];

            // Every decode also rewrites the registry value through RecalculateDays.
            RecalculateDays();
        }
        #endregion

        /// <summary>
        /// Indica se existe a chave de licença Master no registro.
        /// </summary>
        /// <returns></returns>
        public bool HasKey()
		{
            // The Licenses key must exist under HKEY_CLASSES_ROOT. Only the Master subkey may be
            // absent.
            RegistryKey licKey = Registry.ClassesRoot.OpenSubKey(VirtualRootKey, false);
            RegistryKey rKey = licKey.OpenSubKey(MasterKey);

			return (rKey != null);
		}

		public void ReloadLicenseInMemory()
		{
            RegistryKey rKey = GetVirtualKey();
            string key = rKey.GetValue("data").ToString();

            //Lê as variáveis de instância das chaves de licença.
            BreakKeyMembers(key);
		}

        /// <summary>
        /// Recalcula os dias a partir da última chave de Licença do Registry.
        /// </summary>
		public void RecalculateDays()
		{
			// Whole days since the stored date are subtracted and the date moves to today. For
			// example, a date 3 days back with 30 days left gives 27. A second check on the same
			// day subtracts 0.
			TimeSpan timeSpan = this._date.Subtract(DateTime.Today);
			int difference = Math.Abs(timeSpan.Days);

			this._days -= difference;
			this._date = DateTime.Today;

			string key = MountKey();
            InsertLicense(key);
		}

        public string LicenseKey
        {
            get
            {
                // Returns the encrypted value as stored, without decoding it.
                if (HasKey())
                    return GetVirtualKey().GetValue("data").ToString();
                else return string.Empty;
            }
        }

        public string LicenseCompanyName
        {
            get
            {
                if (HasKey())
                {
                    // Reading the name decodes the key, so it also rewrites the registry and can
                    // throw like CheckLicense's decode.
                    ReloadLicenseInMemory();
                    return this._customer;
                }
                else
                    return "Empresa Demonstração Ltda";
            }
        }
	}
}
