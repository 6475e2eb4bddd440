using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using uStorage.ViewModel;

namespace uStorage.Data
{
    /// <summary>
    /// The multi-selection summaries GetInfoForMultiple dispatches to, and the cached delegates of
    /// the single-item builders.
    /// </summary>
    public partial class InfoLine2Provider
    {
        /// <summary>
        /// Count holds the number of albums; the photo total only appears in the title. Items of
        /// another type are skipped.
        /// </summary>
        private static InfoPanel2ViewModel GetInfoForAlbums<T>(IEnumerable<T> objects)
        {
            int albumsCount = 0;
            int filesCount = 0;
            long length = 0;
            using (new DBSessionRead(DB.DBInstance))
            {
                foreach (Album album in objects.OfType<Album>())
                {
                    albumsCount++;
                    filesCount += DB.DBInstance.Executor.PictureFileParent_FilesCount(album);
                    length += DB.DBInstance.Executor.PictureFileParent_GetFilesSize(album);
                }
            }
            return new InfoPanel2ViewModel
            {
                Title = string.Format("{0} {1} ({2} {3})", albumsCount, uPhoto.TR.Count.albums, filesCount, uPhoto.TR.Count.photos),
                Count = albumsCount,
                Length = length,
                Multiple = true
            };
        }

        /// <summary>
        /// Dates span the earliest start to the latest end; size and photo count come from the one
        /// file list of all the selected events together. With no events the dates stay inverted
        /// (MaxValue, MinValue), which IsValidDate rejects.
        /// </summary>
        private static InfoPanel2ViewModel GetInfoForEvents<T>(IEnumerable<T> objects)
        {
            DateTime dateStart = DateTime.MaxValue;
            DateTime dateEnd = DateTime.MinValue;
            List<PictureFileParent> events = new List<PictureFileParent>();
            foreach (Event ev in objects.OfType<Event>())
            {
                events.Add(ev);
                dateStart = ev.DtStart < dateStart ? ev.DtStart : dateStart;
                dateEnd = ev.DtEnd > dateEnd ? ev.DtEnd : dateEnd;
            }
            List<PictureFile> files;
            using (new DBSessionRead(DB.DBInstance))
            {
                files = DB.DBInstance.Executor.Get_FilesOfParents(events);
            }
            return new InfoPanel2ViewModel
            {
                Title = string.Format("{0} {1} ({2} {3})", events.Count, uPhoto.TR.General.events, files.Count, uPhoto.TR.Count.photos),
                DateStart = dateStart,
                DateEnd = dateEnd,
                Count = events.Count,
                Length = files.Sum(file => file.MetaDataArray.Length),
                Multiple = true
            };
        }

        /// <summary>
        /// Summarises the photos of the selection: dates, size, places, loose GPS points, the
        /// group caption, people and the keywords of all photos (each once, sorted). The keywords
        /// are gathered in batches on several threads.
        /// </summary>
        private static InfoPanel2ViewModel GetInfoForPictures<T>(IEnumerable<T> objects)
        {
            if (SelectorCache<T>.PredicateSelector == null)
            {
                SelectorCache<T>.PredicateSelector = new Func<T, bool>(SelectorCache<T>.Instance.IsPictureFile);
            }
            if (SelectorCache<T>.PictureSelector == null)
            {
                SelectorCache<T>.PictureSelector = new Func<T, PictureFile>(SelectorCache<T>.Instance.AsPictureFile);
            }
            PhotoGroupBuilder<T> builder = new PhotoGroupBuilder<T>();
            builder.Files = objects.Where(SelectorCache<T>.PredicateSelector).Select(SelectorCache<T>.PictureSelector).ToList();
            builder.Info = new InfoPanel2ViewModel
            {
                Title = string.Format("{0} {1}", builder.Files.Count, uPhoto.TR.Count.photos),
                Count = builder.Files.Count,
                Multiple = true
            };
            builder.SetDateStart();
            builder.SetDateEndAndLocations();
            builder.SetLength();
            builder.SetGpsPoints();
            builder.SetDynamicGroup();
            builder.SetFaces();

            builder.KeywordSet = new ConcurrentDictionary<string, byte>();
            Parallel.ForEach(builder.Files.Chunk(100), builder.CollectKeywords);
            if (SelectorCache<T>.KeywordTransform == null)
            {
                SelectorCache<T>.KeywordTransform = new Func<string, string>(SelectorCache<T>.Instance.Identity);
            }
            builder.Info.Keywords = builder.KeywordSet.Keys.OrderBy(SelectorCache<T>.KeywordTransform).ToList();
            return builder.Info;
        }

        private sealed partial class CallbackCache
        {
            /// <summary>
            /// Keywords sort by their own text.
            /// </summary>
            internal string KeywordKey(string keyword)
            {
                return keyword;
            }

            /// <summary>
            /// Faces_GetDistinct gives every face its person; one without is broken data.
            /// </summary>
            internal bool IsInvalidFace(FaceViewModel face)
            {
                return face.Person == null;
            }

            /// <summary>
            /// The panel shows named people only; unnamed clusters are left out.
            /// </summary>
            internal bool IsValidFace(FaceViewModel face)
            {
                return !face.Person.Unnamed;
            }
        }
    }
}
