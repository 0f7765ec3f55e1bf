/*
 * A serializable query entry that pairs a field name with a query value. It also has two untyped
 * slots, one for a date-time value and one for a database-type value.
 */
using System;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

[Serializable]
public class EntryItemVO
{
    private string _fieldName;
    private string _queryValue;
    private object _dateTimeValue;
    private object _dbTypeValue;

    /// <summary>
    /// Name and value start as empty strings, not null. The two object slots stay null until they
    /// are set.
    /// </summary>
    public EntryItemVO()
    {
        this._fieldName = string.Empty;
        this._queryValue = string.Empty;
    }

    public string FieldName
    {
        get => this._fieldName;
        set => this._fieldName = value;
    }

    public string QueryValue
    {
        get => this._queryValue;
        set => this._queryValue = value;
    }

    public object DateTimeValue
    {
        get => this._dateTimeValue;
        set => this._dateTimeValue = value;
    }

    public object DbTypeValue
    {
        get => this._dbTypeValue;
        set => this._dbTypeValue = value;
    }
}
