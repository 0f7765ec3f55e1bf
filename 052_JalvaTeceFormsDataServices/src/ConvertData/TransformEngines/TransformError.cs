/*
 * Holds one conversion error as an object that XmlSerializer writes as an Error element with line
 * number, group id, group name, tag name and description. The document identifier, document
 * number, exception text and Exception object stay in memory only. The constructors with arguments
 * all end in the six-argument form, which also copies the engine's current document number.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines
{
  [XmlRoot("Error")]
  public class TransformError
  {
    [XmlIgnore]
    public String DocumentIdentifier { get; set; }

    [XmlIgnore]
    public String DocumentNumber { get; set; }

    [XmlElement("LineNumber")]
    public Int32 NumberLine { get; set; }

    [XmlElement("GroupId")]
    public String IdGroup { get; set; }

    [XmlElement("GroupName")]
    public String GroupName { get; set; }

    [XmlElement("TagName")]
    public String Tag { get; set; }

    [XmlIgnore]
    public String Exc { get; set; }

    [XmlElement("ErrorDescription")]
    public String Description { get; set; }

    [XmlIgnore]
    public Exception Except { get; set; }

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to rebuild an error when reading XML.
    /// </summary>
    public TransformError()
    { }

    public TransformError(Int32 numberLine, String idGroup, String groupName, String tag, String description) : this(numberLine, idGroup, groupName, tag, description, String.Empty)
    { }

    public TransformError(Int32 numberLine, String idGroup, String groupName, String tag, String description, Exception excp) : this(numberLine, idGroup, groupName, tag, description, String.Empty)
    {
      Except = excp;
    }

    public TransformError(Int32 numberLine, String idGroup, String groupName, String tag, String description, String exc)
    {
      this.NumberLine = numberLine;
      // A null group id becomes an empty string, so GroupId is never null after this constructor.
      this.IdGroup = string.IsNullOrEmpty(idGroup) ? String.Empty : idGroup;
      this.GroupName = groupName;
      this.Tag = tag;
      this.Description = description;
      this.Exc = exc;
      this.DocumentNumber = AbstractTransformToXmlEngine.CurrentDocumentNumber;
    }
  }
}
