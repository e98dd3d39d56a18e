/*
 * String keys for a crash dump configuration section: the section name plus the names of its dump
 * count, minimum free disk space and old-dump retention settings.
 */
namespace Ixdalin.Utilities
{
    public static class CrashDumpConfigurationDefinitions
    {
        public const string Name = "crashDump";

        public const string DumpCount = "dumpCount";

        public const string MinimumFreeDiskSpaceMb = "minimumFreeDiskSpaceMb";

        public const string RemoveOldDumpsIfToFewSpace = "removeOldDumpsIfTooFewSpace";

        public const string NumberOfOldDumpsToKeep = "numberOfOldDumpsToKeep";
    }
}
