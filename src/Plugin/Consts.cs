/*
 * Compile-time settings shared by the plugin: the license module id for the entry point attribute,
 * log destinations, and the release tags attached to every log event.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://public-key-placeholder@sentry.example/41";
        public const string ElkUrl = "https://logs.example";
        public const string ReleaseVersion = "0.1.68.7";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sdk-v7";
        public const string SourceName = "plugin";
        public const string PluginName = "TestPlugin";
    }
}
