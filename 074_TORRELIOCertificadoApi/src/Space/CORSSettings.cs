namespace TORRELIO.Space.Base.CORS;

/// <summary>The CORS policy read from the "CORSSettings" section: allowed origins, methods and headers.</summary>
public class CORSSettings
{
    public string[] Origins { get; set; }
    public string[] Methods { get; set; }
    public string[] Headers { get; set; }

    /// <summary>Without settings: any origin, the usual methods, any header.</summary>
    public CORSSettings Default()
    {
        Origins = new[] { "*" };
        Methods = new[] { "GET", "POST", "PUT", "DELETE", "OPTIONS" };
        Headers = new[] { "*" };
        return this;
    }
}
