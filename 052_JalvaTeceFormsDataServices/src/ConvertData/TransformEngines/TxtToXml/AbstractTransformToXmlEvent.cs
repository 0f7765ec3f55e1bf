#region Usings

using System;
using System.Globalization;
using System.Reflection;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;

#endregion

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
  public abstract class AbstractTransformToXmlEvent
  {
    /// <summary>
    /// Field separator of the TXT records (the layout's, see AbstractTransformToXml.Separator).
    /// </summary>
    protected static char Separator => AbstractTransformToXml.Separator;

    #region Methods

    /// <summary>
    /// Processes the generate type.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="line">The line.</param>
    protected void ProcessGenerateType(object data, string[] line, int lineNumber, bool removeEmptySpaces)
    {
      FieldInfo[] fieldInfo = data.GetType().GetFields();

      foreach (FieldInfo vi in fieldInfo)
      {
        // get all the attributes of a particular field
        var attributes = vi.GetCustomAttributes(typeof(ValidateInfoAttribute), false);

        if (attributes.Length == 0)
          continue;

        var attr = (ValidateInfoAttribute)attributes[0];

        string dataToSet;

        try
        {
          if (attr.TagName == "LineNumber")
          {
            dataToSet = removeEmptySpaces ? lineNumber.ToString().Trim() : lineNumber.ToString();
          }
          else
          {
            if (attr.Order == -1)
              continue;

            try
            {
              dataToSet = removeEmptySpaces ? line[attr.Order].Trim() : line[attr.Order];
            }
            catch
            {
              if (attr.Optional && !attr.MustHaveSeparator)
              {
                dataToSet = string.Empty;
              }
              else
              {
                throw;
              }
            }
          }
        }
        catch (Exception)
        {
          throw new Exception(string.Format("{0} = Linha não contém todos os campos necessários.", lineNumber));
        }

        object data2Assign = null;

        // An empty optional field is left unset; an empty required one reaches the parsers and
        // throws for non-string types.
        if (!string.IsNullOrEmpty(dataToSet) || !attr.Optional)
        {

          // verify the type of variable
          switch (vi.FieldType.Name)
          {
            case "Int64":
              data2Assign = long.Parse(dataToSet);
              break;
            case "String":
              // The engines mask the separator inside CDATA as "~" before splitting; it is put
              // back here, because the serialized event escapes the CDATA markers.
              data2Assign = dataToSet.ReplaceValuesInCDATA("~", Separator.ToString());
              break;
            case "DateTime":
              // Dates and doubles use pt-BR, so the decimal separator is a comma, e.g. "12,50".
              data2Assign = Convert.ToDateTime(dataToSet, CultureInfo.GetCultureInfo("pt-BR"));
              break;
            case "Double":
              data2Assign = Convert.ToDouble(dataToSet, CultureInfo.GetCultureInfo("pt-BR"));
              break;
            case "Float":
            case "Single":
              data2Assign = float.Parse(dataToSet, NumberStyles.AllowDecimalPoint, CultureInfo.GetCultureInfo("pt-BR"));
              break;
            case "Int32":
              data2Assign = int.Parse(dataToSet);
              break;
            case "Int16":
              data2Assign = short.Parse(dataToSet);
              break;
            case "Byte":
              // Byte fields are given a byte value, so values above 255 fail to parse.
              data2Assign = byte.Parse(dataToSet);
              break;
            default:
              if (vi.FieldType.BaseType.Name == "Enum")
              {
                // Enums are set from their numeric value in the text, not from their name.
                data2Assign = int.Parse(dataToSet);
              }
              break;
          }

          vi.SetValue(data, data2Assign);
        }
      }
    }
    #endregion
  }
}
