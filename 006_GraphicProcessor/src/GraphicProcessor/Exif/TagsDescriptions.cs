/*
 * Maps Exif tag numbers and their raw integer values to display labels. The constructor fills one
 * inner dictionary per tag, with most labels read from uPhoto.TR.Exif and a few written as
 * literals. Every inner dictionary gets a -1 entry that acts as its fallback label. Get turns one
 * value into a label, using that -1 entry for values a table does not list, while GetValues hands
 * out a whole table. Tags with no table give null from both methods.
 */
using System.Collections.Generic;
using System.Linq;

namespace GraphicProcessor.Exif
{
	/// <summary>
	/// Decodes the interesting Exif tags
	/// </summary>
	public class TagsDescriptions
	{
		/// <summary>
		/// The outer key is the tag number and the inner key is the raw value. An inner key of -1
		/// holds the label for any value the table does not list. Tables are only added in the
		/// constructor.
		/// </summary>
		Dictionary<int, Dictionary<int, string>> tagValueDict = new Dictionary<int, Dictionary<int, string>>();
		/// <summary>
		/// Builds all tables in one pass, reusing the local dict for each table after registering
		/// it. Registering before filling works because the outer dictionary holds the same object
		/// that the following Add calls populate. Each Add throws ArgumentException on a repeated
		/// key, so a tag or value added twice makes construction fail. Being internal, only code in
		/// this assembly can create instances.
		/// </summary>
		internal TagsDescriptions()
		{
			Dictionary<int, string> dict = new Dictionary<int, string>();
			tagValueDict.Add(0xa217, dict);
			dict.Add(0x1, uPhoto.TR.Exif.Not_defined);
			dict.Add(0x2, uPhoto.TR.Exif.One_chip_color_area_sensor);
			dict.Add(0x3, uPhoto.TR.Exif.Two_chip_color_area_sensor);
			dict.Add(0x4, uPhoto.TR.Exif.Three_chip_color_area_sensor);
			dict.Add(0x5, uPhoto.TR.Exif.Color_sequential_area_sensor);
			dict.Add(0x7, uPhoto.TR.Exif.Trilinear_sensor);
			dict.Add(0x8, uPhoto.TR.Exif.Color_sequential_linear_sensor);
			// The -1 entry is what Get returns for values without their own entry, for example 0x6
			// in this table, which is skipped between 0x5 and 0x7.
			dict.Add(-1, uPhoto.TR.Exif.reserved);


			dict = new Dictionary<int, string>();
			tagValueDict.Add(0x8822, dict);

			dict.Add(0, uPhoto.TR.Exif.Not_defined);
			dict.Add(1, uPhoto.TR.Exif.Manual);
			dict.Add(2, uPhoto.TR.Exif.Normal_program);
			dict.Add(3, uPhoto.TR.Exif.Aperture_priority);
			dict.Add(4, uPhoto.TR.Exif.Shutter_priority);
			dict.Add(5, uPhoto.TR.Exif.Creative_program);
			dict.Add(6, uPhoto.TR.Exif.Action_program);
			dict.Add(7, uPhoto.TR.Exif.Portrait_mode);
			dict.Add(8, uPhoto.TR.Exif.Landscape_mode);
			dict.Add(-1, uPhoto.TR.Exif.reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0x9207, dict);
			dict.Add(0x0, uPhoto.TR.Exif.unknow);
			dict.Add(0x1, uPhoto.TR.Exif.Average);
			dict.Add(0x2, uPhoto.TR.Exif.Center_Weighted_Average);
			dict.Add(0x3, uPhoto.TR.Exif.Spot);
			dict.Add(0x4, uPhoto.TR.Exif.MultiSpot);
			dict.Add(0x5, uPhoto.TR.Exif.Pattern);
			dict.Add(0x6, uPhoto.TR.Exif.Partial);
			dict.Add(0xff, uPhoto.TR.Exif.Other);
			dict.Add(-1, uPhoto.TR.Exif.reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0x9208, dict);
			dict.Add(0x0, uPhoto.TR.Exif.unknow);
			dict.Add(0x1, uPhoto.TR.Exif.Daylight);
			dict.Add(0x2, uPhoto.TR.Exif.Fluorescent);
			dict.Add(0x3, uPhoto.TR.Exif.Tungsten_incandescent_light);
			dict.Add(0x4, uPhoto.TR.Exif.Flash);
			dict.Add(0x9, uPhoto.TR.Exif.Fine_weather);
			dict.Add(0xa, uPhoto.TR.Exif.Cloudy_weather);
			dict.Add(0xb, uPhoto.TR.Exif.Shade);
			dict.Add(0xc, uPhoto.TR.Exif.Daylight_fluorescent);
			dict.Add(0xd, uPhoto.TR.Exif.Day_white_fluorescent);
			dict.Add(0xe, uPhoto.TR.Exif.Cool_white_fluorescent);
			dict.Add(0xf, uPhoto.TR.Exif.White_fluorescent);
			dict.Add(0x11, uPhoto.TR.Exif.Standard_light_A);
			dict.Add(0x12, uPhoto.TR.Exif.Standard_light_B);
			dict.Add(0x13, uPhoto.TR.Exif.Standard_light_C);
			// These four labels are fixed strings rather than reads from uPhoto.TR.Exif, so they
			// do not depend on what that class returns.
			dict.Add(0x14, "D55");
			dict.Add(0x15, "D65");
			dict.Add(0x16, "D75");
			dict.Add(0x17, "D50");
			dict.Add(0x18, uPhoto.TR.Exif.ISO_studio_tungsten);
			dict.Add(0xff, uPhoto.TR.Exif.ISO_studio_tungsten);
			dict.Add(-1, uPhoto.TR.Exif.other_light_source);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0x9209, dict);
			dict.Add(0x0, uPhoto.TR.Exif.No_Flash);
			dict.Add(0x1, uPhoto.TR.Exif.Fired);
			dict.Add(0x5, uPhoto.TR.Exif.Fired_Return_not_detected);
			dict.Add(0x7, uPhoto.TR.Exif.Fired_Return_detected);
			dict.Add(0x8, uPhoto.TR.Exif.On_Did_not_fire);
			dict.Add(0x9, uPhoto.TR.Exif.On_Fired);
			dict.Add(0xd, uPhoto.TR.Exif.On_Return_not_detected);
			dict.Add(0xf, uPhoto.TR.Exif.On_Return_detected);
			dict.Add(0x10, uPhoto.TR.Exif.Off_Did_not_fire);
			dict.Add(0x14, uPhoto.TR.Exif.Off_Did_not_fire_Return_not_detected);
			dict.Add(0x18, uPhoto.TR.Exif.Auto_Did_not_fire);
			dict.Add(0x19, uPhoto.TR.Exif.Auto_Fired);
			dict.Add(0x1d, uPhoto.TR.Exif.Auto_Fired_Return_not_detected);
			dict.Add(0x1f, uPhoto.TR.Exif.Auto_Fired_Return_detected);
			dict.Add(0x20, uPhoto.TR.Exif.No_flash_function);
			dict.Add(0x30, uPhoto.TR.Exif.Off_No_flash_function);
			dict.Add(0x41, uPhoto.TR.Exif.Fired_Red_eye_reduction);
			dict.Add(0x45, uPhoto.TR.Exif.Fired_Red_eye_reduction_Return_not_detected);
			dict.Add(0x47, uPhoto.TR.Exif.Fired_Red_eye_reduction_Return_detected);
			dict.Add(0x49, uPhoto.TR.Exif.On_Red_eye_reduction);
			dict.Add(0x4d, uPhoto.TR.Exif.On_Red_eye_reduction_Return_not_detected);
			dict.Add(0x4f, uPhoto.TR.Exif.On_Red_eye_reduction_Return_detected);
			dict.Add(0x50, uPhoto.TR.Exif.Off_Red_eye_reduction);
			dict.Add(0x58, uPhoto.TR.Exif.Auto_Did_not_fire_Red_eye_reduction);
			dict.Add(0x59, uPhoto.TR.Exif.Auto_Fired_Red_eye_reduction);
			dict.Add(0x5d, uPhoto.TR.Exif.Auto_Fired_Red_eye_reduction_Return_not_detected);
			dict.Add(0x5f, uPhoto.TR.Exif.Auto_Fired_Red_eye_reduction_Return_detected);
			dict.Add(-1, uPhoto.TR.Exif.reserved);

			dict = new Dictionary<int, string>();
			// Only 2 and 3 have labels here, so a value of 1, or any other value, resolves through
			// -1 to the No_Unit label.
			tagValueDict.Add(0x128, dict);
			dict.Add(0x2, uPhoto.TR.Exif.Inch);
			dict.Add(0x3, uPhoto.TR.Exif.Centimeter);
			dict.Add(-1, uPhoto.TR.Exif.No_Unit);


			dict = new Dictionary<int, string>();
			tagValueDict.Add(0xa409, dict);
			dict.Add(0x0, uPhoto.TR.Exif.Normal);
			dict.Add(0x1, uPhoto.TR.Exif.Low_saturation);
			dict.Add(0x2, uPhoto.TR.Exif.High_saturation);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0xa40a, dict);
			dict.Add(0x0, uPhoto.TR.Exif.Normal);
			dict.Add(0x1, uPhoto.TR.Exif.Soft);
			dict.Add(0x2, uPhoto.TR.Exif.Hard);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0xa408, dict);
			dict.Add(0x0, uPhoto.TR.Exif.Normal);
			dict.Add(0x1, uPhoto.TR.Exif.Soft);
			dict.Add(0x2, uPhoto.TR.Exif.Hard);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);


			dict = new Dictionary<int, string>();
			tagValueDict.Add(0x103, dict);
			dict.Add(0x1, uPhoto.TR.Exif.Uncompressed);
			dict.Add(0x6, uPhoto.TR.Exif.JPEG_compression);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0x106, dict);
			dict.Add(0x2, "RGB");
			dict.Add(0x6, "YCbCr");
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0x112, dict);
			dict.Add(0x1, uPhoto.TR.Exif.Orient_1);
			dict.Add(0x2, uPhoto.TR.Exif.Orient_2);
			dict.Add(0x3, uPhoto.TR.Exif.Orient_3);
			dict.Add(0x4, uPhoto.TR.Exif.Orient_4);
			dict.Add(0x5, uPhoto.TR.Exif.Orient_5);
			dict.Add(0x6, uPhoto.TR.Exif.Orient_6);
			dict.Add(0x7, uPhoto.TR.Exif.Orient_7);
			dict.Add(0x8, uPhoto.TR.Exif.Orient_8);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0x0213, dict);
			dict.Add(0x1, uPhoto.TR.Exif.centered);
			dict.Add(0x2, uPhoto.TR.Exif.co_sited);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0xa001, dict);
			dict.Add(0x1, "sRGB");
			// The cast keeps 0xffff as 65535, a key separate from the -1 fallback, so a stored
			// 65535 maps to Uncalibrated rather than to Reserved.
			dict.Add((int)0xffff, uPhoto.TR.Exif.Uncalibrated);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0xa401, dict);
			dict.Add(0x0, uPhoto.TR.Exif.Normal_process);
			dict.Add(0x1, uPhoto.TR.Exif.Custom_process);
			dict.Add(0x2, uPhoto.TR.Exif.HDR);
			dict.Add(0x3, uPhoto.TR.Exif.Golf);
			dict.Add(0x4, uPhoto.TR.Exif.Resize);
			dict.Add(0x5, uPhoto.TR.Exif.Duplicate);
			dict.Add(0x6, uPhoto.TR.Exif.Panorama);
			dict.Add(0x7, uPhoto.TR.Exif.Fisheye);
			dict.Add(0x8, uPhoto.TR.Exif.Portrait);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0xa402, dict);
			dict.Add(0x0, uPhoto.TR.Exif.Auto_exposure);
			dict.Add(0x1, uPhoto.TR.Exif.Manual_exposure);
			dict.Add(0x2, uPhoto.TR.Exif.Auto_bracket);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0xa403, dict);
			dict.Add(0x0, uPhoto.TR.Exif.Auto_white_balance);
			dict.Add(0x1, uPhoto.TR.Exif.Manual_white_balance);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0xa406, dict);
			dict.Add(0x0, uPhoto.TR.Exif.Standard);
			dict.Add(0x1, uPhoto.TR.Exif.Landscape);
			dict.Add(0x2, uPhoto.TR.Exif.Portrait);
			dict.Add(0x3, uPhoto.TR.Exif.Night_scene);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);

			dict = new Dictionary<int, string>();
			tagValueDict.Add(0xa40c, dict);
			dict.Add(0x0, uPhoto.TR.Exif.unknow);
			dict.Add(0x1, uPhoto.TR.Exif.Macro);
			dict.Add(0x2, uPhoto.TR.Exif.Close_view);
			dict.Add(0x3, uPhoto.TR.Exif.Distant_view);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);



			dict = new Dictionary<int, string>();
			tagValueDict.Add(0x1e, dict);
			dict.Add(0x0, uPhoto.TR.Exif.Measurement_without_differential_correction);
			dict.Add(0x1, uPhoto.TR.Exif.Differential_correction_applied);
			dict.Add(-1, uPhoto.TR.Exif.Reserved);
		}

		/// <summary>
		/// Returns the label for value under tag, or the tag's -1 label if the value is not listed,
		/// or null if the tag has no table. Example: Get(0x9209, 0x19) gives the Auto_Fired label,
		/// and Get(0x9209, 0x2) gives the reserved label because 0x2 is not listed. Get for a tag
		/// with no table gives null, which callers must handle.
		/// </summary>
		public string Get(int tag, int value)
		{
			if (tagValueDict.ContainsKey(tag))
			{
				if (tagValueDict[tag].ContainsKey(value))
				{
					return tagValueDict[tag][value];
				}
				else
				{
					// Indexing -1 without a check relies on every table built in the constructor
					// having a -1 entry. A table added without one would make this line throw
					// KeyNotFoundException.
					return tagValueDict[tag][-1];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the stored inner dictionary itself, not a copy, with its -1 fallback entry
		/// included. A caller listing the choices therefore sees -1 as one of the keys, and any
		/// change it makes shows up in later Get calls. Returns null when the tag has no table.
		/// </summary>
		public Dictionary<int, string> GetValues(int tag)
		{
			if (tagValueDict.ContainsKey(tag))
			{
				return tagValueDict[tag];
			}
			else
			{
				return null;
			}

		}
	}
}
