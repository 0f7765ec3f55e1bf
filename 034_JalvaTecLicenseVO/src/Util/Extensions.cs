using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;
using System.IO;
using System.Xml.Serialization;

namespace JalvaTec.License.VO.Util
{
    public static class Extensions
    {
        /// <summary>
        /// Converts a string value to a boolean value
        /// </summary>
        /// <param name="str">String value</param>
        /// <returns>A boolean value based on the string parameter.</returns>
        public static bool ToBoolean(this String str)
      {
          try
          {
              return Convert.ToBoolean(str);
          }
          catch
          {
              //Nothing
          }

          try
          {
              return Convert.ToBoolean(Convert.ToInt32(str));
          }
          catch
          {
              //Nothing
          }

          return false;
      }

      /// <summary>
      /// Transforms an object into a byte array
      /// </summary>
      /// <param name="_object">Object to be Serialized</param>
      /// <returns>A byte array based on the object type</returns>
      public static Byte[] Serialize(this Object _object)
      {
            Byte[] objDataAsArray;
   
          /* serialize the object and place the data in a MemoryStream */
          using (var memoryStream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(memoryStream, _object);

                /* read in all of the data from the memory stream and return as a byte[] */
                objDataAsArray = memoryStream.ToArray();
            }

            return objDataAsArray;
        }
    }
}
