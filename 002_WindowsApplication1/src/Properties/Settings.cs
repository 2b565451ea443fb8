/*
 * Exposes one shared application-settings object through the static Default property.
 */
namespace WindowsApplication1.Properties {
    
    
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once when the type initializes, so every Default read returns it.
        /// </summary>
        private static Settings defaultInstance = new Settings();
        
        public Settings() {
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
