// Stand-in for Unity's SystemLanguage: the languages that the plug-in tells apart.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        ChineseSimplified,
        ChineseTraditional,
        English
    }
}
