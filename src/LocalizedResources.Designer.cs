using System.Globalization;
using System.Resources;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class LocalizedResources {
    
    private static ResourceManager resourceMan;
    
    private static CultureInfo resourceCulture;
    
    internal LocalizedResources() {
    }
    
    public static ResourceManager GetResourceManager() {
        if (resourceMan == null) {
            resourceMan = new ResourceManager("K2.Resources.Resources", typeof(LocalizedResources).Assembly);
        }
        return resourceMan;
    }
    
    public static CultureInfo GetResourceCulture() {
        return resourceCulture;
    }
    
    public static void SetResourceCulture(CultureInfo value) {
        resourceCulture = value;
    }
    
    public static string LocalizedText01() {
        return GetResourceManager().GetString("LocalizedText01", resourceCulture);
    }
    
    public static string LocalizedText02() {
        return GetResourceManager().GetString("LocalizedText02", resourceCulture);
    }
    
    public static string LocalizedText03() {
        return GetResourceManager().GetString("LocalizedText03", resourceCulture);
    }
    
    public static string LocalizedText04() {
        return GetResourceManager().GetString("LocalizedText04", resourceCulture);
    }
    
    public static string LocalizedText05() {
        return GetResourceManager().GetString("LocalizedText05", resourceCulture);
    }
    
    public static string LocalizedText06() {
        return GetResourceManager().GetString("LocalizedText06", resourceCulture);
    }
    
    public static string LocalizedText07() {
        return GetResourceManager().GetString("LocalizedText07", resourceCulture);
    }
    
    public static string LocalizedText08() {
        return GetResourceManager().GetString("LocalizedText08", resourceCulture);
    }
    
    public static string LocalizedText09() {
        return GetResourceManager().GetString("LocalizedText09", resourceCulture);
    }
    
    public static string LocalizedText10() {
        return GetResourceManager().GetString("LocalizedText10", resourceCulture);
    }
    
    public static string LocalizedText11() {
        return GetResourceManager().GetString("LocalizedText11", resourceCulture);
    }
    
    public static string LocalizedText12() {
        return GetResourceManager().GetString("LocalizedText12", resourceCulture);
    }
    
    public static string LocalizedText13() {
        return GetResourceManager().GetString("LocalizedText13", resourceCulture);
    }
    
    public static string LocalizedText14() {
        return GetResourceManager().GetString("LocalizedText14", resourceCulture);
    }
    
    public static string LocalizedText15() {
        return GetResourceManager().GetString("LocalizedText15", resourceCulture);
    }
    
    public static string LocalizedText16() {
        return GetResourceManager().GetString("LocalizedText16", resourceCulture);
    }
    
    public static string LocalizedText17() {
        return GetResourceManager().GetString("LocalizedText17", resourceCulture);
    }
    
    public static string LocalizedText18() {
        return GetResourceManager().GetString("LocalizedText18", resourceCulture);
    }
    
    public static string LocalizedText19() {
        return GetResourceManager().GetString("LocalizedText19", resourceCulture);
    }
    
    public static string LocalizedText20() {
        return GetResourceManager().GetString("LocalizedText20", resourceCulture);
    }
    
    public static string LocalizedText21() {
        return GetResourceManager().GetString("LocalizedText21", resourceCulture);
    }
    
    public static string LocalizedText22() {
        return GetResourceManager().GetString("LocalizedText22", resourceCulture);
    }
    
    public static string LocalizedText23() {
        return GetResourceManager().GetString("LocalizedText23", resourceCulture);
    }
    
    public static string LocalizedText24() {
        return GetResourceManager().GetString("LocalizedText24", resourceCulture);
    }
    
    public static string LocalizedText25() {
        return GetResourceManager().GetString("LocalizedText25", resourceCulture);
    }
    
    public static string LocalizedText26() {
        return GetResourceManager().GetString("LocalizedText26", resourceCulture);
    }
    
    public static string DefaultFolderName() {
        return GetResourceManager().GetString("DefaultFolderName", resourceCulture);
    }
    
    public static string LocalizedText27() {
        return GetResourceManager().GetString("LocalizedText27", resourceCulture);
    }
    
    public static string LocalizedText28() {
        return GetResourceManager().GetString("LocalizedText28", resourceCulture);
    }
    
    public static string LocalizedText29() {
        return GetResourceManager().GetString("LocalizedText29", resourceCulture);
    }
    
    public static string LocalizedText30() {
        return GetResourceManager().GetString("LocalizedText30", resourceCulture);
    }
    
    public static string LocalizedText31() {
        return GetResourceManager().GetString("LocalizedText31", resourceCulture);
    }
    
    public static string LocalizedText32() {
        return GetResourceManager().GetString("LocalizedText32", resourceCulture);
    }
    
    public static string LocalizedText33() {
        return GetResourceManager().GetString("LocalizedText33", resourceCulture);
    }
    
    public static string LocalizedText34() {
        return GetResourceManager().GetString("LocalizedText34", resourceCulture);
    }
    
    public static string LocalizedText35() {
        return GetResourceManager().GetString("LocalizedText35", resourceCulture);
    }
    
    public static string LocalizedText36() {
        return GetResourceManager().GetString("LocalizedText36", resourceCulture);
    }
    
    public static string LocalizedText37() {
        return GetResourceManager().GetString("LocalizedText37", resourceCulture);
    }
    
    public static string LocalizedText38() {
        return GetResourceManager().GetString("LocalizedText38", resourceCulture);
    }
    
    public static string LocalizedText39() {
        return GetResourceManager().GetString("LocalizedText39", resourceCulture);
    }
    
    public static string LocalizedText40() {
        return GetResourceManager().GetString("LocalizedText40", resourceCulture);
    }
    
    public static string LocalizedText41() {
        return GetResourceManager().GetString("LocalizedText41", resourceCulture);
    }
    
    public static string LocalizedText42() {
        return GetResourceManager().GetString("LocalizedText42", resourceCulture);
    }
    
    public static string LocalizedText43() {
        return GetResourceManager().GetString("LocalizedText43", resourceCulture);
    }
    
    public static string LocalizedText44() {
        return GetResourceManager().GetString("LocalizedText44", resourceCulture);
    }
    
    public static string LocalizedText45() {
        return GetResourceManager().GetString("LocalizedText45", resourceCulture);
    }
    
    public static string LocalizedText46() {
        return GetResourceManager().GetString("LocalizedText46", resourceCulture);
    }
    
    public static string LocalizedText47() {
        return GetResourceManager().GetString("LocalizedText47", resourceCulture);
    }
    
    public static string ProtectedFileMarker() {
        return GetResourceManager().GetString("ProtectedFileMarker", resourceCulture);
    }
    
    public static string LocalizedText48() {
        return GetResourceManager().GetString("LocalizedText48", resourceCulture);
    }
    
    public static string LocalizedText49() {
        return GetResourceManager().GetString("LocalizedText49", resourceCulture);
    }
    
    public static string LocalizedText50() {
        return GetResourceManager().GetString("LocalizedText50", resourceCulture);
    }
    
    public static string LocalizedText51() {
        return GetResourceManager().GetString("LocalizedText51", resourceCulture);
    }
    
    public static string LocalizedText52() {
        return GetResourceManager().GetString("LocalizedText52", resourceCulture);
    }
    
    public static string LocalizedText53() {
        return GetResourceManager().GetString("LocalizedText53", resourceCulture);
    }
    
    public static string LocalizedText54() {
        return GetResourceManager().GetString("LocalizedText54", resourceCulture);
    }
    
    public static string LocalizedText55() {
        return GetResourceManager().GetString("LocalizedText55", resourceCulture);
    }
    
    public static string LocalizedText56() {
        return GetResourceManager().GetString("LocalizedText56", resourceCulture);
    }
    
    public static string LocalizedText57() {
        return GetResourceManager().GetString("LocalizedText57", resourceCulture);
    }
}
