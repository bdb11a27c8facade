using UnityEngine;

namespace Core.Debugging
{
    public static class Debugger
    {
        public enum Severity
        {
            MESSAGE
        }

        public enum Channel
        {
            NOTIFICATION,
            ANALYTICS
        }

        public static void Log(string message, Severity severity, Channel channel)
        {
            Debug.Log("[" + channel + "] " + severity + ": " + message);
        }
    }
}
