using System;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows;

public sealed class ActionItem : ViewModelBase
{
    /// <summary>
    /// Only the command is required; a null text is accepted and stored.
    /// </summary>
    public ActionItem(string text, ICommand command)
    {
        if (command == null)
            throw new ArgumentNullException("command");

        // Text is not declared in this class and must come from ViewModelBase.
        this.Text = text;

        this.Command = command;
    }

    /// <summary>
    /// Initializes a new instance of ActionItem.
    /// </summary>
    /// <param name="text">The text of the item.</param>
    /// <param name="command">The command to execute.</param>
    /// <param name="imageSource">The source of the item's icon.</param>
    public ActionItem(string text, ICommand command, string imageSource)
    {
        if (command == null)
            throw new ArgumentNullException("command");

        this.Text = text;
        this.Command = command;
        this.IconSource = imageSource;
    }

    private ICommand _command;

    /// <summary>
    /// This is what will be executed when the <see cref="ActionItem"/> is executed.
    /// </summary>
    public ICommand Command
    {
        get { return _command; }
        // The private setters make the command and icon fixed after construction.
        private set { _command = value; }
    }

    private string _iconSource;

    /// <summary>
    /// This is used to determine the source of the image of the item.
    /// </summary>
    public string IconSource
    {
        get { return _iconSource; }
        private set { _iconSource = value; }
    }
}
