/*
 * Pairs a list of smart album values with an editable flag.
 */
using System.Collections.Generic;
using uStorage.Data.SmartAlbumValues;

namespace uStorage.SmartAlbums;

public class ValueDescriptor
{
    public bool IsEditable = false;

    public List<BaseValue> Values;
}
