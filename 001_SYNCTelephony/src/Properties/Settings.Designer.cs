namespace SYNC_Telephony.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=(DESCRIPTION=(FAILOVER=ON)(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=db-n" +
            "ode-1.example)(PORT=1901))(ADDRESS=(PROTOCOL=TCP)(HOST=db-node-2.example)(PORT=1901)" +
            "))(CONNECT_DATA=(SERVICE_NAME=db-service.example)));User" +
            " ID=<user>;Password=<password>")]
        public string DBCon {
            get {
                return ((string)(this["DBCon"]));
            }
        }
    }
}
