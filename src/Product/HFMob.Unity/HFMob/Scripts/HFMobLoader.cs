/*
 * Asset that holds the HFSettings and hands them out through GetSettings.
 */
using UnityEngine;

namespace CALRONOR.Mob
{
    public class HFMobLoader : ScriptableObject
    {
        public HFSettings settings;

        public HFSettings GetSettings()
        {
            return settings;
        }
    }
}
