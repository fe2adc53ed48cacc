/// <summary>
/// A registration result with code, error flag, message and a RegisterResponseData payload.
/// </summary>
[System.Serializable]
public class RegisterResponse
{
    public int code;
    public bool error;
    public RegisterResponseData data;
    public string message;
}
