/// <summary>
/// Dialog view model that reports itself as valid in every state.
/// </summary>
public sealed class NotificationDialogViewModel : ValidatedDialogViewModel
{
    public NotificationDialogViewModel()
    {
    }

    public override bool IsValid
    {
        get { return true; }
    }
}
