/*
 * Plain data holder for an information panel, with no logic of its own. Its public fields hold the
 * shown item and its parent, camera and file details kept mostly as strings, thumbnail title, date
 * and description, a start and end date with a count, flags, keywords and video metadata. Unset
 * fields stay null, zero or false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;

using GraphicProcessor;

namespace Calretec.UI.UIBlocks
{
	public class InfoPanel2ViewModel
	{
		public IThumbObject Model;
		public IThumbObject Parent;

		// EXIF data
		public string CameraModel;
		public string LensModel;
		public Size ImageSize;
		public long Length;
		public BinaryFormat FileFormat;
		public string ISO;
		public string Focus;
		public string ExposureBias;
		public string Shutter;
		public string Apperture;

		// Thumbnail view
		public string Title;
		public DateTime Date;
		public string Description;

		// timeline - events
		public DateTime DateStart;
		public DateTime DateEnd;
		public int Count;
	
		public bool Multiple;
		public bool Image;

		// Only for emty objects
		public bool IsEmpty;

		// Keywords
		public List<string> Keywords;

		// Video
		public MetaData_VideoItem VideoMetadata;
	}
}
