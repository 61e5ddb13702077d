using System;
using System.Windows;

namespace GalteNix.Client
{
    /// <summary>
    /// The music player over MusicPlayerViewModel; closing it disposes the view model, which stops
    /// the music.
    /// </summary>
    public sealed partial class MusicPlayerView : Window
    {
        public MusicPlayerView()
        {
            this.InitializeComponent();
            this.Closed += (sender, e) =>
            {
                IDisposable viewModel = this.DataContext as IDisposable;
                if (viewModel != null)
                {
                    viewModel.Dispose();
                }
            };
        }
    }
}
