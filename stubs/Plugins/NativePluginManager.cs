// Stand-in for the game's native Android bridge (ValtaRenDino.NativePluginManager), which reads the
// application's meta-data entries. Here the entries come from a table the host may fill.
using System.Collections.Generic;

namespace ValtaRenDino
{
    public static class NativePluginManager
    {
        /// <summary>Meta-data entries (key → value) the host provides.</summary>
        public static readonly Dictionary<string, string> MetaData = new Dictionary<string, string>();

        /// <summary>The meta-data value of the key, or an empty string.</summary>
        public static string GetMetaDataByKey(string key)
        {
            string v;
            return key != null && MetaData.TryGetValue(key, out v) ? v : string.Empty;
        }
    }
}
