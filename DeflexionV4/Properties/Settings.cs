namespace DeflexionV4.Properties
{
    /// <summary>
    /// The user's settings: SoundBeam turns the beam's sound on and off.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool SoundBeam
        {
            get { return (bool)this["SoundBeam"]; }
        }
    }
}
