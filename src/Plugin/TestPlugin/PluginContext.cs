/*
 * Holds the plugin logger, null until Initialize tags Serilog's global logger with PluginName.
 */
using Serilog;

namespace Plugin.TestPlugin
{
    public static class PluginContext
    {
        public static ILogger Log { get; private set; }

        public static void Initialize()
        {
            Log = Serilog.Log.ForContext("PluginName", Consts.PluginName);
        }
    }
}
