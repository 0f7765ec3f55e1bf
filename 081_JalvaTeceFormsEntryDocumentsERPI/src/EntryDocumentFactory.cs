/*
 * Loads an assembly from a file path, creates an instance of its exported type that derives
 * directly from AbstractEntryDocuments, and caches it per path. Later calls for that path return
 * the same instance, and one static lock covers both the lookup and the load.
 */
using System;
using System.Collections.Generic;
using System.Reflection;


namespace JalvaTec.eForms.EntryDocuments.ERPIntegration
{
    public class EntryDocumentFactory
    {
        #region Private Members

        /// <summary>
        /// Keyed by the exact path string, so two different spellings of one file are cached
        /// separately.
        /// </summary>
        static IDictionary<string, AbstractEntryDocuments> dicEEAbstract = new Dictionary<string, AbstractEntryDocuments>();
        static object lockObject = new object();

        #endregion

        #region Public Methods

        /// <summary>
        /// Get instance of AbstractEntryDocuments class from the assembly at the given path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static AbstractEntryDocuments GetEletroniEntryAbstract(string path)
        {
            AbstractEntryDocuments abstractEntryDocuments = null;

            lock (lockObject)
            {
                if (dicEEAbstract.ContainsKey(path))
                {
                    abstractEntryDocuments = dicEEAbstract[path];
                }

                else
                {
                    Assembly currentAssembly = System.Reflection.Assembly.LoadFrom(path);

                    Type[] currentTypes = currentAssembly.GetExportedTypes();

                    foreach (Type type in currentTypes)
                    {
                        if ( type.BaseType != null )
                        {
                            // Compares the full name of the immediate base type, so only direct
                            // subclasses match and deeper descendants are skipped.
                            if ( type.BaseType.FullName == "JalvaTec.eForms.EntryDocuments.ERPIntegration.AbstractEntryDocuments" )
                            {
                                // Requires a public parameterless constructor. The loop continues
                                // after a match, so if several types match, the last one is cached
                                // and returned.
                                AbstractEntryDocuments abstractInstance = (AbstractEntryDocuments)Activator.CreateInstance(type);

                                dicEEAbstract[path] = abstractInstance;

                                abstractEntryDocuments = abstractInstance;
                            }
                        }
                    }
                    
                }
            }

            // Null when no type matched. Nothing is cached in that case, so the next call loads
            // the assembly again.
            return abstractEntryDocuments;
        }

        #endregion
    }
}
