/*
 * Walks an object graph by reflection and sets the string-typed instance fields that reflection
 * reports for each reached object to null, descending into class-typed fields and into the items
 * of ArrayList fields. The public entry point creates a fresh visited list, and the private
 * recursive overload shares it across the whole walk, so each object is handled once and reference
 * cycles end.
 */
using System;
using System.Collections;
using System.Reflection;

namespace JalvaTec.Util
{
    public class ObjectCleaner
    {
        public static void NullifyObject(Type itemType, object obj)
        {
            NullifyObject(itemType, obj, new ArrayList());
        }

        /// <summary>
        /// Compares by reference rather than Equals, so two distinct objects that compare equal are
        /// both cleaned; the scan is linear, so cost grows with the number of objects already
        /// reached.
        /// </summary>
        private static bool IsVisited(ArrayList visited, object obj)
        {
            foreach (object seen in visited)
            {
                if (ReferenceEquals(seen, obj))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A null object returns at once; the result is a side effect on obj and everything
        /// reachable from it.
        /// </summary>
        private static void NullifyObject(Type itemType, object obj, ArrayList visited)
        {
            if (obj != null && !IsVisited(visited, obj))
            {
                // Marking before the fields are walked means a field that points back to obj,
                // directly or through a cycle, stops at the visited check instead of recursing
                // forever.
                visited.Add(obj);
                Assembly objStart = Assembly.GetExecutingAssembly();
                // Fields come from itemType, not from obj's runtime type: the root and class-typed
                // fields use the declared type, while list items use GetType(), so derived-only
                // fields are reached only through lists.
                FieldInfo[] fields = itemType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                foreach (FieldInfo fieldInfo in fields)
                {
                    // The string test must come first because string is also a class and would
                    // otherwise fall into the recursive branch below.
                    if (fieldInfo.FieldType == typeof(System.String))
                    {
                        fieldInfo.SetValue(obj, null);
                    }
                    else if (fieldInfo.FieldType == typeof(System.Collections.ArrayList))
                    {
                        // Reads obj's own list field and cleans each of its items.
                        var dataList = fieldInfo.GetValue(obj) as ArrayList;
                        if (dataList != null)
                        {
                            foreach (object listItem in dataList)
                            {
                                if (listItem != null)
                                    NullifyObject(listItem.GetType(), listItem, visited);
                            }
                        }
                        dataList = null;
                    }
                    else if (fieldInfo.FieldType.IsClass)
                    {
                        // Recurses into class-typed field values; objects already visited are
                        // skipped.
                        var item = fieldInfo.GetValue(obj);
                        // The field itself is left pointing at its object; only that object's own
                        // string fields get cleared.
                        NullifyObject(fieldInfo.FieldType, item, visited);
                        item = null;
                    }
                }
                objStart = null;
                fields = null;
            }
        }

    }
}
