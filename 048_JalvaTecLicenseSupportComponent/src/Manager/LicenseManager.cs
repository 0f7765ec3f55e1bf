/*
 * Gives callers one shared manager whose license operations each forward unchanged to a support
 * component controller. Every read of Instance first prepares the database context named
 * "LicenseContext". When the context does not exist it is created from the connection string and
 * provider read from the registry; otherwise SetContext is called on it. Only then is the instance
 * returned, built lazily under a lock on first use.
 */
using JalvaTec.License.Core.DAL;

using JalvaTec.License.SupportComponent.Controller;

using JalvaTec.License.Util;

using JalvaTec.License.Util.Util;

using JalvaTec.License.VO;

using JalvaTec.License.VO.Enum;

using System;



namespace JalvaTec.License.SupportComponent.Manager

{

	public class LicenseManager : ILicense

	{

		private readonly ISupportComponentController _componentController;



		public static LicenseManager Instance

		{

			get

			{

				// This check runs on every access, not only the first; constructing a
				// LicenseManager directly skips it.
				if (!DataBaseContextManager.ExistContext("LicenseContext"))

				{

					string connectionString = RegistryUtil.GetConnectionString();

					var provider = (DBProviders)RegistryUtil.GetProvider();

					DataBaseContextManager.Instance.CreateContext("LicenseContext", connectionString, provider, true);

				}

				else

				{

					DataBaseContextManager.Instance.SetContext("LicenseContext", true);

				}



				lock (_lock)

				{

					return _intance ?? (_intance = new LicenseManager());

				}

			}



			// Assigning here makes later reads of Instance return this value instead of building a
			// new one.
			internal set

			{

				_intance = value;

			}

		}



		public LicenseManager()

		{

			_componentController = new SupportComponentControllerImpl();

		}



		public ActivateLicenseStatusEnum Load(string licenseXml)

		{

			return _componentController.Load(licenseXml);

		}



		public ActivateLicenseStatusEnum ActivateLicense()

		{

			return _componentController.ActivateLicense();

		}



		public int ValidateCnpj(string cnpj, ProductCode productCode, DateTime date)

		{

			return _componentController.ValidateCnpj(cnpj, productCode, date);

		}



		public string[] GetCnpjList(ProductCode productCode)

		{

			return _componentController.GetCnpjList(productCode);

		}



		public string[] GetValidCnpjList(ProductCode productCode)

		{

			return _componentController.GetValidCnpjList(productCode);

		}



		public string GetGraceTime()

		{

			return _componentController.GetGraceTime();

		}



		public LicenseDetailsVO GetLicenseDetails()

		{

			return _componentController.GetLicenseDetails();

		}



		private static object _lock = new object();



		private static LicenseManager _intance;

	}

}
