/*
 * Abstract base for view models that holds a bag of Rx subscriptions, an optional view element and
 * a uState. It offers empty virtual hooks for collection, selection and attach events for
 * subclasses to override.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using M = Microsoft;
using Sentry;
using System;
using uPhoto;
using System.Collections.Specialized;
using System.Reactive.Disposables;
using uCoreServices;

namespace Calretec.WinUI.ViewModels;

// ooo  ContextViewModel
//
public abstract class ContextViewModel : ObservableObject, IDisposable
{

    protected readonly CompositeDisposable Subscriptions = new CompositeDisposable();
    private uState state;

    public ContextViewModel()
    {
    }

    public M.UI.Xaml.UIElement View;
    public uState State { get => state; set => state = value; }

    protected virtual void Groups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
    }
    protected virtual void Selection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
    }
    protected virtual void Thumbs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
    }
    protected virtual void SelectedObject_Changed()
    {
    }

    public virtual void Attach()
    {
    }

    /// <summary>
    /// Clear disposes every subscription in the bag and empties it, but leaves the bag usable for
    /// new ones.
    /// </summary>
    public void Dispose()
    {
        Subscriptions.Clear();
    }
}
