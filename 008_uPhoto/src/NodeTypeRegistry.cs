/*
 * Holds a fixed set of node, album, collection and string types in one public static field, so
 * other code can test whether a type is a member.
 */
using System;
using System.Collections.Generic;
using Calretec.Models;
using uStorage;
using uStorage.Data;
using uStorage.Data.Albums;

internal sealed class NodeTypeRegistry
{
    /// <summary>
    /// The field is public, static and not readonly, so any code can swap or extend the set at
    /// runtime. As a HashSet, it looks up a Type quickly and ignores duplicates.
    /// </summary>
    public static HashSet<Type> NodeTypes = new HashSet<Type>()
    {
        typeof(Node_Events),
        typeof(Node_Photos),
        typeof(Node_Years),
        typeof(Node_Months),
        typeof(Node_LastImport),
        typeof(Node_Photos_ByHolidays),
        typeof(PictureFileParent),
        typeof(SmartAlbum),
        typeof(Node_FilesBase),
        typeof(List<PictureFile>),
        typeof(Node_Photos_ByPlaces),
        typeof(Node_DuplicatesResult),
        typeof(Node_WebAlbums),
        typeof(FirstPath),
        typeof(List<FirstPath>),
        typeof(IEnumerable<PictureFileParent>),
        typeof(Node_Trash),
        typeof(Node_Protected),
        typeof(Safe),
        typeof(string),
        typeof(CalendarMonthQueryAlbum),
        typeof(HolidayAlbum),
        typeof(VirtualFolderNode),
        typeof(Node_Flickr),
        typeof(Node_Google),
        typeof(Node_SmugMug),
        typeof(Node_KeywordsResult)
    };
}
