/*
 * Lets the app ask a remote server, once per installed app version, whether ads are allowed. The
 * last version the server cleared is kept in PlayerPrefs, and ShouldCheckServerConfig compares it
 * with Application.version. CheckServerConfig is a coroutine that fetches and parses the JSON and
 * hands the result to a callback. ApplyServerConfig then acts on that result, either saving the
 * version or setting HFAds.activeOnServer. A version is saved only when the server clears it, so a
 * disabled or non-success answer leads to a new check on the next launch.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace CALRONOR.Mob.Internal.Ads
{
    public static class AdsServerConfig
    {
        /// <summary>
        /// PlayerPrefs key holding the last app version the server cleared for ads.
        /// </summary>
        const string PREFS_ADS_CHECKED_VERSION = "HFMob_AdsCheckedVersion";
        /// <summary>
        /// Default returned when the key is absent, meaning no version has been cleared yet.
        /// </summary>
        const string ADS_CHECKED_VERSION_EMPTY = "0";
        /// <summary>
        /// Public and not const, so it can be reassigned before CheckServerConfig runs.
        /// </summary>
        public static string SERVER_CONFIG_URL = "https://config-server.example/ads_config.json";
        const int SERVER_CONFIG_ENABLE_ADS = 1;

        /// <summary>
        /// 检查是否需要向服务器请求广告配置。首次安装或者更新时需要。缓存了请求的版本号
        /// </summary>
        /// <returns></returns>
        public static bool ShouldCheckServerConfig()
        {
            var s = PlayerPrefs.GetString(PREFS_ADS_CHECKED_VERSION, ADS_CHECKED_VERSION_EMPTY);
            // Nothing is stored yet (first launch, or after DeleteCheckedVersion), so a check is
            // needed.
            if (s == ADS_CHECKED_VERSION_EMPTY)
            {
                return true;
            }
            
            // Example: stored "1.2" with app "1.2" skips the check; stored "1.2" with app "1.3"
            // after an update falls through and returns true.
            if (s == Application.version)
            {
                return false;
            }
            return true;
        }

        public static void SaveVersionAsChecked(string version)
        {
            PlayerPrefs.SetString(PREFS_ADS_CHECKED_VERSION, version);
            // Save writes to disk right away instead of waiting for a normal quit.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 删除请求缓存，重装、DEBUG 使用。
        /// </summary>
        public static void DeleteCheckedVersion()
        {
            PlayerPrefs.DeleteKey(PREFS_ADS_CHECKED_VERSION);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 请求当前应用的广告配置
        /// Get SERVER_CONFIG_URL -> ConfigResponse{json}
        /// </summary>
        /// <param name="onResponse"></param>
        /// <returns></returns>
        public static IEnumerator CheckServerConfig(Action<ConfigResponse> onResponse)
        {
            // The app identifier is sent as the app query parameter.
            var url = SERVER_CONFIG_URL + "?app=" + Application.identifier;
            using (UnityWebRequest request = UnityWebRequest.Get(url))
            {
                // Must run inside a coroutine; the using block disposes the request only after the
                // callback below has run.
                yield return request.SendWebRequest();
                ConfigResponse response = null;
                // On a network or HTTP error, response stays null, and that null is still passed
                // to onResponse.
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.LogError(request.error);
                }
                else
                {
                    // JsonUtility fills the public fields of ConfigResponse by name from the
                    // response body.
                    response = JsonUtility.FromJson<ConfigResponse>(request.downloadHandler.text);
                    if (response == null)
                    {
                        Debug.LogError("Failed to parse json.");
                    }
                }

                if (onResponse != null)
                {
                    onResponse(response);
                }
            }
        }

        /// <summary>
        /// 应用广告配置
        /// 如果 json 获取失败或当前版本和请求版本不相等，不更新当前在服务器获取的状态
        /// </summary>
        /// <param name="response"></param>
        public static void ApplyServerConfig(ConfigResponse response)
        {
            // request succeeded
            if (response.status == SERVER_CONFIG_ENABLE_ADS)
            {
                // Reached when status is 1; response must be non-null because its fields are read
                // without a check. The server's version is then compared with the running one.
                var version = Application.version;
                if (response.version == version) {
                    // enabled
                    if (response.ads_enabled == SERVER_CONFIG_ENABLE_ADS)
                    {
                        Debug.Log("[HFAds] Unlock ads for version " + version);
                        SaveVersionAsChecked(version);
                    }
                    else // disabled
                    {
                        Debug.Log("[HFAds] Disable ads for version " + version);
                        // The version is not saved here, so ShouldCheckServerConfig keeps
                        // returning true and the server is asked again on the next launch.
                        HFAds.activeOnServer = false;
                    }
                }
                else
                {
                    Debug.Log("[HFAds] Unlock ads for this version " + version);
                    // The server's version differs from this build, and the code treats that as
                    // cleared: this version is saved and not checked again.
                    SaveVersionAsChecked(version);
                }
            }
            else
            {
                // Any other status sets HFAds.activeOnServer to true but saves nothing, so the
                // next launch checks again.
                HFAds.activeOnServer = true;
            }
        }
    }
}
