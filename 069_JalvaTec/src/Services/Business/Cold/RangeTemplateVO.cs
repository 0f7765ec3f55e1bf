/*
 * A visual template that adds a middle label, starting at InitField.iTextOpt, and an
 * operationField flag that starts false.
 */
using JalvaTec.eForms.VO.Util;
using System;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

[Serializable]
public class RangeTemplateVO : VisualTemplateVO
{
    private string _middleLabel = InitField.iTextOpt;
    private bool _operationField = false;

    public string middleLabel
    {
        get => this._middleLabel;
        set => this._middleLabel = value;
    }

    public bool operationField
    {
        get => this._operationField;
        set => this._operationField = value;
    }
}
