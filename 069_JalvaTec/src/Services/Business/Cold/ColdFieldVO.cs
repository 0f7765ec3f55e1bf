/*
 * Holds the settings of one field as a mutable, serializable value object: its names, size and
 * decimals, type, flags, input and database formats, search mode and a regex, plus a
 * ColdMetadataVO reference.
 */
using JalvaTec.eForms.VO.Util;
using System;

namespace JalvaTec.Services.Business.Cold {
  /// <summary>
  /// Serialization walks every field, including _metadata, so the referenced ColdMetadataVO graph
  /// must be serializable too.
  /// </summary>
  [Serializable]
  public class ColdFieldVO : ICloneable {

    /// <summary>
    /// Text and number fields start from InitField defaults rather than null or zero, so a check
    /// for an unset value should compare against those constants.
    /// </summary>
    private string _databaseName = InitField.iTextOpt;
    private int _decimal = InitField.iNumberOpt;
    private string _description = InitField.iTextOpt;
    private string _name = InitField.iTextOpt;
    private bool _required = false;
    private int _size = InitField.iNumberOpt;
    private FieldType _type = FieldType.UNKNOWN;
    private bool _visible = true;
    private bool _isIdentifier = false;
    private bool _allowable = false;
    /// <summary>
    /// There is no initializer, so Order starts at 0 until it is set.
    /// </summary>
    private int _order;
    private ColdMetadataVO _metadata;
    private string _inputFormat = InitField.iTextOpt;
    private string _databaseFormat = InitField.iTextOpt;
    /// <summary>
    /// New fields search by exact match unless configured otherwise, and _substrRegex starts empty
    /// rather than null.
    /// </summary>
    private FieldSearchType _searchType = FieldSearchType.Exact;
    private string _substrRegex = string.Empty;

    public bool IsIdentifier {
      get { return _isIdentifier; }
      set { _isIdentifier = value; }
    }
    public bool Allowable {
      get { return _allowable; }
      set { _allowable = value; }
    }

    public string databaseName {
      get { return _databaseName; }
      set { _databaseName = value; }
    }

    public int Decimal {
      get { return _decimal; }
      set { _decimal = value; }
    }

    public string description {
      get { return _description; }
      set { _description = value; }
    }

    public string name {
      get { return _name; }
      set { _name = value; }
    }

    public bool required {
      get { return _required; }
      set { _required = value; }
    }

    public int size {
      get { return _size; }
      set { _size = value; }
    }

    public virtual FieldType type {
      get { return _type; }
      set { _type = value; }
    }

    public bool visible {
      get { return _visible; }
      set { _visible = value; }
    }

    public int Order {
      get { return _order; }
      set { _order = value; }
    }
    public ColdMetadataVO Metadata {
      get { return _metadata; }
      set { _metadata = value; }
    }
    public string InputFormat {
      get {
        return _inputFormat;
      }
      set {
        _inputFormat = value;
      }
    }

    public string DatabaseFormat {
      get {
        return _databaseFormat;
      }
      set {
        _databaseFormat = value;
      }
    }

    public FieldSearchType SearchType {
      get {
        return _searchType;
      }
      set {
        _searchType = value;
      }
    }

    public string SubstrRegex {
      get {
        return _substrRegex;
      }
      set {
        _substrRegex = value;
      }
    }

    /// <summary>
    /// MemberwiseClone makes a shallow copy. Strings and value fields are independent afterwards,
    /// but the clone and the original share one Metadata instance, so changes to that object show
    /// in both.
    /// </summary>
    public object Clone() {
      return MemberwiseClone();
    }
  }
}
