/*
 * Sorts the items of one selection chunk into per-type counts and adds them to Result's shared
 * counters. Each call tallies into local variables first, so the lock is taken once per chunk
 * rather than once per item.
 */
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uStorage.Data;

namespace Calretec.Models;

public partial class SelectionDescriptor
{
	private sealed partial class SelectionAccumulator
	{
		/// <summary>
		/// Counts one chunk of the selection into Result. Chunks run in parallel, so a chunk is
		/// counted locally and added to Result under a lock.
		/// </summary>
		public void Accumulate(IThumbObject[] chunk)
		{
			int pics = 0, videos = 0, events = 0, albums = 0, smart = 0, folders = 0, safes = 0, live = 0, persons = 0, rotateable = 0;
			foreach (var item in chunk)
			{
				// Each item is counted by the first case it matches and no other. Any type not
				// listed, including a null item, adds to no count.
				switch (item)
				{
					case PictureFile file:
						if (file.PictureFormat == BinaryFormat.Video)
							videos++;
						else
							pics++;
						if (rotateableFormats.Contains(file.PictureFormat))
							rotateable++;
						break;
					case Event:
						events++;
						break;
					case LiveAlbum:
						live++;
						break;
					case SmartAlbum:
						smart++;
						break;
					case Album:
						albums++;
						break;
					case Folder:
						folders++;
						break;
					case Safe:
						safes++;
						break;
					case Person:
						persons++;
						break;
				}
			}

			lock (this)
			{
				Result.picsCount += pics;
				Result.videosCount += videos;
				// This total takes both counts of the chunk at once, e.g. 3 pictures and 2 videos
				// add 5.
				Result.picsAndVideosCount += pics + videos;
				Result.eventsCount += events;
				Result.albumsCount += albums;
				Result.smartCount += smart;
				Result.foldersCount += folders;
				Result.safeCount += safes;
				Result.liveAlbumCount += live;
				Result.personsCount += persons;
				Result.rotateableCount += rotateable;
			}
		}
	}
}
