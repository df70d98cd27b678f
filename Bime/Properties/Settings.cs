/*
 * Exposes one application-scoped setting, CNString, which is the Jet OLE DB connection string for
 * darman8.mdb in the data directory. It has only a getter, so it is read-only at run time. Default
 * hands out a single synchronized instance.
 */
namespace Bime.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|darman8.mdb;Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER")]
        public string CNString
        {
            get
            {
                return ((string)(this["CNString"]));
            }
        }
    }
}
