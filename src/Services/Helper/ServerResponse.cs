namespace MimeTor.Services.Helper;

/// <summary>
/// The back-office API's answer to a save.
/// </summary>
public class ApiResponse
{
    public bool Success { get; set; }
    public string ErrorMessage { get; set; }
}

public class ServerResponse
{
    public HttpContent Data { get; set; }
    public string ErrorMessage { get; set; }
    public int StatusCode { get; set; }
}
