/// <summary>
/// A dialog asking the user for a line of text.
/// </summary>
public sealed class InputDialogViewModel : ValidatedDialogViewModel
{
    /// <summary>
    /// Private member of Input.
    /// </summary>
    private string input;

    /// <summary>
    /// Gets or sets the text entered by the user.
    /// </summary>
    public string Input
    {
        get
        {
            return this.input;
        }

        set
        {
            if (value == this.input)
            {
                return;
            }

            this.input = value;
            this.OnPropertyChanged("Input");
        }
    }

    /// <summary>
    /// Gets a value indicating whether the input holds more than white space.
    /// </summary>
    public override bool IsValid
    {
        get
        {
            bool isValid = false;

            // Null and empty input are invalid. Text made only of white space is invalid too,
            // after Trim.
            if (!string.IsNullOrEmpty(this.Input))
            {
                isValid = this.Input.Trim().Length > 0;
            }

            return isValid;
        }
    }
}
