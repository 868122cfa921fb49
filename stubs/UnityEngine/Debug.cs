// Stand-in for UnityEngine.Debug: each log call prints one line through the engine stand-in.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Log(message);
        }
    }
}
