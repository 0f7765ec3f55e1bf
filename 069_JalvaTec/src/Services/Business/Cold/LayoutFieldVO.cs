/*
 * A cold field that also records a blob name and a table name. Both start at InitField.iTextOpt.
 */
using JalvaTec.eForms.VO.Util;
using System;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

[Serializable]
public class LayoutFieldVO : ColdFieldVO
{
    private string _blobName = InitField.iTextOpt;
    private string _tableName = InitField.iTextOpt;

    public string blobName
    {
        get => this._blobName;
        set => this._blobName = value;
    }

    public string tableName
    {
        get => this._tableName;
        set => this._tableName = value;
    }
}
