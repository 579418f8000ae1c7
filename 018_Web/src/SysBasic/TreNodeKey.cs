/*
 * Groups public string constants: fourteen keys, each with a value equal to its own constant name,
 * such as Root being "Root", and three short prefixes. The class holds nothing else, so it is used
 * only through these compile-time constants.
 */
namespace SysBasic
{
    public class TreNodeKey
    {
        public const string Root = "Root";
        public const string Core = "Core";
        public const string Device = "Device";
        public const string DeviceAll = "DeviceAll";
        public const string DeviceAllUser = "DeviceAllUser";
        public const string Query = "Query";
        public const string QueryAll = "QueryAll";
        public const string QueryAllUser = "QueryAllUser";
        public const string Config = "Config";
        public const string ConfigPXEQue = "ConfigPXEQue";
        public const string ConfigMultipleAgent = "ConfigMultipleAgent";
        public const string ConfigPXEAgent = "ConfigPXEAgent";
        public const string ConfigUnmanagedAgent = "ConfigUnmanagedAgent";
        public const string ConfigUserComputer = "ConfigUserComputer";


        /// <summary>
        /// These three values are prefixes, not whole keys. A test with StartsWith(QueryPrefix)
        /// does not match a value beginning with QueryInGroupPrefix, because "QG_" does not start
        /// with "Q_".
        /// </summary>
        public const string GroupNodePrefix = "G_";
        public const string QueryPrefix = "Q_";
        public const string QueryInGroupPrefix = "QG_";
    }
}
