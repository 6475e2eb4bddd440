/*
 * Summarises a selection of thumbnail objects into per-kind counts, presence flags and
 * all-of-one-kind flags. Create splits the list into about one chunk per processor and passes
 * every chunk to one shared accumulator in parallel. The accumulator's Result then holds the
 * counts, and Create sets each all* flag where that kind's count equals the list's total.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;

namespace Calretec.Models;

public partial class SelectionDescriptor
{
	public bool allPics;
	public bool allEvents;
	public bool allAlbums;
	public bool allFolders;
	public bool allSmartAlbums;
	public bool allSafes;
	public bool allLiveAlbums;
	public bool allVideos;
	public bool allPicsAndVideos;
	public bool allPersons;
	public bool allRotateable;
	public int picsCount;
	public int eventsCount;
	public int albumsCount;
	public int smartCount;
	public int foldersCount;
	public int safeCount;
	public int liveAlbumCount;
	public int videosCount;
	public int picsAndVideosCount;
	public int personsCount;
	public int rotateableCount;

	/// <summary>
	/// Static and private, so all descriptors share one set and only this class reads it.
	/// </summary>
	private static HashSet<BinaryFormat> rotateableFormats = new HashSet<BinaryFormat>
	{
		BinaryFormat.Jpeg,
		BinaryFormat.Png,
		BinaryFormat.Bmp,
		BinaryFormat.Tiff,
		BinaryFormat.Heic,
	};

	public bool picsPresent => picsCount > 0;
	public bool eventsPresent => eventsCount > 0;
	public bool albumsPresent => albumsCount > 0;
	public bool smartAlbumsPresent => smartCount > 0;
	public bool foldersPresent => foldersCount > 0;
	public bool liveAlbumPresent => liveAlbumCount > 0;
	public bool videosPresent => videosCount > 0;
	public bool personsPresent => personsCount > 0;

	public static SelectionDescriptor Create(List<IThumbObject> content)
	{
		var accumulator = new SelectionAccumulator();
		accumulator.Result = new SelectionDescriptor();
		int count = content.Count();
		if (content.Any())
			Parallel.ForEach(content.Chunk((int)Math.Ceiling((decimal)count / Environment.ProcessorCount)), accumulator.Accumulate);

		var result = accumulator.Result;
		// With an empty list every count and the total are zero, so all these flags come out true.
		result.allAlbums = result.albumsCount == count;
		result.allEvents = result.eventsCount == count;
		result.allFolders = result.foldersCount == count;
		result.allPics = result.picsCount == count;
		result.allSmartAlbums = result.smartCount == count;
		result.allSafes = result.safeCount == count;
		result.allLiveAlbums = result.liveAlbumCount == count;
		result.allVideos = result.videosCount == count;
		result.allPicsAndVideos = result.picsAndVideosCount == count;
		result.allPersons = result.personsCount == count;
		result.allRotateable = result.rotateableCount == count;
		return result;
	}

	private sealed partial class SelectionAccumulator
	{
		public SelectionDescriptor Result;
	}
}
