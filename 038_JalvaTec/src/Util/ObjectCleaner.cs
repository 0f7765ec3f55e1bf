using System;
using System.Collections;
using System.Reflection;

namespace JalvaTec.Util
{
    public class ObjectCleaner
    {
        /// <summary>
        /// Walks every instance field of itemType, public and non-public, and nulls string fields
        /// on obj; a null obj does nothing.
        /// </summary>
        public static void NullifyObject(Type itemType, object obj)
        {
            if (obj != null)
            {
                Assembly objStart = Assembly.GetExecutingAssembly();
                FieldInfo[] fields = itemType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                foreach (FieldInfo fieldInfo in fields)
                {
                    if (fieldInfo.FieldType == typeof(System.String))
                    {
                        fieldInfo.SetValue(obj, null);
                    }
                    else if (fieldInfo.FieldType == typeof(System.Collections.ArrayList))
                    {
                        // Creates an instance named after the field from this assembly; obj's own
                        // list field is not read or changed.
                        var dataList = objStart.CreateInstance(fieldInfo.Name);
                        NullifyObject(dataList.GetType(), dataList);
                        dataList = null;
                    }
                    else if (fieldInfo.FieldType.IsClass)
                    {
                        // Recurses into class-typed field values; an object graph with a cycle
                        // recurses without end.
                        var item = fieldInfo.GetValue(obj);
                        NullifyObject(fieldInfo.FieldType, item);
                        item = null;
                    }
                }
                objStart = null;
                fields = null;
            }
        }

    }
}
