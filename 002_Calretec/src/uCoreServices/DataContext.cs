/*
 * Keeps one shared navigation context: a current uState plus a back stack of earlier states, and
 * relays filter, layout, top-bar and viewport notifications as events. NavigateTo detaches the old
 * state, attaches the new one, pushes the old one unless the new state opts out, then raises
 * StateChangedEvent, OnViewModelUpdated and OnFilterChange in that order. PopLastState steps back
 * once without raising events. Stack entries dropped by RemoveFromNavigationStack or
 * CompletedAnimationFromTo have their views disposed when those views are IDisposable.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Microsoft.UI.Xaml;
using Calretec.Models;
using Calretec.WinUI;
using Calretec.WinUI.Infrastructure;
using uCoreServices.Interfaces;
using uCoreServices.Jobs;
using uPhoto.Controls;
using uStorage.Data;
using Calretec.BusinessLogic.Import;

namespace uCoreServices;

public class DataContext
{
    public static readonly DataContext Instance = new DataContext();

    private readonly List<uState> _stateStack = new List<uState>();
    /// <summary>
    /// Starts as a placeholder state, so the first NavigateTo pushes it onto the stack unless the
    /// target sets DontKeepPreviousScreen.
    /// </summary>
    private uState _currentState = new uState(null);

    public event OnStateChangedDelegate StateChangedEvent;

    public event EventHandler OnFilterChange;
    public event EventHandler<SortFilter> FilterChangeRequest;
    public event EventHandler OnViewModelUpdated;
    public event EventHandler OnViewPortUpdated;

    public uState CurrentState
    {
        get { return _currentState; }
    }

    /// <summary>
    /// These read through CurrentState on every access, so a collection fetched before navigating
    /// still belongs to the old state.
    /// </summary>
    public ObservableCollectionEx<ThumbInfo> Thumbnails => CurrentState.Thumbs;
    public ObservableCollectionEx<GroupInfo> Groups => CurrentState.Groups;
    public ObservableCollectionEx<ThumbInfo> Selection => CurrentState.Selection;
    public IThumbObject EventReplacer;
    public ThumbInfo CurrentFrame;
    public List<string> CallStack = new List<string>();
    public List<ThumbInfo> SecondSelection = new List<ThumbInfo>();
    public int ImportedRAWCount;
    public int Slideshow_Delay = 5;

    public string LastRawFile = string.Empty;


    public Calretec.BusinessLogic.Import.Job_Import ImportJob
    {
        // Picks the lowest-Rank (earliest) visible import job, or null when no visible Job_Import exists.
        get { return JobManager.Instance.GetJobs().OfType<Job_Import>().Where(x => x.Visible == true).OrderBy(l => l.Rank).FirstOrDefault(); }
    }




    public GroupInfo GetFirstVisibleGroup()
    {
        return Groups.FirstOrDefault(x => x.IsVisible == true);
    }

    public ThumbInfo GetFirstVisibleThumbnail()
    {
        return Thumbnails.FirstOrDefault(x => x.IsVisible == true);
    }

    public ThumbInfo GetFirstVisibleSelection()
    {
        return Selection.FirstOrDefault(x => x.IsVisible == true);
    }

    public bool CanGoBack
    {
        get { return _stateStack.Count > 0; }
    }

    public void PopLastState()
    {
        // On an empty stack nothing happens and the current state stays attached.
        if (_stateStack.Count > 0)
        {
            _currentState?.Unattach();
            _currentState = _stateStack.Last();
            _currentState.Attach();
            // The restored state leaves the stack only after it is made current; the state it
            // replaced is discarded, not pushed and not disposed.
            _stateStack.RemoveAt(_stateStack.Count - 1);
        }
    }

    public List<uState> NavigationStack
    {
        // Returns a copy, so callers cannot alter the real stack through it.
        get { return _stateStack.ToList(); }
    }

    public void RemoveFromNavigationStack(Predicate<uState> match)
    {
        // Walks backward so RemoveAt does not shift the indices still to be checked.
        for (int i = _stateStack.Count - 1; i >= 0; i--)
        {
            var state = _stateStack[i];
            // The current state is skipped even when it matches, so its view is never disposed
            // here.
            if (state != _currentState && match(state))
            {
                _stateStack.RemoveAt(i);
                (state.View as IDisposable)?.Dispose();
            }
        }
    }

    public void NavigateTo(uState state)
    {
        // Navigating to the state already shown raises no events and changes nothing.
        if (state == _currentState)
        {
            return;
        }

        _currentState?.Unattach();
        var oldState = _currentState;
        _currentState = state;
        _currentState.Attach();

        // With DontKeepPreviousScreen set, the old state is simply dropped, so Back skips over it.
        if (!state.DontKeepPreviousScreen)
        {
            _stateStack.Add(oldState);
        }

        // Handlers receive the new state first and the old one second.
        StateChangedEvent?.Invoke(_currentState, oldState);

        OnViewModelUpdated?.Invoke(CurrentState.View, null);
        OnFilterChange?.Invoke(this, null);
    }

    public void UpdateTopBar()
    {
        OnViewModelUpdated?.Invoke(CurrentState.View, null);
    }

    public void UpdateViewPort(object sender)
    {
        // The sender argument is ignored; the change goes out on the Messages bus, not through
        // OnViewPortUpdated.
        Calretec.BusinessLogic.Messages.Instance.Publish(new Calretec.BusinessLogic.ContextViewPortChanged(CurrentState));
    }

    public void ChangeFilter(SortFilter filter)
    {
        FilterChangeRequest?.Invoke(this, filter);
    }

    public event EventHandler<bool> OnFoldersLayoutChange;
    public void FoldersLayoutChange(bool e)
    {
        OnFoldersLayoutChange?.Invoke(this, e);
    }

    public event EventHandler<HolidayFilter> OnHolidayFilter;
    public void HolidaysFilterChange(HolidayFilter e)
    {
        OnHolidayFilter?.Invoke(this, e);
        // The top bar is refreshed only after every holiday-filter handler has run.
        UpdateTopBar();
    }


    public void CompletedAnimationFromTo(UIElement from, UIElement to, uState toState)
    {
        // History is wiped only when the current state is top-level and its view is not an
        // IImageView, after which CanGoBack is false.
        if (IsTopLevelState(CurrentState) == true)
        {
            if (CurrentState.View is not IImageView)
            {
                foreach (uState state in _stateStack)
                {
                    (state.View as IDisposable)?.Dispose();
                }
                _stateStack.Clear();
            }
        }
    }

    /// <summary>
    /// A state counts as top-level when its selected object is one of the listed node types, a
    /// Folder or a FirstPath; anything else, null included, gives false.
    /// </summary>
    public bool IsTopLevelState(uState state)
    {
        var selObj = state.SelectedObject;
        if (selObj is Node_Home
            || selObj is Node_Events
            || selObj is Node_Photos
            || selObj is Node_Faces
            || selObj is Node_Faces_Unnamed
            || selObj is Node_Map
            || selObj is Node_Years
            || selObj is Node_Months
            || selObj is Node_Favorites
            || selObj is Node_Duplicates
            || selObj is Node_Tagged
            || selObj is Node_Trash
            || selObj is Node_MediaType
            || selObj is Node_LastImport
            || selObj is uStorage.Data.Folder
            || selObj is FirstPath)
            return true;
        return false;
    }

}
