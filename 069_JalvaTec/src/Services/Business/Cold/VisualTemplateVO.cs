/*
 * Base template with a primary label and a size. They start at InitField.iTextOpt and
 * InitField.iNumberOpt, and RangeTemplateVO and StringTemplateVO inherit them.
 */
using JalvaTec.eForms.VO.Util;
using System;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

[Serializable]
public class VisualTemplateVO
{
    private string _primaryLabel = InitField.iTextOpt;
    private int _size = InitField.iNumberOpt;

    public string primaryLabel
    {
        get => this._primaryLabel;
        set => this._primaryLabel = value;
    }

    public int size
    {
        get => this._size;
        set => this._size = value;
    }
}
