using Core.Debugging;

namespace Core.Analytics
{
    /// <summary>
    /// No analytics service is linked in; events are recorded in the log.
    /// </summary>
    public static class Dispatcher
    {
        public static void SendEvent(string eventName, string parameter, int value)
        {
            Debugger.Log("Event " + eventName + " " + parameter + "=" + value, Debugger.Severity.MESSAGE, Debugger.Channel.ANALYTICS);
        }
    }
}
