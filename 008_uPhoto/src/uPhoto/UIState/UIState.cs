/*
 * A static instance holds shared flags: background event import and live albums being updated.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uPhoto.UIState;

public class UIState
{
    public static UIState Instance = new UIState();

    public bool ImportingEventsInBackground = false;

    public List<LiveAlbum> UpdatingLiveAlbums = new List<LiveAlbum>();
}
