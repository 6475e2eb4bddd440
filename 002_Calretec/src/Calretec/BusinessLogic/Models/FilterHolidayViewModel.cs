/*
 * Exposes a holiday filter to menu bindings as read-only checked flags, each reading one field of
 * the held filter and returning false while that filter is null. Set swaps in a new filter and
 * raises a change notification.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml.Controls;
using uCoreServices;
using Calretec.WinUI.ViewModels;

namespace Calretec.BusinessLogic.Models
{
    public partial class FilterHolidayViewModel : ContextViewModel
    {
        public HolidayFilter filter = new();
        [ObservableProperty] private string filterTitle;

        public bool menuAllChecked { get => filter == null ? false : filter.All; }
        public bool menuUSChecked { get => filter == null ? false : filter.USNational; }
        public bool menuChristianChecked { get => filter == null ? false : filter.Christian; }
        public bool menuHebrewChecked { get => filter == null ? false : filter.Hebrew; }
        public bool menuHalloweenChecked { get => filter == null ? false : filter.Halloween; }
        public bool menuValentyneChecked { get => filter == null ? false : filter.Valentyne; }

        /// <summary>
        /// Clears the title instead of taking one from the filter; a null argument makes every menu
        /// flag false.
        /// </summary>
        public void Set(HolidayFilter filter)
        {
            this.filter = filter;
            FilterTitle = string.Empty;
            OnPropertyChanged(nameof(filter));
        }
    }
}
