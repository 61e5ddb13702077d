using System;
using System.Threading;

public sealed class SignalTimer {
    private Timer timer = null;
    /// <summary>
    /// Created unsignaled; an AutoResetEvent releases one waiter per Set.
    /// </summary>
    private AutoResetEvent timerCallSemaphore = new AutoResetEvent(false);

    /// <summary>
    /// Blocks until the span has passed (at once for a negative span), then returns true.
    /// </summary>
    public bool Wait(TimeSpan span)
    {
        if (span < TimeSpan.Zero)
        {
            span = TimeSpan.Zero;
        }

        using (timer = new Timer(_ => timerCallSemaphore.Set(), null, span, Timeout.InfiniteTimeSpan))
        {
            timerCallSemaphore.WaitOne();
        }

        return true;
    }
}
