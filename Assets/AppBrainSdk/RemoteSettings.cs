/*
 * Wraps an Android Java settings object, forwarding string lookups by key to its get method and
 * turning any exception into a logged error plus a fallback value.
 */
namespace AppBrainSdk
{
    public class RemoteSettings
    {
        private UnityEngine.AndroidJavaObject settings;

        public RemoteSettings(UnityEngine.AndroidJavaObject settings)
        {
            this.settings = settings;
        }

        public string Get(string key)
        {
            try
            {
                return settings.Call<string>("get", key);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError(e);
                // Any failure yields an empty string, so an empty result may also mean the call
                // failed.
                return string.Empty;
            }
        }

        public string Get(string key, string defaultValue)
        {
            try
            {
                return settings.Call<string>("get", key, defaultValue);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError(e);
                // Failures return the caller's default instead.
                return defaultValue;
            }
        }
    }
}
