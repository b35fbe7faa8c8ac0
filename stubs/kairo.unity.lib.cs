// Replacement of the maker's framework (kairo.unity.lib): the log, written through the engine's.
namespace kairo.unity.lib
{
    using UnityEngine;

    public static class Log
    {
        public static void Info(string message, object detail)
        {
            Debug.Log(detail == null ? message : message + " " + detail);
        }
    }
}
