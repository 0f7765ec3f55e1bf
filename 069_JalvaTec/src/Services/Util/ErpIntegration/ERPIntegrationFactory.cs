/*
 * Loads an ERP integration plug-in from an assembly file and returns one instance of it, cached
 * per path. GetERPInterface takes the first exported type that implements an interface named
 * IERPIntegration. It then checks that this type has a public method whose name and parameter
 * types match an overload declared by the private IERPIntegration contract below. On a match the
 * type is built through its parameterless constructor and stored, so later calls with the same
 * path get the same object. One lock guards the shared cache, and null results are not stored, so
 * a failing path is loaded and checked again on every call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace JalvaTec.Services.Util.ErpIntegration
{
    public class ERPIntegrationFactory
    {
        /// <summary>
        /// Serves only as the reference list of signatures read by reflection; plug-in types are
        /// found by the interface name string, so their own interface only needs the same simple
        /// name.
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
            void CallConnection(long integrationID, string jobKey);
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
            void CallReturnAuditorNFe(string xml, long integrationID);
            void CallReturnAuditorNFe(string xml, long integrationID, string jobKey);
            void CallReturnConsNotClosed(string xml, long integrationID);
            void CallReturnConsNotClosed(string xml, long integrationID, string jobKey);
            void CallReturnBol(string xml, long integrationID);
            void CallReturnBol(string xml, long integrationID, string jobKey);
            void CallReturnRecopi(string xml, long integrationID);
            void CallReturnRecopi(string xml, long integrationID, string jobKey);
            /// <summary>
            /// Unlike the other members, CallReturnPix has no jobKey overload, so a plug-in method
            /// CallReturnPix(string, long, string) finds no pattern to match.
            /// </summary>
            void CallReturnPix(string xml, long integrationID);
        }

        /// <summary>
        /// Keyed by the path string exactly as passed, holding the created plug-in instance; only
        /// successful lookups are added.
        /// </summary>
        private static IDictionary<string, object> dicERPInterfaces = new Dictionary<string, object>();

        private static object lockObject = new object();

        public static object GetERPInterface(string path, string method)
        {
            // The check, the load and the insert all run under this lock, so two threads asking
            // for one path cannot create two instances.
            lock (lockObject)
            {
                if (dicERPInterfaces.ContainsKey(path))
                    return dicERPInterfaces[path];

                Assembly assembly = null;
                try
                {
                    // Any load failure, such as a missing file or an invalid image, is swallowed
                    // and reported to the caller as null.
                    assembly = Assembly.LoadFrom(path);
                }
                catch
                {
                    return null;
                }

                //Pega somente as classes publicas.
                Type[] exportedTypes = assembly.GetExportedTypes();
                // The loop returns from inside its first matching type, so later types
                // implementing the interface are never examined.
                foreach (Type type in exportedTypes)
                {
                    //Verifica se a classe implementa a interface IERPIntegration, se não for ela não será tratada como interface.
                    if (type.GetInterface("IERPIntegration") != null)
                    {
                        // Public methods include inherited ones like ToString; only those named
                        // like the requested method matter below.
                        MethodInfo[] methods = type.GetMethods();

                        //Verifica se a classe possui metodos.
                        IList<MethodInfo> listWhitOutRelection;
                        if (methods != null)
                            listWhitOutRelection = new List<MethodInfo>(methods);
                        else
                            return null;

                        //Pegar todos metodos da interface IERPIntegration.
                        methods = typeof(IERPIntegration).GetMethods();
                        IList<MethodInfo> listOfPattern;
                        if (methods != null)
                            listOfPattern = new List<MethodInfo>(methods);
                        else
                            return null;

                        bool hasMethod = false;
                        bool isEquals = true;

                        //Verifica se a classe possui o método.
                        for (int i = 0; i < listWhitOutRelection.Count; i++)
                        {
                            // Every overload of the requested name in the class is tried against
                            // every pattern overload of the same name, until one pair matches.
                            if (listWhitOutRelection[i].Name == method)
                            {
                                for (int j = 0; j < listOfPattern.Count; j++)
                                {
                                    if (listOfPattern[j].Name == method)
                                    {
                                        IList<ParameterInfo> basedList = new List<ParameterInfo>(listWhitOutRelection[i].GetParameters());
                                        IList<ParameterInfo> patternList = new List<ParameterInfo>(listOfPattern[j].GetParameters());

                                        //Verifica se os parametros são iguais
                                        if (basedList.Count != patternList.Count)
                                            continue;
                                        else
                                        {
                                            isEquals = true;
                                            for (int k = 0; k < basedList.Count; k++)
                                            {
                                                // Parameters are compared by position and exact type
                                                // only; parameter names and the return type are not
                                                // checked.
                                                if (patternList[k].Position != basedList[k].Position || patternList[k].ParameterType != basedList[k].ParameterType)
                                                {
                                                    isEquals = false;
                                                    break;
                                                }
                                            }

                                            if (isEquals)
                                            {
                                                hasMethod = true;
                                                break;
                                            }
                                        }
                                    }   
                                }

                                // Stops the outer search as soon as a pair matches, leaving
                                // hasMethod true.
                                if (hasMethod)
                                    break;
                            }
                        }

                        if (hasMethod)
                        {
                            // The plug-in type needs a public parameterless constructor; the same
                            // object is then shared by all callers of this path.
                            object obj = type.GetConstructor(Type.EmptyTypes).Invoke(null);
                            dicERPInterfaces[path] = obj;
                            return obj;
                        }

                        // A type that implements the interface but lacks a matching method yields
                        // null, and nothing is cached.
                        return null;
                    }
                }
            }
            // Reached when no exported type implements an interface named IERPIntegration.
            return null;
        }
    }
}
