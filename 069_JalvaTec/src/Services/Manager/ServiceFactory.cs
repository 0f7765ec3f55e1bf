using JalvaTec.Services.Business;

namespace JalvaTec.Services.Manager
{
    /// <summary>
    /// A classe referente a fabrica de serviços de negócio do sistema.
    /// </summary>
    public class ServiceFactory
    {
        /// <summary>
        /// Obtem ou define a fabrica de conector de serviços.
        /// </summary>
        private ConnectorServiceFactory _Factory;

        /// <summary>
        /// A instancia atual.
        /// </summary>
        private static ServiceFactory _Instance;

        /// <summary>
        /// Obtem ou define a fabrica de conector de serviços.
        /// </summary>
        public ConnectorServiceFactory Factory 
        {
            get { return _Factory; }
            set { _Factory = value; }
        }

        /// <summary>
        /// Construtor privado da fabrica de serviços de negócio do sistema.
        /// </summary>
        private ServiceFactory()
        {
            // Takes the shared connector factory instance, so every business service is reached
            // through the same connector.
            Factory = ConnectorServiceFactory.Instance;
        }

        /// <summary>
        /// Obtem a instancia atual.
        /// </summary>
        public static ServiceFactory Instance
        {
            get
            {
                // Created on first access; later calls return the same object.
                if (_Instance == null)
                {
                    _Instance = new ServiceFactory();
                }
                return _Instance;
            }
        }
    }
}
