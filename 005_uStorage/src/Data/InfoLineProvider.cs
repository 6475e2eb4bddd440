/*
 * Builds the label-and-value rows an info panel shows for one selected album, event or picture, or
 * for a multi-selection of them. The public entry points dispatch on the runtime type of the
 * object, or of the first object in a list, to a private builder for that type. Album and event
 * builders ask the Executor for file counts and sizes, while picture builders read straight from
 * each file's MetaDataArray. Each builder returns a new list whose order is the order the rows
 * appear in, and unknown types give null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uCoreServices.Interfaces;
using uPhoto;

namespace uStorage.Data
{
    public class InfoLineProvider
    {
        /// <summary>
        /// Must be set before album or event info is requested, since those builders call it to
        /// count and size files; the picture builders never touch it.
        /// </summary>
        public InstanceExecutor Executor;

        /// <summary>
        /// Treats the DateTime extremes as no date: the event builders seed their running earliest
        /// and latest with these values, so a result still at an extreme means no real date was
        /// folded in.
        /// </summary>
        internal bool IsDateOK(DateTime date)
        {
            if (date == DateTime.MinValue || date == DateTime.MaxValue)
                return false;
            else
                return true;
        }

        public List<InfoPanel_Line> GetInfoForSingle(IThumbObject obj)
        {
            if (obj is Album)
            {
                return Album_GetInfoForSingle(obj as Album);
            }
            else if (obj is Event)
            {
                return Event_GetInfoForSingle(obj as Event);
            }
            else if (obj is PictureFile)
            {
                return PictureFile_GetInfoForSingle(obj as PictureFile);
            }
            else
                return null;
        }

        /// <summary>
        /// Dispatch looks only at objects[0], so the list must be non-empty; each builder then
        /// skips items of another type, so for [Album, Event, Album] only the two albums are
        /// counted.
        /// </summary>
        public List<InfoPanel_Line> GetInfoForMultiple(List<object>objects)
        {
            if (objects[0] is Album)
            {
                return Album_GetInfoForMultiple(objects);
            }
            else if (objects[0] is Event)
            {
                return Event_GetInfoForMultiple(objects);
            }
            else if (objects[0] is PictureFile)
            {
                return PictureFile_GetInfoForMultiple(objects);
            }
            else
                return null;
        }

        List<InfoPanel_Line> Album_GetInfoForSingle(Album album)
        {
            return new List<InfoPanel_Line> {
                new InfoPanel_Line(TR.General.name, album.GetName()),
                new InfoPanel_Line(TR.Count.items, string.Format("{0} {1}", Executor.PictureFileParent_FilesCount(album),TR.Count.photos)),
                new InfoPanel_Line(TR.General.size, string.Format("{0}", uCoreServices.Text.TextFormatter.Format_FileSize(Executor.PictureFileParent_GetFilesSize(album))))
            };
        }
        List<InfoPanel_Line> Album_GetInfoForMultiple(List<object> objects)
        {
            int filesCount=0;
            int albumCount = 0;
            long filesSize = 0;
            foreach (var item in objects)
            {
                if (item is Album)
                {
                    Album album = item as Album;
                    albumCount++;
                    // Count and size come from two separate Executor calls per album and are
                    // summed across the selection.
                    filesCount += Executor.PictureFileParent_FilesCount(album);
                    filesSize += Executor.PictureFileParent_GetFilesSize(album);
                }
            }
            return new List<InfoPanel_Line> {
                new InfoPanel_Line(TR.Count.items, string.Format("{0} {1}", albumCount,TR.Count.albums)),
                new InfoPanel_Line("", string.Format("{0} {1}", filesCount,TR.Count.photos)),
                new InfoPanel_Line(TR.General.size, string.Format("{0}", uCoreServices.Text.TextFormatter.Format_FileSize(filesSize)))
            };
        }

        List<InfoPanel_Line> Event_GetInfoForSingle(Event ev)
        {
            var line = new List<InfoPanel_Line> { new InfoPanel_Line(TR.General.name, ev.GetName()) };
            // Event dates at either DateTime extreme are shown as an empty value instead of a
            // printed date.
            line.Add(new InfoPanel_Line(TR.General.from, IsDateOK(ev.DtStart) ? ev.DtStart.ToShortDateString() : string.Empty));
            line.Add(new InfoPanel_Line(TR.General.to, IsDateOK(ev.DtEnd) ? ev.DtEnd.ToShortDateString() : string.Empty));
            long size;
            int count;
            // One Executor call fills both size and count through out parameters; the last
            // argument is passed as null.
            Executor.PictureFileParent_Get_FilesSizeAndCount(ev, out size, out count, null);
            line.Add(new InfoPanel_Line(TR.Count.items, string.Format("{0} {1}", count,TR.Count.photos)));
            line.Add(new InfoPanel_Line(TR.General.size, string.Format("{0}", uCoreServices.Text.TextFormatter.Format_FileSize(size))));
            return line;
        }
        List<InfoPanel_Line> Event_GetInfoForMultiple(List<object> objects)
        {
            // Seeded with opposite extremes so the first event replaces both; events spanning 3–5
            // May and 1–4 May end the loop at 1 May to 5 May. With no events folded in, both stay
            // at the extremes and the date rows come out blank.
            DateTime d_start = DateTime.MaxValue;
            DateTime d_end = DateTime.MinValue;
            List<PictureFileParent> parents = new List<PictureFileParent>();

            foreach (var item in objects)
            {
                if (item is Event)
                {
                    Event ev = item as Event;
                    parents.Add(ev);
                    d_start = ev.DtStart < d_start ? ev.DtStart : d_start;
                    d_end = ev.DtEnd > d_end ? ev.DtEnd : d_end;
                }
            }

            long size = 0;
            // Unlike the single-event case, the size here is summed from each returned picture's
            // MetaDataArray.Length, and the photo count is the length of that list rather than a
            // count from the Executor.
            List<PictureFile> pics = Executor.Get_FilesOfParents(parents);
            
            pics.ForEach(x => size += x.MetaDataArray.Length);

            return new List<InfoPanel_Line> { 
                new InfoPanel_Line(TR.General.from, IsDateOK(d_start) ? d_start.ToShortDateString() : string.Empty),
                new InfoPanel_Line(TR.General.to, IsDateOK(d_end) ? d_end.ToShortDateString() : string.Empty),
                new InfoPanel_Line(TR.Count.items, string.Format("{0} {1}", parents.Count,TR.General.events)),
                new InfoPanel_Line("", string.Format("{0} {1}", pics.Count,TR.Count.photos)),
                new InfoPanel_Line(TR.General.size, string.Format("{0}", uCoreServices.Text.TextFormatter.Format_FileSize(size)))
            };
        }

        List<InfoPanel_Line> PictureFile_GetInfoForSingle(PictureFile pic)
        {
            var line = new List<InfoPanel_Line> {
                new InfoPanel_Line(TR.General.title, pic.GetName()),
                new InfoPanel_Line(TR.General.date, pic.MetaDataArray.EXIF_TimeDigitized.ToShortDateString()),
                new InfoPanel_Line(TR.General.time, pic.MetaDataArray.EXIF_TimeDigitized.ToShortTimeString()),
                new InfoPanel_Line(TR.General.camera, pic.MetaDataArray.EXIF_CameraModel),
                new InfoPanel_Line(TR.General.kind, pic.FileFormat.ToString()),
                new InfoPanel_Line(TR.General.size, string.Format("{0}x{1}", pic.MetaDataArray.Width, pic.MetaDataArray.Height)),
                new InfoPanel_Line("", string.Format("{0}", uCoreServices.Text.TextFormatter.Format_FileSize(pic.MetaDataArray.Length)))
            };

            // Keywords are copied before sorting so the metadata's own collection keeps its order;
            // for a single picture they are joined with a comma and a space.
            var list = pic.MetaDataArray.IPTC_Keywords.ToList();
            list.Sort();
            line.Add(new InfoPanel_LineKeywords(TR.General.keywords, string.Join(", ", list.ToArray())));

            return line;
        }
        List<InfoPanel_Line> PictureFile_GetInfoForMultiple(List<object> objects)
        {
            // Earliest and latest digitized times start at the opposite extremes and narrow as
            // each picture is folded in.
            DateTime datetimeFirst = DateTime.MaxValue;
            DateTime datetimeLast = DateTime.MinValue;
            List<string> keywords = new List<string>();
            int picCount=0;
            long picSize=0;

            foreach (var item in objects)
            {
                if (item is PictureFile)
                {
                    PictureFile pic = item as PictureFile;
                    datetimeFirst = pic.MetaDataArray.EXIF_TimeDigitized < datetimeFirst ? pic.MetaDataArray.EXIF_TimeDigitized : datetimeFirst;
                    datetimeLast = pic.MetaDataArray.EXIF_TimeDigitized > datetimeLast ? pic.MetaDataArray.EXIF_TimeDigitized : datetimeLast;
                    picCount++;
                    picSize += pic.MetaDataArray.Length;
                    // Keywords are merged without duplicates using List.Contains, which compares
                    // strings exactly, so "Sea" and "sea" both stay; each check scans the whole
                    // list gathered so far.
                    foreach (string key in pic.MetaDataArray.IPTC_Keywords)
                    {
                        if (!keywords.Contains(key))
                        {
                            keywords.Add(key);
                        }
                    }
                }
            }
            // Sorted once after merging; unlike the single-picture row, these keywords are joined
            // with a single space.
            keywords.Sort();


            return new List<InfoPanel_Line> {
                new InfoPanel_Line(TR.General.from, datetimeFirst.ToShortDateString()),
                new InfoPanel_Line(TR.General.to, datetimeLast.ToShortDateString()),
                new InfoPanel_Line(TR.Count.items, string.Format("{0} {1}", picCount,TR.Count.photos)),
                new InfoPanel_Line(TR.General.size, string.Format("{0}", uCoreServices.Text.TextFormatter.Format_FileSize(picSize))),
                new InfoPanel_LineKeywords(TR.General.keywords, string.Join(" ", keywords.ToArray()))
                };

        }
    }
}
