/*
 * Carries the data for one document page: a mask id and the mask's file bytes, text content, QR
 * code images keyed by string, a logo, a fiscal-document flag and PDF bytes. Mask id and content
 * start at InitField.iTextOpt.
 */
using JalvaTec.eForms.VO.Util;
using System.Collections.Generic;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

public class DocumentPage
{
    private byte[] _maskFileBuffer;
    private string _maskId = InitField.iTextOpt;
    private string _content = InitField.iTextOpt;
    private bool _isFiscalDocument = false;

    /// <summary>
    /// QrCode starts as an empty dictionary, so entries can be added at once. Its public setter can
    /// still replace it with null.
    /// </summary>
    public DocumentPage()
    {
        this.QrCode = new Dictionary<string, byte[]>();
    }

    public string MaskId
    {
        get => this._maskId;
        set => this._maskId = value;
    }

    public byte[] MaskFileBuffer
    {
        get => this._maskFileBuffer;
        set => this._maskFileBuffer = value;
    }

    public string Content
    {
        get => this._content;
        set => this._content = value;
    }

    public Dictionary<string, byte[]> QrCode { get; set; }

    public byte[] Logo { get; set; }

    public bool IsFiscalDocument
    {
        get => this._isFiscalDocument;
        set => this._isFiscalDocument = value;
    }

    public byte[] PdfBuffer { get; set; }
}
