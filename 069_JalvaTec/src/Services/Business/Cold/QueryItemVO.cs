/*
 * A query entry that adds a comparison operator string to EntryItemVO.
 */
using System;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

[Serializable]
public class QueryItemVO : EntryItemVO
{
    private string _operationString;

    /// <summary>
    /// With no arguments, the operator defaults to "=".
    /// </summary>
    public QueryItemVO() => this._operationString = "=";

    /// <summary>
    /// The operator is stored as given, null included, without any check.
    /// </summary>
    public QueryItemVO(string fieldName, string operationString, string queryValue)
    {
        this.FieldName = fieldName;
        this.QueryValue = queryValue;
        this._operationString = operationString;
    }

    public string OperationString
    {
        get => this._operationString;
        set => this._operationString = value;
    }
}
