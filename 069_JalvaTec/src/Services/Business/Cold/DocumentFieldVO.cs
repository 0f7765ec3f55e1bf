/*
 * A cold field that holds document content. It accepts only BLOB or LONGTEXT types, and it carries
 * a compaction flag that starts false and a document type that starts as UNKNOWN.
 */
using System;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

[Serializable]
public class DocumentFieldVO : ColdFieldVO
{
    private bool _compact = false;
    private DocumentType _typedoc = DocumentType.UNKNOWN;

    public bool compact
    {
        get => this._compact;
        set => this._compact = value;
    }

    public DocumentType typedoc
    {
        get => this._typedoc;
        set => this._typedoc = value;
    }

    /// <summary>
    /// Any other type throws ArgumentException and the previous type is kept. This is the exact
    /// opposite of the rule in SearchFieldVO.
    /// </summary>
    public override FieldType type
    {
        get => base.type;
        set
        {
            if (value == FieldType.BLOB || value == FieldType.LONGTEXT)
                base.type = value;
            else
                throw new ArgumentException("Valor do argumento fornecido não é permitido.");
        }
    }
}
