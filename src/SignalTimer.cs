using System.Threading;

public sealed class SignalTimer {
    private Timer timer = null;
    /// <summary>
    /// Created unsignaled; an AutoResetEvent releases one waiter per Set.
    /// </summary>
    private AutoResetEvent timerCallSemaphore = new AutoResetEvent(false);
}
