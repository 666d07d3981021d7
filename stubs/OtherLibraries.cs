// Small replacements of outside code that the game names (not the libraries' code): the anti-cheat
// and advertisement namespaces are only named by using lines, LogSystem's switch for the log, and
// Dorderel's assert.
namespace CodeStage.AntiCheat.ObscuredTypes
{
}

namespace UnityEngine.Advertisements
{
}

namespace LogSystem
{
    public static class Logger
    {
        public static bool EnableLog { get; set; }
    }
}

namespace Dorderel
{
    public static class Assert
    {
        public static void Fail(string message)
        {
            throw new System.InvalidOperationException(message);
        }
    }
}
