/// <summary>
/// Design events for analytics, sent through AdManager's GA section.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
    public void LogDesignEvent(string eventName)
    {
        AdManager.LogGAEvent(eventName);
    }
}
