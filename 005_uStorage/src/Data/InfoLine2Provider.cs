/*
 * Builds InfoPanel2ViewModel summaries for the info panel, for one album, event or picture file,
 * or for a selection of them. The two public entry points dispatch on runtime type to private
 * per-kind builders. Those builders read names, descriptions and metadata from the objects and get
 * file counts and sizes from the Executor field, so Executor must be assigned before either entry
 * point is called. Multi-selection builders ignore items of other kinds. They widen date ranges
 * from sentinel start values, so the results can still hold DateTime.MinValue or MaxValue, which
 * IsDateOK detects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uStorage.Data;

using Calretec.UI.UIBlocks;

namespace uStorage.Data
{
    public class InfoLine2Provider
    {
        public InstanceExecutor Executor;
        /// <summary>
        /// False for either sentinel, which is what the multi-selection date ranges keep when
        /// nothing widened them.
        /// </summary>
        internal bool IsDateOK(DateTime date)
        {
            return (date != DateTime.MinValue && date != DateTime.MaxValue);
        }

        public InfoPanel2ViewModel GetInfoForSingle(uCoreServices.Interfaces.IThumbObject obj)
        {
            // Each kind gets its own builder; any other IThumbObject, or null, yields null.
            if (obj is Album)
                return Album_GetInfoForSingle(obj as Album);
            if (obj is Event)
                return Event_GetInfoForSingle(obj as Event);
            if(obj is PictureFile)
                return PictureFile_GetInfoForSingle(obj as PictureFile);

            return null;
        }
        /// <summary>
        /// Requires at least one element, because only objects[0] decides which builder handles the
        /// whole list.
        /// </summary>
        public InfoPanel2ViewModel GetInfoForMultiple(List<object> objects)
        {
            if (objects[0] is Album)
                return Album_GetInfoForMultiple(objects);
            if (objects[0] is Event)
                return Event_GetInfoForMultiple(objects);
            if (objects[0] is PictureFile)
                return PictureFile_GetInfoForMultiple(objects);

            return null;
        } 

        //---------------------------------------------
        // Album
        //---------------------------------------------
        InfoPanel2ViewModel Album_GetInfoForSingle(Album album)
        {
            return new InfoPanel2ViewModel
            {
                Title = album.GetName(),
                Count = this.Executor.PictureFileParent_FilesCount(album),
                Length = this.Executor.PictureFileParent_GetFilesSize(album),
                Description = album.GetDescription(),
                Model = album
            };
        }
        InfoPanel2ViewModel Album_GetInfoForMultiple(List<object> objects)
        {
            // Count reports albums, while the file total only appears in the title: two albums
            // holding 3 and 5 files give Count 2 and a title of "2 … (8 …)".
            Int32 sumFiles_Count = 0;
            Int32 sumAlbums_Count = 0;
            Int64 sum_Length = 0;
            // Items that are not albums are skipped, so a mixed list is summarised by its albums
            // alone.
            foreach(object o in objects)
                if(o is Album)
                {
                    sumAlbums_Count++;
                    sumFiles_Count += this.Executor.PictureFileParent_FilesCount(o as Album);
                    sum_Length += this.Executor.PictureFileParent_GetFilesSize(o as Album);
                }
            return new InfoPanel2ViewModel()
            {   
                Title = String.Format("{0} {1} ({2} {3})", sumAlbums_Count, uPhoto.TR.General.albums, sumFiles_Count, uPhoto.TR.General.photos),
                Count = sumAlbums_Count,
                Length = sum_Length,
                Multiple = true
            };
        }

        //---------------------------------------------
        // Event
        //---------------------------------------------
        InfoPanel2ViewModel Event_GetInfoForSingle(Event ev)
        {
            InfoPanel2ViewModel retVal = new InfoPanel2ViewModel()
            {
                Title = ev.GetName(),
                DateStart = ev.dtStart,
                DateEnd = ev.dtEnd,
                Description = ev.GetDescription(),
                Model = ev
            };
            // Length and Count are passed as out arguments, which C# allows only for fields, so
            // the executor fills both in a single call.
            this.Executor.PictureFileParent_Get_FilesSizeAndCount(ev, out retVal.Length, out retVal.Count, null);
            return retVal;
        }
        InfoPanel2ViewModel Event_GetInfoForMultiple(List<object> objects)
        {
            // Seeded inverted so the first event overwrites both; with no events the sentinels
            // remain and IsDateOK reports them.
            DateTime sum_DtStart    = DateTime.MaxValue;
            DateTime sum_DtEnd      = DateTime.MinValue;
            List<PictureFileParent> lst_events = new List<PictureFileParent>();

            foreach(object o in objects)
                if (o is Event)
                {
                    Event e = (o as Event);
                    lst_events.Add(e);
                    // Keeps the earliest start and latest end, giving one span that covers every
                    // selected event.
                    sum_DtStart = e.DtStart < sum_DtStart ? e.DtStart : sum_DtStart;
                    sum_DtEnd = e.DtEnd > sum_DtEnd ? e.DtEnd : sum_DtEnd;
                }

            Int64 size = 0;
            // Files of all selected events are fetched together and their MetaDataArray.Length
            // values summed, instead of using a per-event size call.
            List<PictureFile> files = this.Executor.Get_FilesOfParents(lst_events);
            files.ForEach(x => { size += x.MetaDataArray.Length; });

            return new InfoPanel2ViewModel()
            {
                Title       = String.Format("{0} {1} ({2} {3})", lst_events.Count, uPhoto.TR.General.events, files.Count, uPhoto.TR.General.photos),
                DateStart   = sum_DtStart,
                DateEnd     = sum_DtEnd,
                Count       = lst_events.Count,
                Length      = size,
                Multiple    = true
            };
        }

        //---------------------------------------------
        // PictureFile
        //---------------------------------------------
        InfoPanel2ViewModel PictureFile_GetInfoForSingle(PictureFile pic)
        {
            return new InfoPanel2ViewModel()
            {
                Model = pic,
                Image = true,
                Title = pic.GetFullFileName(),
                FileFormat = pic.FileFormat,
                Length = pic.MetaDataArray.Length,
                Description = pic.GetDescription(),
                Date = pic.MetaDataArray.EXIF_TimeDigitized,
                Keywords = pic.MetaDataArray.IPTC_Keywords.OrderBy(x => x).ToList()
            };
        }
        InfoPanel2ViewModel PictureFile_GetInfoForMultiple(List<object> objects)
        {
            // Minimum and maximum digitized time across the selection, seeded inverted as for
            // events.
            DateTime sum_Date   = DateTime.MaxValue;
            DateTime sum_Date2  = DateTime.MinValue;
            List<String> sum_Keywords = new List<String>();
            Int32 sum_Count = 0;
            Int64 sum_Length = 0;
            foreach (object o in objects)
                if (o is PictureFile)
                {
                    PictureFile pic = o as PictureFile;
                    sum_Date    = pic.MetaDataArray.EXIF_TimeDigitized < sum_Date ? pic.MetaDataArray.EXIF_TimeDigitized : sum_Date;
                    sum_Date2   = pic.MetaDataArray.EXIF_TimeDigitized > sum_Date2 ? pic.MetaDataArray.EXIF_TimeDigitized : sum_Date2;
                    sum_Count++;
                    sum_Length += pic.MetaDataArray.Length;
                    // Keeps each keyword only once; the linear Contains check costs more as the
                    // union grows.
                    foreach (String key in pic.MetaDataArray.IPTC_Keywords)
                        if (!sum_Keywords.Contains(key))
                            sum_Keywords.Add(key);
                }
            // Sorted so the panel lists keywords alphabetically, the same order as for a single
            // picture.
            sum_Keywords.Sort();
            return new InfoPanel2ViewModel()
            {
                Title = String.Format("{0} {1}", sum_Count, uPhoto.TR.General.photos),
                DateStart = sum_Date,
                DateEnd = sum_Date2,
                Count = sum_Count,
                Length = sum_Length,
                Keywords = sum_Keywords,
                Multiple = true
            };
        }
    }
}
