/*
 * Loads an ERP integration plugin from an assembly path through reflection and keeps one instance
 * per path. Under a static lock it returns a cached instance if there is one. Otherwise it loads
 * the assembly and takes the first exported type that implements an interface named
 * IERPIntegration. That type must have a public method with the requested name whose parameter
 * types and positions match an overload of the private IERPIntegration interface. On a match the
 * type is built with its parameterless constructor, cached and returned; otherwise the result is
 * null.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Impl.Factories
{
	/// <summary>
	/// Interface responsável por fornecer interfaces de ERP
	/// </summary>
	public class ERPIntegrationFactory
	{
		/// <summary>
		/// Keyed by assembly path only, so a later call with the same path returns the cached
		/// instance whichever method name it asks for. Null results are never stored, so a path
		/// that failed is loaded again on the next call.
		/// </summary>
		static IDictionary<string, object> dicERPInterfaces = new Dictionary<string, object>();
		static object lockObject = new object();

		/// <summary>
		/// Serves only as the reference list of method signatures; the plugin's own interface is
		/// matched by its simple name, not by this type.
		/// </summary>
		private interface IERPIntegration
		{
			void CallReturnSend(string xml, long integrationID);
			void CallReturnSend(string xml, long integrationID, string jobKey);
			void CallReturnCancel(string xml, long integrationID);
			void CallReturnCancel(string xml, long integrationID, string jobKey);
			void CallReturnInut(string xml, long integrationID);
			void CallReturnInut(string xml, long integrationID, string jobKey);
			void CallAbort(string key, long integrationID);
			void CallAbort(string key, long integrationID, string jobKey);
			void CallConnection(long integrationID);
			void CallPrint(string key, bool printed, int tpImp, int tpOp, long integrationID);
			void CallPrint(string key, bool printed, int tpImp, int tpOp, long integrationID, string jobKey);
			void CallReturnDPEC(string xml, long integrationID);
			void CallReturnDPEC(string xml, long integrationID, string jobKey);
			void CallReturnEPEC(string xml, long integrationID);
			void CallReturnEPEC(string xml, long integrationID, string jobKey);
			void CallReturnError(string txt, long integrationID);
			void CallReturnError(string txt, long integrationID, string jobKey);
			void CallSubstitute(string xml, long integrationID);
			void CallSubstitute(string xml, long integrationID, string jobKey);
			void CallReturnEvent(string xml, long integrationID);
			void CallReturnEvent(string xml, long integrationID, string jobKey);
			void CallReturnProcEvent(string xml, long integrationID);
			void CallReturnProcEvent(string xml, long integrationID, string jobKey);
			void CallReturnRejectionADe(string xml, long integrationID);
			void CallReturnRejectionADe(string xml, long integrationID, string jobKey);
		}

		public static object GetERPInterface(string path, string method)
		{
			lock (lockObject)
			{
				if (dicERPInterfaces.ContainsKey(path))
					return dicERPInterfaces[path];

				// Carrega o assembly a partir do caminho
				System.Reflection.Assembly assembly = null;
				try
				{
					// Any load failure is swallowed and reported as null.
					assembly = System.Reflection.Assembly.LoadFrom(path);
				}
				catch
				{
					return null;
				}

				// Pega os tipos exportados pelo assembly
				// O tipo esperado deve implementar a interface IERPIntegration
				Type[] types = assembly.GetExportedTypes();

				// Only the first type implementing the interface is examined: its check ends the
				// method with either the instance or null.
				foreach (var type in types)
				{
					// Verifica se o tipo implementa a interface
					if (type.GetInterface("IERPIntegration") != null)
					{
						// Lista os métodos do tipo
						System.Reflection.MethodInfo[] mi = type.GetMethods();
						IList<System.Reflection.MethodInfo> methodsInfo = null;
						if (mi != null)
							methodsInfo = new List<System.Reflection.MethodInfo>(mi);
						else
							return null;

						mi = typeof(IERPIntegration).GetMethods();
						IList<System.Reflection.MethodInfo> methodsInfoType = null;
						if (mi != null)
							methodsInfoType = new List<System.Reflection.MethodInfo>(mi);
						else
							return null;

						bool exists = false;
						bool equals = true;
						// Procura pelo método desejado
						for (int x = 0; x < methodsInfo.Count; x++)
						{
							if (methodsInfo[x].Name == method)
							{
								for (int y = 0; y < methodsInfoType.Count; y++)
								{
									if (methodsInfoType[y].Name == method)
									{
										IList<System.Reflection.ParameterInfo> methodsParams = new List<System.Reflection.ParameterInfo>(methodsInfo[x].GetParameters());
										IList<System.Reflection.ParameterInfo> methodsTypeParams = new List<System.Reflection.ParameterInfo>(methodsInfoType[y].GetParameters());

										// continue moves on to the next interface overload, so
										// overloads sharing a name are tried in turn. For a
										// five-parameter CallPrint, the six-parameter overload is
										// skipped by this count check and the five-parameter one
										// is compared.
										if (methodsParams.Count != methodsTypeParams.Count)
											continue;

										equals = true;
										for (int z = 0; z < methodsParams.Count; z++)
										{
											// Only position and parameter type are compared;
											// parameter names and return types are not.
											if (methodsTypeParams[z].Position != methodsParams[z].Position || methodsTypeParams[z].ParameterType != methodsParams[z].ParameterType)
											{
												equals = false;
												break;
											}
										}

										if (equals)
										{
											exists = true;
											break;
										}
									}
								}

								if (exists)
									break;
							}
						}

						// Se encontrar o método, invoca o método a partir do modelo padrão no .NET usando o System.Reflection
						if (exists)
						{
							object eRPInterface = type.GetConstructor(Type.EmptyTypes).Invoke(null);

							dicERPInterfaces[path] = eRPInterface;
							return eRPInterface;
						}
						else
							return null;
					}
				}
			}

			return null;
		}
	}
}
