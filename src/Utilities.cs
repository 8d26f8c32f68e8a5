namespace Utilities
{
    public static class PlayerPrefs
    {
        // A bool is stored as the int 1 or 0.
        public static bool GetBool(string key, bool defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }
    }
}
