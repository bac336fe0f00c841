/*
 * Owns the CompositeDisposable that derived view models add their subscriptions to, so one Dispose
 * releases them all.
 */
using System;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Windows;

namespace MyNote.ViewModels
{
    public abstract class ViewModelBase : IDisposable
    {
        protected CompositeDisposable Disposables { get; private set; }
        public ViewModelBase()
        {
            Disposables = new CompositeDisposable();
        }

        void IDisposable.Dispose()
        {
            Disposables.Dispose();
        }

        public void Dispose()
        {
            // The public Dispose runs on the UI dispatcher, while the explicit IDisposable.Dispose
            // disposes on the calling thread.
            Application.Current.Dispatcher.Invoke(() => { Disposables?.Dispose(); });
        }
    }
}
