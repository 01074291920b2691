namespace CALRELIO.Properties
{
    // The settings as the CALRELIO namespace names them: the same store as K2.Properties.Settings.
    public static class Settings
    {
        public static K2.Properties.Settings Default => K2.Properties.Settings.Default;
    }
}
