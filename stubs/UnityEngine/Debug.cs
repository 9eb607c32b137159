// Stand-in for UnityEngine's Debug: each message is printed as one line.
namespace UnityEngine
{
    public static class Debug
    {
        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message) { Engine.Print("Debug.Log: " + Text(message)); }
    }
}
