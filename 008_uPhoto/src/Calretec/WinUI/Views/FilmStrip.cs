/*
 * Shows a horizontal row of photo thumbnails in a ListView. Initialize copies the photos into a
 * list used as the items source. Each click publishes FilmstripImageTapped with the clicked
 * ThumbInfo. A FilmstripScrollTo message, handled on the UI thread, selects its photo and scrolls
 * it into view. Each thumbnail is read from the database whenever a container receives an item.
 * Dispose ends only the message subscription.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using Calretec.BusinessLogic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media.Imaging;
using uPhoto.Controls;
using uStorage;

namespace Calretec.WinUI
{
    /// <summary>
    /// The strip of thumbnails under the photo in the viewer: the photos of the screen in a row.
    /// A click on one publishes FilmstripImageTapped; FilmstripScrollTo brings a photo into view.
    /// Thumbnails are read from the library's thumbnail store as their items come into view.
    /// </summary>
    public sealed class FilmStrip : UserControl, IDisposable
    {
        /// <summary>
        /// The template's root is an Image, which OnContainerContentChanging relies on.
        /// UniformToFill crops each thumbnail to a 96 by 96 square.
        /// </summary>
        private const string ItemTemplate =
            "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
            "<Image Width=\"96\" Height=\"96\" Stretch=\"UniformToFill\"/></DataTemplate>";

        private readonly ListView list = new ListView
        {
            SelectionMode = ListViewSelectionMode.Single,
            IsItemClickEnabled = true,
        };

        private readonly IDisposable scrollSubscription;

        public FilmStrip()
        {
            list.ItemTemplate = (DataTemplate)XamlReader.Load(ItemTemplate);
            list.ItemsPanel = (ItemsPanelTemplate)XamlReader.Load(
                "<ItemsPanelTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
                "<ItemsStackPanel Orientation=\"Horizontal\"/></ItemsPanelTemplate>");
            ScrollViewer.SetHorizontalScrollBarVisibility(list, ScrollBarVisibility.Auto);
            ScrollViewer.SetHorizontalScrollMode(list, ScrollMode.Enabled);
            ScrollViewer.SetVerticalScrollMode(list, ScrollMode.Disabled);
            list.ContainerContentChanging += OnContainerContentChanging;
            list.ItemClick += (sender, e) => Messages.Instance.Publish(new FilmstripImageTapped((ThumbInfo)e.ClickedItem));
            Content = list;

            // ObserveOnUI makes OnScrollTo touch the list on the UI thread whatever thread
            // published the message.
            scrollSubscription = Messages.Instance.Observe<FilmstripScrollTo>().ObserveOnUI().Subscribe(OnScrollTo);
        }

        /// <summary>Shows these photos in the strip.</summary>
        public void Initialize(IEnumerable<ThumbInfo> thumbs)
        {
            // A List is stored because OnScrollTo ignores messages unless ItemsSource is a List of
            // ThumbInfo. Later changes to the caller's sequence are not shown.
            list.ItemsSource = thumbs.ToList();
        }

        private void OnScrollTo(FilmstripScrollTo message)
        {
            // The message is ignored when the target is null, the strip is empty, or the photo is
            // not among its items. Contains uses ThumbInfo's own equality.
            if (message.target == null || !(list.ItemsSource is List<ThumbInfo> items) || !items.Contains(message.target))
            {
                return;
            }
            list.SelectedItem = message.target;
            list.ScrollIntoView(message.target);
        }

        private void OnContainerContentChanging(ListViewBase sender, ContainerContentChangingEventArgs args)
        {
            // Containers going back to the recycle queue are skipped, and so is any root that is
            // not an Image.
            if (args.InRecycleQueue || !(args.ItemContainer.ContentTemplateRoot is Image image))
            {
                return;
            }
            image.Source = LoadThumbnail(args.Item as ThumbInfo);
        }

        private static BitmapImage LoadThumbnail(ThumbInfo thumb)
        {
            if (thumb?.DBObject == null)
            {
                return null;
            }
            // The database stream is disposed when this block ends, so its bytes are first copied
            // into a MemoryStream that the bitmap keeps reading from.
            using (Stream stream = DB.DBInstance.Executor.Thumbnails_GetThumbnail(thumb.DBObject))
            {
                if (stream == null)
                {
                    return null;
                }
                var copy = new MemoryStream();
                stream.CopyTo(copy);
                // CopyTo leaves the copy positioned at its end, so it is rewound before the bitmap
                // reads it.
                copy.Position = 0;
                var bitmap = new BitmapImage();
                bitmap.SetSource(copy.AsRandomAccessStream());
                return bitmap;
            }
        }

        public void Dispose()
        {
            scrollSubscription.Dispose();
        }
    }
}
