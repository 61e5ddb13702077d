/// <summary>
/// Mindscape WPF schedule item that carries a settable schedule name and raises no change
/// notification.
/// </summary>
public sealed class NamedScheduleItem : Mindscape.WpfElements.ScheduleItem
{
    private string _scheduleName;

    public string ScheduleName
    {
        get
        {
            return this._scheduleName;
        }
        set
        {
            this._scheduleName = value;
        }
    }
}
