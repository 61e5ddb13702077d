/// <summary>
/// Holds shared configuration values as public static fields, mostly strings plus a poll interval
/// of 1000 milliseconds, one second. None of them is const or readonly, so any code in the assembly
/// can reassign them at run time, and every later reader sees the new value.
/// </summary>
internal sealed class ApplicationConstants
{
    public static string ConfigText1 = "QwiXchedule.Client";

    public static string ConfigText2 = "0.4, System.QwiXchedule.Client";

    public static string ConfigText3 = "QwiXchedule.Client.Schedulers";

    public static string ConfigText4 = string.Empty;

    public static int PollIntervalMilliseconds = 1000;

    public static string ConfigText5 = "Android";

    public static string ConfigText6 = "OnceScheduler";

    public static string ConfigText7 = "WeeklyScheduler";

    public static string ConfigText8 = "FileName";

    public static string ConfigText9 = "Description";

    public static string ConfigText10 = "Ringsequence";

    public static string ConfigText11 = string.Empty;

    public static string ConfigText12 = string.Empty;
}
