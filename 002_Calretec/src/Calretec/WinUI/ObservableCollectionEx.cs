/*
 * ObservableCollection subclass whose null-guarded add and insert report skipped nulls to Sentry
 * instead of throwing. Its bulk operations write straight into the backing list and raise one
 * change notification per call instead of one per item. They cast Items to List<T> and call
 * CheckReentrancy before changing anything.
 */
using Sentry;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using uPhoto;

namespace Calretec.WinUI
{

    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {

        #region NotNull

        /// <summary>
        /// CallerMemberName and CallerLineNumber are filled in by the compiler at the call site, so
        /// the report names where the null came from. Returns false when nothing was added.
        /// </summary>
        public bool AddNotNull(T item, [CallerMemberName] string caller = null, [CallerLineNumber] int line = 0)
        {
            if (item == null)
            {
                LogSkippedItem(nameof(item), caller, line);
                return false;
            }
            Add(item);
            return true;
        }

        public bool InsertNotNull(int index, T item, [CallerMemberName] string caller = null, [CallerLineNumber] int line = 0)
        {
            if (item == null)
            {
                LogSkippedItem(nameof(item), caller, line);
                return false;
            }
            Insert(index, item);
            return true;
        }

        /// <summary>
        /// The exception only carries the report and is never thrown. Caller and line go both into
        /// its text and into scope extras, together with the current stack trace.
        /// </summary>
        private void LogSkippedItem(string item, string caller, int line)
        {
            string message = @"uObservableCollectionEx.Skipped";
            Exception exception = new ArgumentNullException(message, $"{GetType().Name}.{item}.<{caller}>. Size:{line}");
            SentrySdk.CaptureException(exception, scope =>
            {
                scope.SetExtra("Caller", caller);
                scope.SetExtra("Line", line);
                scope.SetExtra("StackTrace", Environment.StackTrace);
            });
        }

        /// <summary>
        /// Adds everything with a single Add notification whose starting index is the old Count,
        /// e.g. adding 3 items to a collection of 5 reports them at index 5.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }
            CheckReentrancy();
            // Materialised once, so a lazy sequence is enumerated a single time and the same list
            // can be passed in the event.
            items = items.ToList();
            int count = Count;
            (Items as List<T>).EnsureCapacity(Items.Count + items.Count());
            (Items as List<T>).AddRange(items);

            // An empty range raises no event.
            if (items.Count() == 0) return;

            // The IList cast succeeds because items was turned into a List above.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (IList)items, count));
        }

        #region Inherited

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
        }

        #endregion

        /// <summary>
        /// Matches are collected in a first pass because the collection cannot be changed while it
        /// is enumerated. Returns the number removed; with no matches it returns 0 and raises no
        /// event.
        /// </summary>
        public int RemoveAll(Predicate<T> match)
        {
            if (match == null)
            {
                throw new ArgumentNullException(nameof(match));
            }
            CheckReentrancy();
            List<T> removedItems = new List<T>();
            foreach (T item in this)
            {
                if (match(item))
                {
                    removedItems.Add(item);
                }
            }
            if (removedItems.Count == 0)
            {
                return 0;
            }
            foreach (T item in removedItems)
            {
                // Removing through Items skips per-item notifications. Each call removes the first
                // equal element, so an item matched twice is removed twice.
                Items.Remove(item);
            }
            // Count and the indexer ("Item[]") are announced explicitly because changes made
            // through Items raise no property events of their own.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // Reset tells listeners to reload the whole list, since the removed items have no single index.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

            return removedItems.Count;
        }

        /// <summary>
        /// Replaces the whole contents in one step and sends a single Reset, even when items is
        /// empty.
        /// </summary>
        public void SetContent(IEnumerable<T> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }
            CheckReentrancy();
            Items.Clear();
            (Items as List<T>).AddRange(items);
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion

    }

}
