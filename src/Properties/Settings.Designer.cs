namespace HIDEval.Properties
{
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Shows the interface swap box for DLV parts (HIDEval.exe.config).</summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool ShowDLVR_IFSwap
        {
            get { return (bool)this["ShowDLVR_IFSwap"]; }
        }
    }
}
