/*
 * Does nothing until SetUIPrefab runs, since Update checks the flag first. After that it polls
 * Application.internetReachability every frame. ShowUI is called again on each offline frame, and
 * HideUIIfNeeds on each online one.
 */
using CALRONOR.Mob.Internal.UI;
using UnityEngine;

namespace CALRONOR.Mob.Internal
{
    // 无网络时显示 UINoInternet，网络恢复后隐藏
    public class HFInternetCheck : MonoBehaviour
    {
        bool _hasPrefab;

        internal void SetUIPrefab(GameObject prefab)
        {
            UINoInternet.SetPrefab(prefab);
            _hasPrefab = true;
        }

        void Update()
        {
            if (!_hasPrefab)
            {
                return;
            }
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                UINoInternet.ShowUI();
            }
            else
            {
                UINoInternet.HideUIIfNeeds();
            }
        }
    }
}
