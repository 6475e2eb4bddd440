/*
 * Groups duplicate photos by the pair of folders they sit in and builds the DuplicatesItem list
 * shown for them. Init expands each Duplicate set into every unordered pair of its files and keys
 * each pair by its two folders, ordered case-insensitively. It then turns each key into one item
 * holding its pairs and a wasted-space total, and sorts the items by pair count. Init must run
 * before CompareTo, which reads Items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GraphicProcessor;
using uCoreServices;
using uPhoto;
using uStorage;
using uStorage.Data;
using uStorage.Query;

namespace Calretec.BusinessLogic;

public class DuplicatesModel : IComparable<DuplicatesModel>
{
    /// <summary>
    /// Dictionary key. Default struct equality compares both folder strings by exact content, so
    /// pairs with matching folder strings share one group.
    /// </summary>
    public struct FoldersCouple
    {
	    public string Folder1;
	    public string Folder2;
    };
    internal bool isInitialized;
    
    
    public List<DuplicatesItem> Items;
    public List<PictureFile> MissingPictures;
    

    // ReSharper disable once CognitiveComplexity
    public void Init(List<Duplicate> duplicates)
    {
        // Indexation by folders and pictures couple
        Dictionary<FoldersCouple, List<PicturesCouple>> duplicatesByFolders = new();
        MissingPictures = new List<PictureFile>(16384);

        using (DBSessionRead dbsession = new DBSessionRead(DB.DBInstance))
        {
            foreach (Duplicate duplicate in duplicates)
            {
                List<PictureFile> itemsToRemove = new List<PictureFile>(1024);

                foreach (PictureFile pictureFile in itemsToRemove)
                {
                    duplicate.PictureFiles.Remove(pictureFile);
                }

                // Check duplicates
                if (duplicate.PictureFiles.Count < 2)
                    continue;

                // Visits each unordered pair once. With three files the index pairs are (0,1),
                // (0,2) and (1,2), so n files give n(n-1)/2 pairs. Sets with fewer than two files
                // were skipped above.
                for (int p1 = 0; p1 <= duplicate.PictureFiles.Count - 1; p1++)
                {
                    for (int p2 = p1 + 1; p2 <= duplicate.PictureFiles.Count - 1; p2++)
                    {
                        FoldersCouple foldersCouple;
                        // The key's folder names come from Original, while the ordering below
                        // compares Pic_GetFileFirstPath results with case ignored.
                        string folderP1 = DB.DBInstance.Executor.Pic_FileFirstPath(duplicate.PictureFiles[p1]).Original;
                        string folderP2 = DB.DBInstance.Executor.Pic_FileFirstPath(duplicate.PictureFiles[p2]).Original;
                        int comparison = string.Compare(DB.DBInstance.Executor.Pic_GetFileFirstPath(duplicate.PictureFiles[p1]), DB.DBInstance.Executor.Pic_GetFileFirstPath(duplicate.PictureFiles[p2]), true);
                        // The earlier path goes into Folder1, so folders A and B give the same key
                        // whichever file comes first. Equal paths give a single-folder key with
                        // Folder2 null.
                        if (comparison < 0)
                        {
                            foldersCouple = new FoldersCouple() { Folder1 = folderP1, Folder2 = folderP2 };
                        }
                        else
                        {
                            if (comparison > 0)
                            {
                                foldersCouple = new FoldersCouple() { Folder1 = folderP2, Folder2 = folderP1 };
                            }
                            else
                            {
                                foldersCouple = new FoldersCouple() { Folder1 = folderP1, Folder2 = null };
                            }
                        }

                        if (!duplicatesByFolders.ContainsKey(foldersCouple))
                            duplicatesByFolders.Add(foldersCouple, new List<PicturesCouple>());

                        // Files are stored in the same order as the folders, so File1 is the file
                        // on Folder1's side.
                        if (comparison < 0)
                        {
                            duplicatesByFolders[foldersCouple].Add(new PicturesCouple()
                            {
                                File1 = duplicate.PictureFiles[p1], File2 = duplicate.PictureFiles[p2]
                            });
                        }
                        else
                        {
                            if (comparison > 0)
                            {
                                duplicatesByFolders[foldersCouple].Add(new PicturesCouple()
                                {
                                    File1 = duplicate.PictureFiles[p2], File2 = duplicate.PictureFiles[p1]
                                });
                            }
                            else
                            {
                                // The same-folder case rebuilds the key made above with Folder2
                                // null, so the pair joins that group.
                                foldersCouple = new FoldersCouple() { Folder1 = folderP1, Folder2 = null };
                                duplicatesByFolders[foldersCouple].Add(new PicturesCouple()
                                {
                                    File1 = duplicate.PictureFiles[p1], File2 = duplicate.PictureFiles[p2]
                                });
                            }
                        }
                    }
                }
            }
        }

        // Set items
        Items = new List<DuplicatesItem>();
        foreach (FoldersCouple foldersCouple in duplicatesByFolders.Keys)
        {
            DuplicatesItem item = new DuplicatesItem()
            {
                Folder1 = foldersCouple.Folder1,
                Folder2 = foldersCouple.Folder2,
                Pictures = new List<PicturesCouple>()
            };
            item.Pictures.AddRange(duplicatesByFolders[foldersCouple]);
            // Sums the MetaDataArray length of each pair's first file; for example, two pairs with
            // lengths 100 and 250 give 350.
            item.WastedSpace = item.Pictures.Sum(o => o.File1.MetaDataArray.Length);
            Items.Add(item);
        }

        // Largest groups come first. OrderByDescending is stable, so items with equal counts keep
        // their earlier order.
        Items = Items.OrderByDescending(o => o.Count).ToList();
    }

    
    
    /// <summary>
    /// Orders by item count first. With equal counts it walks both lists in step and returns -1 at
    /// the first item whose folders or pair count differ, or 0 when all match.
    /// </summary>
    public int CompareTo(DuplicatesModel? other)
    {
        if (this.Items.Count != other.Items.Count)
            return this.Items.Count.CompareTo(other.Items.Count);
        
        for (int i = 0; i < this.Items.Count; i++)
        {
            if (this.Items[i].Folder1 != other.Items[i].Folder1 ||
                this.Items[i].Folder2 != other.Items[i].Folder2 ||
                this.Items[i].Pictures.Count != other.Items[i].Pictures.Count)
                return -1;
        }

        return 0;
    }
}
