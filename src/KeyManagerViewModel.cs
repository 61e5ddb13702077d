/*
 * Sends a demo request for an e-mail address on a BackgroundWorker and reports the outcome through
 * Message, IsActivated and a StateChanged callback list. RequestDemoCommand calls StartRequest,
 * which marks the model busy and starts the worker. OnDoRequest checks the address, posts it as a
 * form body and packs the text and success into an ActivationResult. OnRequestCompleted copies
 * that result back, clears the busy flag and raises StateChanged. The busy flag disables the
 * command while a request runs.
 */
#region using

using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Input;
using GalteNix.Data.Factory;
using GalteNix.Data.Localization;

#endregion

#region ActivationResult
/// <summary>
/// Carries the outcome from the worker thread to the completion handler through
/// DoWorkEventArgs.Result.
/// </summary>
internal sealed class ActivationResult
{
    internal ActivationResult()
    {
    }

    public string Message { get; set; }

    public bool Activated { get; set; }
}
#endregion

#region DemoRequestViewModel
public sealed class DemoRequestViewModel : ViewModelBase
{
    #region FIELDS
    private ICommand _requestDemoCommand;
    private ICommand _cancelCommand;
    private bool _isRequesting;
    private bool _isBusy;
    private string _message;
    private string _email;
    private BackgroundWorker _worker;
    private EventHandler _stateChangedEventHandler;
    private bool _isActivated;
    #endregion

    #region PROPERTIES
    /// <summary>
    /// Set by StartRequest and cleared only by Cancel; a finished request leaves it true.
    /// </summary>
    public bool IsRequesting()
    {
        return this._isRequesting;
    }

    public string Message
    {
        get
        {
            return this._message;
        }
        set
        {
            if (value == this._message)
            {
                return;
            }

            this._message = value;
            OnPropertyChanged("Message");
        }
    }

    public string Email
    {
        get
        {
            return this._email;
        }
        set
        {
            if (this._email == value)
            {
                return;
            }

            this._email = value;
            OnPropertyChanged("Email");
        }
    }

    public bool IsBusy()
    {
        return this._isBusy;
    }

    public bool IsActivated()
    {
        return this._isActivated;
    }

    public ICommand RequestDemoCommand
    {
        get
        {
            if (this._requestDemoCommand == null)
            {
                this._requestDemoCommand = new RelayCommand((_) => StartRequest(),
                    _ => this.CanRequestDemo());
            }

            return this._requestDemoCommand;
        }
    }

    public ICommand CancelCommand
    {
        get
        {
            if (this._cancelCommand == null)
            {
                this._cancelCommand = new RelayCommand((_) => Cancel());
            }

            return this._cancelCommand;
        }
    }
    #endregion

    #region METHODS
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStateChangedHandler(EventHandler handler)
    {
        this._stateChangedEventHandler += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStateChangedHandler(EventHandler handler)
    {
        this._stateChangedEventHandler -= handler;
    }
    #endregion

    #region PRIVATE
    /// <summary>
    /// IsBusy is set in StartRequest and cleared in OnRequestCompleted, so the command is disabled
    /// between them; CommandManager decides when the UI asks again.
    /// </summary>
    private bool CanRequestDemo()
    {
        return !this.IsBusy();
    }

    private void SetActivated(bool activated)
    {
        this._isActivated = activated;
    }

    /// <summary>
    /// Clears the requesting flag and raises StateChanged; it leaves the worker and IsBusy as they
    /// are.
    /// </summary>
    private void Cancel()
    {
        this._isRequesting = false;
        OnStateChanged();
    }

    private void StartRequest()
    {
        this._isRequesting = true;
        this.Message = "Sending the demo request...";
        // A new worker is made for each request; handlers are attached before RunWorkerAsync so
        // none of its events are missed.
        this._worker = new BackgroundWorker();
        this._worker.RunWorkerCompleted += this.OnRequestCompleted;
        this._worker.WorkerSupportsCancellation = true;
        this._worker.WorkerReportsProgress = true;
        this._worker.DoWork += this.OnDoRequest;
        this._isBusy = true;
        if (!this._worker.IsBusy)
        {
            this._worker.RunWorkerAsync();
        }
    }

    private void OnDoRequest(object sender, DoWorkEventArgs e)
    {
        ILocalizationRepository localization = RepositoryFactory.GetLocalizationRepoInstance;
        // Sets this worker thread's culture to the configured language, so culture-sensitive work
        // done here follows that setting rather than the thread's own default.
        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture =
            new CultureInfo(localization.Settings.Language);
        ActivationResult result = new ActivationResult();
        // Detaches itself so this handler runs only once for this worker.
        this._worker.DoWork -= this.OnDoRequest;
        result.Message = "Requesting a demo...";

        // With no address nothing is sent: a failure result is stored in e.Result and returned,
        // after asking the worker to cancel.
        if (string.IsNullOrEmpty(this.Email))
        {
            result.Message = "Please enter an e-mail address.";
            result.Activated = false;
            this._worker.CancelAsync();
            e.Result = result;
            return;
        }

        string data;
        try
        {
            data = string.Format("email={0}", this.Email);
            // The server's response body becomes the message, and any response without an
            // exception counts as success; error status codes make GetResponse throw a
            // WebException, handled below.
            result.Message = Post("https://demo.example/request", data);
            result.Activated = true;
        }
        catch (WebException)
        {
            result.Message = "The server could not be reached.";
            result.Activated = false;
        }
        catch (Exception exception)
        {
            // Any other failure is logged and reported with a general message.
            result.Message = "The demo request could not be sent.";
            result.Activated = false;
            RepositoryFactory.GetLoggingInstance.LogException(exception);
        }

        e.Result = result;
    }

    private void OnRequestCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        this._isBusy = false;
        // Completion is raised on the thread that started the worker when that thread has a
        // synchronization context, so Message updates reach bindings from there; a null result
        // leaves Message and the activated flag unchanged.
        ActivationResult result = e.Result as ActivationResult;
        this._worker.RunWorkerCompleted -= this.OnRequestCompleted;
        if (result != null)
        {
            SetActivated(result.Activated);
            this.Message = result.Message;
            OnStateChanged();
        }
    }

    /// <summary>
    /// Writes the UTF-8 form body with its byte length as Content-Length, then reads the whole
    /// response as text.
    /// </summary>
    private string Post(string url, string data)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        byte[] bytes = Encoding.UTF8.GetBytes(data);
        request.ContentLength = bytes.Length;
        Stream requestStream = request.GetRequestStream();
        requestStream.Write(bytes, 0, bytes.Length);

        string responseText = string.Empty;
        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                responseText = reader.ReadToEnd();
            }
        }

        return responseText;
    }

    private void OnStateChanged()
    {
        EventHandler handler = this._stateChangedEventHandler;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }
    #endregion
}
#endregion
