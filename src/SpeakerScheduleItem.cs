/// <summary>
/// Mindscape WPF schedule item that holds a speaker name and a featured flag, both stored as plain
/// values with no change notification.
/// </summary>
public sealed class SpeakerScheduleItem : Mindscape.WpfElements.ScheduleItem
{
    private string _speaker;
    private bool _isFeatured;

    public string Speaker
    {
        get
        {
            return this._speaker;
        }
        set
        {
            this._speaker = value;
        }
    }

    public bool GetIsFeatured()
    {
        return this._isFeatured;
    }

    public void SetIsFeatured(bool value)
    {
        this._isFeatured = value;
    }
}
