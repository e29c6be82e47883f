namespace Spine
{
    /// <summary>
    /// A count per key, such as the new unlocks of a group, kept in EncryptedPlayerPrefs.
    /// </summary>
    public static class Badge
    {
        public static int Get(string key)
        {
            return EncryptedPlayerPrefs.GetInt("badge_" + key, 0);
        }

        public static void Set(string key, int value)
        {
            EncryptedPlayerPrefs.SetInt("badge_" + key, value);
        }
    }
}
