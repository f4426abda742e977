/// <summary>
/// Payload of an EventManager event: the result type and the response body.
/// </summary>
public class EventParam
{
    public string type;
    public string data;
}
