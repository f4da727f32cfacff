// Stand-in for Unity's Resources: the assets that the host has added under a path.
namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            EngineHost.s_resources.TryGetValue(path, out Object asset);
            return asset as T;
        }
    }
}
