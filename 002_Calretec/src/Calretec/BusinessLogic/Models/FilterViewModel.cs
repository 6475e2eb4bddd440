/*
 * Exposes a sort filter to menu bindings as checked flags derived from the FilterOption bit field:
 * content flags test single bits, and file-type flags test format bits. Set replaces the filter
 * and copies its title into the observable FilterTitle.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml.Controls;
using uCoreServices;
using Calretec.WinUI.ViewModels;

namespace Calretec.BusinessLogic.Models
{
    public partial class FilterViewModel : ContextViewModel
    {
        public SortFilter filter = new();
        [ObservableProperty] private string filterTitle;

        /// <summary>
        /// Checked only when no bit is set; for example, FiveStars alone makes this false and
        /// menu5StarsChecked true.
        /// </summary>
        public bool menuAllItemsChecked { get => filter == null ? false : filter.Filter == FilterOption.None; }
        public bool menu5StarsChecked { get => filter == null ? false : (filter.Filter & FilterOption.FiveStars) == FilterOption.FiveStars; }
        public bool menuEditedChecked { get => filter == null ? false : (filter.Filter & FilterOption.Edited) == FilterOption.Edited; }
        public bool menuPhotosChecked { get => filter == null ? false : (filter.Filter & FilterOption.Photos) == FilterOption.Photos; }
        public bool menuVideosChecked { get => filter == null ? false : (filter.Filter & FilterOption.Videos) == FilterOption.Videos; }
        /// <summary>
        /// Checked when none of BasicFormats, RAW or Heic is set; these file-type flags read the
        /// filter with no null check, so they need a non-null filter.
        /// </summary>
        public bool menuFileTypesAllChecked { get => !(filter.Filter.HasFlag(FilterOption.BasicFormats) 
                        || filter.Filter.HasFlag(FilterOption.RAW) 
                        || filter.Filter.HasFlag(FilterOption.Heic)); }
        public bool menuFileTypesBasicChecked { get => filter.Filter.HasFlag(FilterOption.BasicFormats); }
        public bool menuFileTypesRAWChecked { get => filter.Filter.HasFlag(FilterOption.RAW); }
        public bool menuFileTypesHeicChecked { get => filter.Filter.HasFlag(FilterOption.Heic); }

        /// <summary>
        /// Expects a non-null filter, since its Title is read directly.
        /// </summary>
        public void Set(SortFilter filter)
        {
            this.filter = filter;
            FilterTitle = filter.Title;
            OnPropertyChanged(nameof(filter));
        }
    }
}
