/*
 * A searchable cold field paired with a visual template, which starts null.
 */
using System;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

[Serializable]
public class SearchFieldVO : ColdFieldVO
{
    private VisualTemplateVO _template;

    public VisualTemplateVO template
    {
        get => this._template;
        set => this._template = value;
    }

    /// <summary>
    /// BLOB and LONGTEXT are rejected with ArgumentException, and the previous type is kept.
    /// </summary>
    public override FieldType type
    {
        get => base.type;
        set
        {
            if (value != FieldType.BLOB && value != FieldType.LONGTEXT)
                base.type = value;
            else
                throw new ArgumentException("Valor do argumento fornecido não é permitido.");
        }
    }
}
