/*
 * Turns a collection of EXIF tags into display rows (MetadataUI), and MetadataExtractor maker-note
 * directories into MakerTagModel rows. FilterForInfoPanel and Filter both call ConvertToCaptions
 * before reading any values. ConvertToCaptions rewrites some raw tag values in place into readable
 * text, so the caller's collection is changed. Each of the two static maps gives a tag id a sort
 * order and a display name. FilterForInfoPanel keeps only TagMapDetailed entries, while Filter
 * splits tags into TagMap rows and all remaining rows. ConvertToUI and ConvertToMakerTags are
 * separate listings sorted by name.
 */
using MetadataExtractor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using uPhoto;
using static uPhoto.TR;
using uStorage.ViewModel;

namespace Calretec.UI.Keywords
{

    /// <summary>
    /// Static helpers with no instance state. In TagMap and TagMapDetailed each value is (sort
    /// order, caption name) for a tag id. TagMap orders are spaced in bands (10, 15, 20-23, 30-37,
    /// 50-52), so Filter can slot its computed Dimensions (11) and Resolution (12) rows right after
    /// the order-10 entry.
    /// </summary>
    public class MetadataService
    {

        // ooo  TagMap
        //
        static Dictionary<int, Tuple<int, string>> TagMap = new Dictionary<int, Tuple<int, string>>
        {
            { 0x9003, new Tuple<int, string>(10, Tags._ContentCreated) },
            { 0xA001, new Tuple<int, string>(15, Tags._ColorSpace) },
            { 0x010f, new Tuple<int, string>(20, Tags._Device_make) },
            { 0x0110, new Tuple<int, string>(21, Tags._Device_model) },
            { 0xA433, new Tuple<int, string>(22, Tags._Lens_make) },
            { 0xA434, new Tuple<int, string>(23, Tags._Lens_model) },
            { 0x9202, new Tuple<int, string>(30, Tags._Aperture) },
            { 0x829A, new Tuple<int, string>(31, Tags._Exposure_time) },
            { 0x920A, new Tuple<int, string>(32, Tags._Focal_length) },
            { 0x8827, new Tuple<int, string>(33, Tags._ISO_speed) },
            { 0x9209, new Tuple<int, string>(34, Tags._Flash) },
            { 0x829D, new Tuple<int, string>(35, Tags._F_number) },
            { 0x9207, new Tuple<int, string>(36, Tags._Metering_mode) },
            { 0xA403, new Tuple<int, string>(37, Tags._White_balance) },
            { 0x0131, new Tuple<int, string>(50, Tags._Software_used) },
            { 0x013B, new Tuple<int, string>(51, Tags._Artist) },
            { 0x8298, new Tuple<int, string>(52, Tags.Copyright) }
        };

        // ooo  TagMapDetailed
        //
        static readonly Dictionary<int, Tuple<int, string>> TagMapDetailed = new Dictionary<int, Tuple<int, string>>
        {
           {0x0131, new Tuple<int, string>(10, Tags._Software_used)},
           {0x013B, new Tuple<int, string>(20, Tags._Artist)},
           {0x8298, new Tuple<int, string>(30, Tags.Copyright)},
           {0x9003, new Tuple<int, string>(40, Tags._ContentCreated)},
           {0x9207, new Tuple<int, string>(50, Tags._Metering_mode)},
           {0x9209, new Tuple<int, string>(60, Tags._Flash)},
           {0xA001, new Tuple<int, string>(70, Tags._ColorSpace)},
           {0xA403, new Tuple<int, string>(80, Tags._White_balance)},
           {0x8822, new Tuple<int, string>(90, Tags.ExposureProgram)},
           {0x9000, new Tuple<int, string>(100, Tags.ExifVersion)}
        };

        // ooo  FilterForInfoPanel
        //
        public static List<MetadataUI> FilterForInfoPanel(GraphicProcessor.Exif.ExifTagCollection tags)
        {
            // A null collection gives an empty list rather than an exception.
            if (tags == null)
            {
                return new List<MetadataUI>();
            }
            // Rewrites some values inside the passed collection before they are read below, and
            // those changes stay in the caller's tags.
            ConvertToCaptions(tags);
            
            List<MetadataUI> part1 = new List<MetadataUI>();
            // Blank or whitespace values are dropped, and only ids listed in TagMapDetailed make
            // it into the result.
            foreach (GraphicProcessor.Exif.ExifTag tag in tags.Where(a => string.IsNullOrWhiteSpace(a.Value) == false))
            {
                if (TagMapDetailed.TryGetValue(tag.Id, out Tuple<int, string> tuple))
                {
                    string value = tag.Value;

                    // On a match the value is shown as the current culture's short date plus short
                    // time; otherwise the raw text is kept. Unlike Filter, only the local copy
                    // changes and the tag itself is left as it was.
                    if (tag.Id == 0x9003 && DateTime.TryParseExact(value, "yyyy:MM:dd HH:mm:ss", CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime result))
                    {
                        value = result.ToShortDateString() + " " + result.ToShortTimeString();
                    }

                    part1.Add(new MetadataUI()
                    {
                        Id = tag.Id,
                        Order = tuple.Item1,
                        Name = tuple.Item2,
                        Value = value
                    });
                }
            }
            // Sorted by the map's order, e.g. Software used (10) before Artist (20) before
            // ExifVersion (100), whatever order the tags arrive in.
            return part1.OrderBy(it => it.Order).ToList();
        }

        // ooo  ConvertToCaptions
        //
        public static void ConvertToCaptions(GraphicProcessor.Exif.ExifTagCollection tags)
        {
            if (tags == null) return;
            // Only the first tag with id 0xA401 is converted. An integer value is replaced by its
            // text from ExifTagCollection.Descriptions, and any other value is left alone.
            GraphicProcessor.Exif.ExifTag tag = tags.Where(a => a.Id == 0xA401).FirstOrDefault();
            if (tag != null)
            {
                if (int.TryParse(tag.Value, out int a))
                {
                    tag.Value = GraphicProcessor.Exif.ExifTagCollection.Descriptions.Get(0xA401, int.Parse(tag.Value));
                }
            }
            tag = tags.Where(a => a.Id == 0xA40a).FirstOrDefault();
            if (tag != null)
            {
                // Values without a slash get a "1/" prefix, so "250" becomes "1/250"; values
                // already holding a slash are kept.
                if (!tag.Value.Contains("/"))
                {
                    tag.Value = "1/" + tag.Value;
                }
            }

            // Same lookup as for 0xA401: a numeric value of the tag mapped to _Flash is replaced
            // by its description text.
            tag = tags.Where(a => a.Id == 0x9209).FirstOrDefault();
            if (tag != null)
            {
                if (int.TryParse(tag.Value, out int a))
                {
                    tag.Value = GraphicProcessor.Exif.ExifTagCollection.Descriptions.Get(0x9209, int.Parse(tag.Value));
                }
            }


            tag = tags.Where(a => a.Id == 0x829A).FirstOrDefault();
            if (tag != null)
            {
                // The exposure time is normalised to three decimals with an "s" suffix: "0.5 sec"
                // becomes "0.500s", parsed with the current culture. Text that does not parse
                // leaves result at 0 and gives "0.000s".
                string value = tag.Value.Replace("sec", string.Empty).Trim();
                _ = decimal.TryParse(value, out decimal result);
                tag.Value = result.ToString("0.000") + "s";
            }

            tag = tags.Where(a => a.Id == 0x9202).FirstOrDefault();
            if (tag != null)
            {
                // Only values without "f/", or exactly "Unknown", are reworked; values already in
                // "f/..." form stay as they are.
                if (tag.Value.Contains("f/") == false || tag.Value == "Unknown")
                {
                    _ = decimal.TryParse(tag.Value, out decimal fValue);
                    // Values of 1 or more are shown as the number plus a trailing space, e.g.
                    // "2.8" becomes "2.8 ".
                    if (fValue >= 1M)
                    {
                        tag.Value = $"{fValue} ";
                    }
                    else if (fValue != 0M)
                    {
                        // A value between 0 and 1 is inverted and rounded to an integer, e.g. 0.25
                        // gives "f/4 ".
                        tag.Value = "f/" + Convert.ToInt32(1M / fValue) + " ";
                    }
                    else
                    {
                        // Zero, or text that does not parse as a decimal, ends up as "Unknown".
                        tag.Value = "Unknown";
                    }
                }
            }
        }

        // ooo  Filter
        //
        public static void Filter(GraphicProcessor.Exif.ExifTagCollection tags, out List<MetadataUI> part1, out List<MetadataUI> part2)
        {
            // Captions are applied first, so the converted values are what end up in both lists.
            ConvertToCaptions(tags);

            part1 = new List<MetadataUI>();
            part2 = new List<MetadataUI>();

            // Remembered while scanning so that combined Dimensions and Resolution rows can be
            // built once all tags are seen. If a tag id repeats, the last one wins.
            GraphicProcessor.Exif.ExifTag pixels_width = null, pixels_height = null, resolutionUnit_x = null, resolutionUnit_y = null;

            // part2 orders start at 100 and follow the input order of the unmapped tags.
            int order = 100;
            foreach (GraphicProcessor.Exif.ExifTag tag in tags.Where(a => string.IsNullOrWhiteSpace(a.Value) == false))
            {
                // Skipped entirely, so it appears in neither list.
                if (tag.Id == 0x927C) continue; // maker note

                // Here the reformatted date is written back into the tag itself, so the caller's
                // collection keeps the short date and time text.
                if (tag.Id == 0x9003 && DateTime.TryParseExact(tag.Value, "yyyy:MM:dd HH:mm:ss", CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime result))
                {
                    tag.Value = result.ToShortDateString() + " " + result.ToShortTimeString();
                }

                // Mapped tags go to part1 with the map's order and name. part1 is returned
                // unsorted.
                if (TagMap.ContainsKey(tag.Id))
                {
                    var t = TagMap[tag.Id];
                    part1.Add(new MetadataUI() { Id = tag.Id, Order = t.Item1, Value = tag.Value, Name = t.Item2 });
                }
                else
                {
                    // Width, height and the two resolution tags are captured here, but they are
                    // still added to part2 below, so their values also appear there.
                    if (tag.Id == 0xA002) pixels_width = tag; else
                    if (tag.Id == 0xA003) pixels_height = tag; else
                    if (tag.Id == 0x011a) resolutionUnit_x = tag; else
                    if (tag.Id == 0x011b) resolutionUnit_y = tag;
                    // The name comes from the tag's own Description, not from a map.
                    part2.Add(new MetadataUI() { Id = tag.Id, Order = order++, Value = tag.Value, Name = tag.Description });
                }
            }

            // Both halves must exist. E.g. width "4000" and height "3000" give a Dimensions row
            // "4000 x 3000" with order 11, which sorts after the ContentCreated row (10) and
            // before ColorSpace (15).
            if (pixels_width != null && pixels_height != null)
            {
                part1.Add(new MetadataUI() { Id = 0x101, Order = 11, Name = Tags._Dimensions, Value = pixels_width.Value + " x " + pixels_height.Value });
            }
            // Same pairing for the two resolution tags, with order 12.
            if (resolutionUnit_x != null && resolutionUnit_y != null)
            {
                part1.Add(new MetadataUI() { Id = 0x011a, Order = 12, Name = Tags._Resolution, Value = resolutionUnit_x.Value + " x " + resolutionUnit_y.Value });
            }
        }

        // ooo  ConvertToUI
        //
        public static void ConvertToUI(GraphicProcessor.Exif.ExifTagCollection tags, out List<MetadataUI> part1)
        {
            int order = 0;

            // Order is assigned in input order as Select runs, and the list is then sorted by
            // Name. Order therefore keeps each tag's original position, not its place in the
            // result. Values are taken raw, without ConvertToCaptions.
            part1 = tags
                .Where(a => string.IsNullOrWhiteSpace(a.Value) == false)
                .Select(tag => new MetadataUI()
                {
                    Id = tag.Id,
                    Order = order++,
                    Value = tag.Value,
                    Name = tag.FieldName,
                    Description = tag.Description,
                })
                .OrderBy(a => a.Name)
                .ToList();
        }

        // ooo  ConvertToMakerTags
        //
        public static List<MakerTagModel> ConvertToMakerTags(IEnumerable<Directory> makerNotes)
        {
            // Keyed by tag type so that, across all directories, the first accepted tag of each
            // type wins and later ones are ignored.
            Dictionary<int, MakerTagModel> dic = new Dictionary<int, MakerTagModel>();
            // A null sequence gives an empty list.
            if (makerNotes != null)
            {
                foreach (Directory makerNote in makerNotes)
                {
                    foreach (Tag tag in makerNote.Tags)
                    {
                        if (dic.ContainsKey(tag.Type) == false)
                        {
                            // Any exception while reading a tag's name or description is
                            // swallowed, and that tag is skipped.
                            try
                            {
                                MakerTagModel model = new MakerTagModel { Name = tag.Name, Value = tag.Description, Id = tag.Type };
                                if (model.Value != null)
                                {
                                    // A description that both starts with "(" and ends with ")" is
                                    // skipped, while "(abc" alone is kept. A skipped tag does not
                                    // reserve its type, so a later directory can still supply it.
                                    if (!model.Value.StartsWith("(") || !model.Value.EndsWith(")"))
                                    {
                                        dic.Add(tag.Type, model);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            // Sorted by tag name, not by type id.
            return dic.Values.OrderBy(a => a.Name).ToList();
        }
    }
}
