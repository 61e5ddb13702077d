using System;

/// <summary>
/// Event data carrying a message.
/// </summary>
public sealed class MessageEventArgs : EventArgs
{
    private string message;

    /// <summary>
    /// Initializes a new instance of <see cref="MessageEventArgs"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    public MessageEventArgs(string message)
    {
        this.SetMessage(message);
    }

    /// <summary>
    /// Gets the message.
    /// </summary>
    /// <returns>The message.</returns>
    public string GetMessage()
    {
        return this.message;
    }

    private void SetMessage(string value)
    {
        this.message = value;
    }
}
