/*
 * Writes the test plugin's start line, carrying the release version, and its stop line to
 * PluginContext.Log, which stays null until PluginContext.Initialize runs.
 */
using System;
using System.Collections.Generic;

namespace Plugin.TestPlugin
{
    public static class Plugin
    {
        public static void Run(Stack<IDisposable> subscriptions, string releaseVersion)
        {
            PluginContext.Log.ForContext("Version", releaseVersion).Information("{PluginName:l} started, version {Version:l}.");
        }

        public static void Stop()
        {
            PluginContext.Log.Information("{PluginName:l} stopped.");
        }
    }
}
