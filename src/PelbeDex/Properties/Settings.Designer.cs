namespace PelbeDex.Properties
{
    /// <summary>
    /// The user's settings, kept between runs: the settings password, the order of the sensor
    /// list and the data logging setup.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono saves every setting that has not been set in this run as an empty value, so each
        /// one is set to its own value before the save.
        /// </summary>
        public override void Save()
        {
            foreach (global::System.Configuration.SettingsProperty property in Properties)
            {
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1234")]
        public string Password
        {
            get { return ((string)(this["Password"])); }
            set { this["Password"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SensorOrder
        {
            get { return ((string)(this["SensorOrder"])); }
            set { this["SensorOrder"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.08")]
        public double VersionNo
        {
            get { return ((double)(this["VersionNo"])); }
            set { this["VersionNo"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3600")]
        public int NoOfSamples
        {
            get { return ((int)(this["NoOfSamples"])); }
            set { this["NoOfSamples"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int SamplePeriod
        {
            get { return ((int)(this["SamplePeriod"])); }
            set { this["SamplePeriod"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool daPrimed
        {
            get { return ((bool)(this["daPrimed"])); }
            set { this["daPrimed"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime daDateTime
        {
            get { return ((global::System.DateTime)(this["daDateTime"])); }
            set { this["daDateTime"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Not set")]
        public string daFilePath
        {
            get { return ((string)(this["daFilePath"])); }
            set { this["daFilePath"] = value; }
        }
    }
}
