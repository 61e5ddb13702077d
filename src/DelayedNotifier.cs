/*
 * Raises the registered completed handlers once a wait measured up to a stored deadline has
 * finished. Start computes the time left until the deadline and runs the Wait method of a new
 * SignalTimer asynchronously through a delegate's BeginInvoke. The completion callback then ends
 * that call and invokes the handlers on a worker thread rather than the caller's. The deadline
 * must be set before Start, and the token is only stored and returned.
 */
using System;
using System.Runtime.CompilerServices;

public sealed class DelayedNotifier
{
    #region Fields

    private CompletedHandler _completedHandlers;
    private DateTime _deadline;
    private Guid _token;

    #endregion // Fields
    #region Constructor
    /// <summary>
    /// Constructor.
    /// </summary>
    public DelayedNotifier()
    {
    }

    #endregion // Constructor

    #region Events
    /// <summary>
    /// Adds a handler that is called when the deadline has passed.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCompletedHandler(CompletedHandler handler)
    {
        _completedHandlers += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCompletedHandler(CompletedHandler handler)
    {
        _completedHandlers -= handler;
    }

    public delegate void CompletedHandler(object sender, EventArgs e);
    #endregion

    #region Public Properties
    /// <summary>
    /// The time after which the handlers are raised.
    /// </summary>
    /// <returns></returns>
    public DateTime GetDeadline()
    {
        return this._deadline;
    }

    public void SetDeadline(DateTime value)
    {
        _deadline = value;
    }

    public Guid GetToken()
    {
        return this._token;
    }

    public void SetToken(Guid value)
    {
        _token = value;
    }
    #endregion
    #region Public Methods
    public void Start()
    {
        OnTimeUpdate();
    }
    #endregion
    #region Private Helpers
    private void OnTimeUpdate()
    {
        DateTime now = DateTime.Now;
        // The remaining time is the deadline minus the local time now. A deadline 30 seconds ahead
        // gives a 30-second span, and a deadline already passed gives a negative span, which is
        // passed on as it is.
        TimeSpan span = this.GetDeadline().Subtract(now);

        SignalTimer timer = new SignalTimer();
        // Wrapping Wait in a delegate makes BeginInvoke possible, and the delegate is passed as
        // the state object so that the callback can call EndInvoke on it.
        DelayCheck handler = new DelayCheck(timer.Wait);
        AsyncCallback callback = new AsyncCallback(TimeoutCompleted);

        // Call the timer asychronousely unless thread has completed.
        handler.BeginInvoke(span, callback, handler);
    }

    private void TimeoutCompleted(IAsyncResult result)
    {
        // EndInvoke must run on the same delegate that began the call, and it rethrows any
        // exception from Wait, in which case the handlers are not reached.
        DelayCheck caller = (DelayCheck)result.AsyncState;

        // Call EndInvoke if thread has completed.
        caller.EndInvoke(result);

        CompletedHandler handlers = _completedHandlers;
        if (handlers != null)
            handlers(this, new EventArgs());
    }
    #endregion // Private Helpers

    private delegate bool DelayCheck(TimeSpan time);

}
