/*
 * Reads the property items of a GDI+ image, keeps only ids that ExifTagTable returns an entry for,
 * and turns each raw value into display text, giving an id-keyed set of ExifTag objects. The image
 * comes from a file path read through FAL or from an Image already loaded, or ready-made tags are
 * passed in. ParseTags switches first on the EXIF/TIFF type code and then on the tag id to pick a
 * format: plain numbers, APEX-style exposure math, letter codes mapped to uPhoto.TR.Exif text, or
 * lookups in the static TagsDescriptions. Callers enumerate the tags or look one up by id, which
 * gives null when absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using uCoreServices.FAL;

namespace GraphicProcessor.Exif
{
    public sealed class ExifTagCollection : IEnumerable<ExifTag>
    {
        /// <summary>
        /// Applies embedded color management and skips validation of the image data when loading.
        /// </summary>
        public ExifTagCollection(string fileName) : this(fileName, true, false)
        {

        }

        /// <summary>
        /// Keyed by tag id. This initializer is what leaves the collection empty when the file path
        /// does not exist, because ParseTags is then never called.
        /// </summary>
        private Dictionary<int, ExifTag> tags = new Dictionary<int, ExifTag>();
        public ExifTagCollection(string fileName, bool useEmbeddedColorManagement, bool validateImageData)
        {
            FileInfoExt file = new FileInfoExt(fileName);
            // A missing file is not an error: the constructor returns with no tags.
            if (file.Exists)
            {
                System.IO.Stream srcStream = FAL.GetFileStream(file);
                // A GDI+ image built from a stream needs that stream open for its whole lifetime,
                // so the property items are read first, then the image is disposed, and only then
                // is the stream closed.
                Image img = Bitmap.FromStream(srcStream, useEmbeddedColorManagement, validateImageData);
                ParseTags(img.PropertyItems);
                img.Dispose();
                srcStream.Close();
            }
        }

        /// <summary>
        /// The caller keeps ownership of the image; it is only read here and not disposed.
        /// </summary>
        public ExifTagCollection(Image image)
        {
            ParseTags(image.PropertyItems);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if two supplied tags share an Id, unlike Add
        /// below, which keeps the first tag and ignores later ones.
        /// </summary>
        public ExifTagCollection(IEnumerable<ExifTag> tags)
        {
            this.tags = new Dictionary<int, ExifTag>();
            if (tags != null)
            {
                foreach (ExifTag tag in tags)
                {
                    this.tags.Add(tag.Id, tag);
                }
            }
        }


        /// <summary>
        /// A single instance shared by every collection and by ExifTag's ushort constructor.
        /// </summary>
        private static TagsDescriptions descriptions = new TagsDescriptions();
        public static TagsDescriptions Descriptions => descriptions;


        /// <summary>
        /// The first tag stored for an id wins; a later tag with the same id is silently ignored.
        /// </summary>
        public void Add(ExifTag tag)
        {
            if (!this.tags.ContainsKey(tag.Id))
            {
                this.tags.Add(tag.Id, tag);
            }
        }


        private void ParseTags(PropertyItem[] properties)
        {
            Encoding enc = Encoding.ASCII;
            // A fresh table is created on every call.
            ExifTagTable table = new ExifTagTable();

            // Replaces anything stored before, so only the items of the image being parsed remain.
            this.tags = new Dictionary<int, ExifTag>();
            foreach (PropertyItem propItem in properties)
            {
                // Ids for which the table returns no entry come back null and are dropped.
                ExifTag tag = (ExifTag)table[propItem.Id];
                if (tag != null)
                {
                    // Type codes not handled below leave this empty string as the stored value.
                    string value = string.Empty;
                    // BYTE data. Four bytes are read as a version, any other length as the first
                    // byte alone.
                    if (propItem.Type == 1)
                    {
                        // VersionInfo
                        if (propItem.Value.Length == 4)
                        {
                            // For example, bytes 2, 2, 0, 0 give the uPhoto.TR.Exif.Version text
                            // followed by " 2.2"; the last two bytes are not shown.
                            value = uPhoto.TR.Exif.Version + " " + propItem.Value[0].ToString() + "." + propItem.Value[1].ToString();
                        }
                        else if (propItem.Id == 5)
                        {
                            value = propItem.Value[0].ToString();
                        }
                        else
                        {
                            value = propItem.Value[0].ToString();
                        }
                    }
                    else if (propItem.Type == 2)
                    {
                        // Encoding Data
                        value = enc.GetString(propItem.Value).Trim('\0');
                        // Latitude reference letters: "N" and "S" map to their uPhoto.TR.Exif
                        // text, and any other string becomes the reserved text.
                        if (propItem.Id == 1 || propItem.Id == 19)
                        {
                            if (value == "N")
                                value = uPhoto.TR.Exif.North_latitude;
                            else if (value == "S")
                                value = uPhoto.TR.Exif.South_latitude;
                            else value = uPhoto.TR.Exif.reserved;
                        }

                        // Longitude reference letters "E" and "W" are mapped in the same way, with
                        // anything else shown as reserved.
                        if (propItem.Id == 3 || propItem.Id == 21)
                        {
                            if (value == "E")
                                value = uPhoto.TR.Exif.East_longitude;
                            else if (value == "W")
                                value = uPhoto.TR.Exif.West_longitude;
                            else value = uPhoto.TR.Exif.reserved;
                        }

                        // Only "A" and "D" have text of their own; any other value shows as
                        // reserved.
                        if (propItem.Id == 9)
                        {
                            if (value == "A")
                                value = uPhoto.TR.Exif.Measurement_in_progress;
                            else if (value == "D")
                                value = uPhoto.TR.Exif.Measurement_Interoperability;
                            else value = uPhoto.TR.Exif.reserved;
                        }

                        // The measurement dimension is kept as a digit character here, so it is
                        // compared as the strings "2" and "3", not as numbers.
                        if (propItem.Id == 10)
                        {
                            if (value == "2")
                                value = uPhoto.TR.Exif.a2_dimensional_measurement;
                            else if (value == "3")
                                value = uPhoto.TR.Exif.a3_dimensional_measurement;
                            else value = uPhoto.TR.Exif.reserved;
                        }

                        // Speed unit letters. "N" means knots here, so the same letter reads
                        // differently under the latitude ids above.
                        if (propItem.Id == 12 || propItem.Id == 25)
                        {
                            if (value == "K")
                                value = uPhoto.TR.Exif.Kilometers_per_hour;
                            else if (value == "M")
                                value = uPhoto.TR.Exif.Miles_per_hour;
                            else if (value == "N")
                                value = uPhoto.TR.Exif.Knots;
                            else value = uPhoto.TR.Exif.reserved;
                        }


                        // Direction reference letters: "T" for true and "M" for magnetic
                        // direction.
                        if (propItem.Id == 14 || propItem.Id == 16 || propItem.Id == 23)
                        {
                            if (value == "T")
                                value = uPhoto.TR.Exif.True_direction;
                            else if (value == "M")
                                value = uPhoto.TR.Exif.Magnetic_direction;
                            else value = uPhoto.TR.Exif.reserved;
                        }

                    }

                    else if (propItem.Type == 3)
                    {
                        // Encoding SHORT
                        ushort u = BitConverter.ToUInt16(propItem.Value, 0);
                        // SHORT data: only the first value, bytes 0 and 1, is read, even when the
                        // item holds several. For example, u = 200 under the first case gives "ISO
                        // 200".
                        switch (propItem.Id)
                        {
                            case 34855:
                                value = "ISO " + u.ToString();
                                break;
                            // Most cases pass the id and the raw value to TagsDescriptions, which
                            // picks the text for that pair.
                            case 41495:
                                value = descriptions.Get(41495, u);
                                break;
                            case 34850:
                                value = descriptions.Get(34850, u);
                                break;
                            case 37383:
                                value = descriptions.Get(37383, u);
                                break;
                            case 37384:
                                value = descriptions.Get(37384, u);
                                break;
                            case 37385:
                                value = descriptions.Get(37385, u);
                                break;
                            case 296:
                                value = descriptions.Get(296, u);
                                break;
                            case 41993:
                                value = descriptions.Get(41993, u);
                                break;
                            case 41994:
                                value = descriptions.Get(41994, u);
                                break;
                            case 41992:
                                value = descriptions.Get(41992, u);
                                break;
                            case 259:
                                value = descriptions.Get(259, u);
                                break;
                            case 262:
                                value = descriptions.Get(262, u);
                                break;
                            case 274:
                                value = descriptions.Get(262, u);
                                value = u.ToString();
                                break;
                            case 531:
                                value = descriptions.Get(531, u);
                                break;
                            case 40961:
                                value = descriptions.Get(40961, u);
                                break;
                            case 41985:
                                value = descriptions.Get(41985, u);
                                break;
                            case 41986:
                                value = descriptions.Get(41986, u);
                                break;
                            case 41987:
                                value = descriptions.Get(41987, u);
                                break;
                            case 41990:
                                value = descriptions.Get(41990, u);
                                break;
                            case 41996:
                                value = descriptions.Get(41996, u);
                                break;

                            case 30:
                                value = descriptions.Get(30, u);
                                break;
                            case 41989:
                                // The number is kept and a millimetre suffix added, so 35 becomes
                                // "35 " followed by the uPhoto.TR.Exif.mm text.
                                value = u.ToString() + " " + uPhoto.TR.Exif.mm;
                                break;
                            default:
                                // Ids without a case show the plain decimal value.
                                value = u.ToString();
                                break;
                        }

                    }
                    else if (propItem.Type == 4)
                    {
                        // Encoding LONG
                        uint l = BitConverter.ToUInt32(propItem.Value, 0);
                        // LONG data: the first four bytes are read as one unsigned value and shown
                        // in decimal.
                        value = l.ToString();

                    }
                    else if (propItem.Type == 5)
                    {
                        // Encoding RATIONAL

                        URational rat = new URational(propItem.Value, "/");
                        // RATIONAL data. Each case picks between the rational's double value, its
                        // own ToString form, or a GPSRational built from the same bytes.
                        switch (propItem.Id)
                        {
                            case 37378:
                                // APEX-style value v becomes f/(√2)^v rounded to two decimals; v =
                                // 4 gives f/4, and v = 5 gives 5.6568… shown as f/5.66.
                                value = "f/" + (System.Math.Round(System.Math.Pow(System.Math.Sqrt(2), rat.ToDouble()), 2)).ToString();
                                break;
                            case 37381:
                                value = "f/" + (System.Math.Round(System.Math.Pow(System.Math.Sqrt(2), rat.ToDouble()), 2)).ToString();
                                break;
                            case 37386:
                                value = rat.ToDouble().ToString() + " " + uPhoto.TR.Exif.mm;
                                break;
                            case 33437:
                                // Unlike the APEX cases above, the ratio is used directly as the
                                // f-number.
                                value = "f/" + rat.ToDouble().ToString();
                                break;
                            case 282:
                                value = rat.ToDouble().ToString();
                                break;
                            case 283:
                                value = rat.ToDouble().ToString();
                                break;
                            case 33434:
                                // rat.ToString keeps the rational's own text form instead of a
                                // decimal, followed by the seconds text.
                                value = rat.ToString() + " " + uPhoto.TR.Exif.sec;
                                break;

                            case 2:
                                // GPS ids 2, 4, 20 and 22 are formatted from the raw bytes by
                                // GPSRational instead of the single rational parsed above.
                                value = (new GPSRational(propItem.Value)).ToString();
                                break;
                            case 4:
                                value = (new GPSRational(propItem.Value)).ToString();
                                break;
                            case 6:
                                // Shown as a decimal followed by the meters text.
                                value = rat.ToDouble().ToString() + " " + uPhoto.TR.Exif.meters;
                                break;
                            case 41988:
                                value = rat.ToDouble().ToString();
                                if (value == "52://000")
                                    value = uPhoto.TR.Exif.none;
                                break;

                            case 11:
                                value = rat.ToDouble().ToString();
                                break;
                            case 13:
                                value = rat.ToDouble().ToString();
                                break;
                            case 15:
                                value = rat.ToDouble().ToString();
                                break;
                            case 17:
                                value = rat.ToDouble().ToString();
                                break;
                            case 20:
                                value = (new GPSRational(propItem.Value)).ToString();
                                break;
                            case 22:
                                value = (new GPSRational(propItem.Value)).ToString();
                                break;
                            case 24:
                                value = rat.ToDouble().ToString();
                                break;
                            case 26:
                                value = rat.ToDouble().ToString();
                                break;
                            case 7:
                                // The same GPSRational parsing, shown through the format string
                                // "0h 0m 0.00s" as hours, minutes and seconds.
                                value = new GPSRational(propItem.Value).ToString("0h 0m 0.00s");
                                break;
                            default:
                                // Other rationals keep the rational's own text form.
                                value = rat.ToString();
                                break;
                        }

                    }
                    else if (propItem.Type == 7)
                    {
                        // Encoding UNDEFINED
                        switch (propItem.Id)
                        {
                            // UNDEFINED data. Most cases test only the first byte or decode the
                            // bytes as ASCII with NUL padding trimmed.
                            case 41728:
                                // Only the byte value 3 has its own text; every other value shows
                                // as reserved.
                                if (propItem.Value[0] == 3)
                                    value = uPhoto.TR.Exif.DSC;
                                else value = uPhoto.TR.Exif.reserved;
                                break;
                            case 41729:
                                if (propItem.Value[0] == 1)
                                    value = uPhoto.TR.Exif.A_directly_photographed_image;
                                else value = uPhoto.TR.Exif.reserved;
                                break;
                            case 36864: // ExifVersionData 
                                value = enc.GetString(propItem.Value).Trim('\0');
                                break;
                            case 40960: // FlashPixVersion
                                value = enc.GetString(propItem.Value).Trim('\0');
                                // Only the exact string "0100" is recognised; every other version
                                // string shows as reserved.
                                if (value == "0100")
                                    value = uPhoto.TR.Exif.FlashPix_Format_Version_1_0_or_later;
                                else value = uPhoto.TR.Exif.reserved;
                                break;
                            case 37121:
                                // Each byte is turned into a component name by ConvertBytes.
                                value = ConvertBytes(propItem.Value);
                                break;
                            case 37500: // MakerNote
                                // A null byte array gives an empty value instead of being decoded.
                                value = propItem.Value != null ? enc.GetString(propItem.Value).Trim('\0') : string.Empty;
                                break;
                            case 37510: // UserComment
                                value = enc.GetString(propItem.Value).Trim('\0');
                                break;
                            case 27: // GPS
                                value = enc.GetString(propItem.Value).Trim('\0');
                                break;
                            case 28: // GPS
                                value = enc.GetString(propItem.Value).Trim('\0');
                                break;
                            default:
                                // Other UNDEFINED ids are not decoded; they all get the same
                                // uPhoto.TR.Exif.information text.
                                value = uPhoto.TR.Exif.information;
                                break;
                        }
                    }
                    else if (propItem.Type == 9)
                    {
                        // Encoding SLONG
                        int l = System.BitConverter.ToInt32(propItem.Value, 0);
                        value = l.ToString();
                    }
                    else if (propItem.Type == 10)
                    {
                        // Encoding SRATIONAL
                        Rational rat = new Rational(propItem.Value, "/");
                        switch (propItem.Id)
                        {
                            case 37377:
                                // The rational is an exponent of 2. For example, 3 gives 2³ = 8,
                                // shown as "1/8" seconds.
                                value = "1/" + (System.Math.Round(System.Math.Pow(2, rat.ToDouble()), 2)).ToString() + " " + uPhoto.TR.Exif.sec;
                                break;
                            case 37379:
                                // Shown as a decimal rounded to four places.
                                value = (System.Math.Round(rat.ToDouble(), 4)).ToString();
                                break;
                            case 37380:
                                // Rounded to two places with an " eV" suffix; for example, -0.333
                                // becomes "-0.33 eV".
                                value = (System.Math.Round(rat.ToDouble(), 2)).ToString() + " eV";
                                break;
                            default:
                                value = rat.ToString();
                                break;
                        }

                    }


                    // The ExifTag returned by the table receives the text and is stored under its
                    // id; Dictionary.Add throws ArgumentException if that id is already stored.
                    tag.Value = value;
                    this.tags.Add(tag.Id, tag);
                }
            }

        }


        /// <summary>
        /// Maps each byte to an entry of sChar and joins the results. For example, bytes 1, 2, 3, 0
        /// give entries 1, 2 and 3 joined, because entry 0 is empty.
        /// </summary>
        private static string ConvertBytes(byte[] b)
        {
            string s = string.Empty;
            string[] sChar = new string[] { "", uPhoto.TR.Exif.Component_0_is_excluded, uPhoto.TR.Exif_Ycc, uPhoto.TR.Exif_R, uPhoto.TR.Exif_G, uPhoto.TR.Exif_B, uPhoto.TR.Exif_B1 };

            // Any exception leaves s as built so far, and the method still returns it.
            try
            {
                foreach (byte c in b)
                {
                    // Bytes of 7 or more have no entry and are skipped.
                    if (c < sChar.Length)
                    {
                        s += sChar[c];
                    }
                }
            }
            catch { }

            return s;
        }

        /// <summary>
        /// Enumerates the stored tags without their ids.
        /// </summary>
        public IEnumerator<ExifTag> GetEnumerator()
        {
            return this.tags.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.tags.Values.GetEnumerator();
        }

        /// <summary>
        /// Read-only lookup that gives null instead of throwing when the id is absent.
        /// </summary>
        public ExifTag this[int id]
        {
            get
            {
                if (!this.tags.ContainsKey(id))
                {
                    return null;
                }
                return this.tags[id];
            }
        }


        public bool Contains(int id)
        {
            return this.tags.ContainsKey(id);
        }

    }
}
