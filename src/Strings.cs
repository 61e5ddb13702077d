using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
public sealed class Strings
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal Strings()
    {
    }

    public static ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceMan, null))
        {
            ResourceManager temp = new ResourceManager("GalteNix.Client.Resx.Strings", typeof(Strings).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }

    public static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    public static void SetResourceCulture(CultureInfo value)
    {
        resourceCulture = value;
    }

    private static string Get(string key)
    {
        return GetResourceManager().GetString(key, resourceCulture);
    }

    public static string PlaylistName { get { return Get("PlaylistName"); } }
    public static string EnterPlaylistName { get { return Get("EnterPlaylistName"); } }

    public static string LocalizedText01() { return Get("LocalizedText01"); }
    public static string LocalizedText02() { return Get("LocalizedText02"); }
    public static string LocalizedText03() { return Get("LocalizedText03"); }
    public static string LocalizedText04() { return Get("LocalizedText04"); }
    public static string LocalizedText05() { return Get("LocalizedText05"); }
    public static string LocalizedText06() { return Get("LocalizedText06"); }
    public static string LocalizedText07() { return Get("LocalizedText07"); }
    public static string LocalizedText08() { return Get("LocalizedText08"); }
    public static string LocalizedText09() { return Get("LocalizedText09"); }
    public static string LocalizedText10() { return Get("LocalizedText10"); }
    public static string LocalizedText11() { return Get("LocalizedText11"); }
    public static string LocalizedText12() { return Get("LocalizedText12"); }
    public static string LocalizedText13() { return Get("LocalizedText13"); }
    public static string LocalizedText14() { return Get("LocalizedText14"); }
    public static string LocalizedText15() { return Get("LocalizedText15"); }
    public static string LocalizedText16() { return Get("LocalizedText16"); }
    public static string LocalizedText17() { return Get("LocalizedText17"); }
    public static string LocalizedText18() { return Get("LocalizedText18"); }
    public static string LocalizedText19() { return Get("LocalizedText19"); }
    public static string LocalizedText20() { return Get("LocalizedText20"); }
    public static string LocalizedText21() { return Get("LocalizedText21"); }
    public static string LocalizedText22() { return Get("LocalizedText22"); }
    public static string LocalizedText23() { return Get("LocalizedText23"); }
    public static string LocalizedText24() { return Get("LocalizedText24"); }
    public static string LocalizedText25() { return Get("LocalizedText25"); }
    public static string LocalizedText26() { return Get("LocalizedText26"); }
    public static string LocalizedText27() { return Get("LocalizedText27"); }
    public static string LocalizedText28() { return Get("LocalizedText28"); }
    public static string LocalizedText29() { return Get("LocalizedText29"); }
    public static string LocalizedText30() { return Get("LocalizedText30"); }
    public static string LocalizedText31() { return Get("LocalizedText31"); }
    public static string LocalizedText32() { return Get("LocalizedText32"); }
    public static string LocalizedText33() { return Get("LocalizedText33"); }
    public static string LocalizedText34() { return Get("LocalizedText34"); }
    public static string LocalizedText35() { return Get("LocalizedText35"); }
    public static string LocalizedText36() { return Get("LocalizedText36"); }
    public static string LocalizedText37() { return Get("LocalizedText37"); }
    public static string LocalizedText38() { return Get("LocalizedText38"); }
    public static string LocalizedText39() { return Get("LocalizedText39"); }
    public static string LocalizedText40() { return Get("LocalizedText40"); }
    public static string LocalizedText41() { return Get("LocalizedText41"); }
    public static string LocalizedText42() { return Get("LocalizedText42"); }
    public static string LocalizedText43() { return Get("LocalizedText43"); }
    public static string LocalizedText44() { return Get("LocalizedText44"); }
    public static string LocalizedText45() { return Get("LocalizedText45"); }
    public static string LocalizedText46() { return Get("LocalizedText46"); }
    public static string LocalizedText47() { return Get("LocalizedText47"); }
    public static string LocalizedText48() { return Get("LocalizedText48"); }
    public static string LocalizedText49() { return Get("LocalizedText49"); }
    public static string LocalizedText50() { return Get("LocalizedText50"); }
    public static string LocalizedText51() { return Get("LocalizedText51"); }
    public static string LocalizedText52() { return Get("LocalizedText52"); }
    public static string LocalizedText53() { return Get("LocalizedText53"); }
    public static string LocalizedText54() { return Get("LocalizedText54"); }
    public static string LocalizedText55() { return Get("LocalizedText55"); }
    public static string LocalizedText56() { return Get("LocalizedText56"); }
    public static string LocalizedText57() { return Get("LocalizedText57"); }
    public static string LocalizedText58() { return Get("LocalizedText58"); }
    public static string LocalizedText59() { return Get("LocalizedText59"); }
    public static string LocalizedText60() { return Get("LocalizedText60"); }
    public static string LocalizedText61() { return Get("LocalizedText61"); }
    public static string LocalizedText62() { return Get("LocalizedText62"); }
    public static string LocalizedText63() { return Get("LocalizedText63"); }
    public static string LocalizedText64() { return Get("LocalizedText64"); }
    public static string LocalizedText65() { return Get("LocalizedText65"); }
    public static string LocalizedText66() { return Get("LocalizedText66"); }
    public static string LocalizedText67() { return Get("LocalizedText67"); }
    public static string LocalizedText68() { return Get("LocalizedText68"); }
    public static string LocalizedText69() { return Get("LocalizedText69"); }
    public static string LocalizedText70() { return Get("LocalizedText70"); }
    public static string LocalizedText71() { return Get("LocalizedText71"); }
    public static string LocalizedText72() { return Get("LocalizedText72"); }
    public static string LocalizedText73() { return Get("LocalizedText73"); }
    public static string LocalizedText74() { return Get("LocalizedText74"); }
    public static string LocalizedText75() { return Get("LocalizedText75"); }
    public static string LocalizedText76() { return Get("LocalizedText76"); }
    public static string LocalizedText77() { return Get("LocalizedText77"); }
    public static string LocalizedText78() { return Get("LocalizedText78"); }
    public static string LocalizedText79() { return Get("LocalizedText79"); }
    public static string LocalizedText80() { return Get("LocalizedText80"); }
    public static string LocalizedText81() { return Get("LocalizedText81"); }
    public static string LocalizedText82() { return Get("LocalizedText82"); }
    public static string LocalizedText83() { return Get("LocalizedText83"); }
    public static string LocalizedText84() { return Get("LocalizedText84"); }
}
