/*
 * Three plain fields and no logic; their names follow the JSON's snake case.
 */
using System;

namespace CALRONOR.Mob.Internal.Ads
{
    // 服务器返回的广告配置 json
    [Serializable]
    public class ConfigResponse
    {
        public int status;
        public string version;
        public int ads_enabled;
    }
}
