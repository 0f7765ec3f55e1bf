/*
 * Describes one PDF print job: its cold connection, access key, file bytes, log document id, job
 * kind, and whether it has been colded.
 */
using JalvaTec.Services.Business.OutputConnection;

#nullable disable
namespace JalvaTec.Services.Business.Cold;

public class PDFPrintingItemVO
{
    private ColdConnectionVO _connection;
    /// <summary>
    /// The access key starts empty, not null, and Colded starts false. The connection and file
    /// bytes stay null until set.
    /// </summary>
    private string _accessKey = string.Empty;
    private byte[] _fileBytes;
    private long _logDocID;
    private bool _colded = false;

    public int JobKind { get; set; }

    public long LogDocID
    {
        get => this._logDocID;
        set => this._logDocID = value;
    }

    public ColdConnectionVO Connection
    {
        get => this._connection;
        set => this._connection = value;
    }

    public string AccessKey
    {
        get => this._accessKey;
        set => this._accessKey = value;
    }

    public byte[] FileBytes
    {
        get => this._fileBytes;
        set => this._fileBytes = value;
    }

    public bool Colded
    {
        get => this._colded;
        set => this._colded = value;
    }
}
