/// <summary>
/// A calendar item that also carries a speaker and a featured flag.
/// </summary>
public sealed class SpeakerScheduleItem : Mindscape.WpfElements.ScheduleItem
{
    private string _speaker;
    private bool _live;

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

    /// <summary>
    /// Reads the _live field; the accessor name and field name differ.
    /// </summary>
    public bool GetIsFeatured()
    {
        return this._live;
    }

    public void SetIsFeatured(bool value)
    {
        this._live = value;
    }
}
