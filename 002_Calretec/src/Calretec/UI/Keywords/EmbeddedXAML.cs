/*
 * Keyword UI data. KeywordBadgeType names badge states, with None as the default. MetadataUI holds
 * one metadata row's text and layout sizes, both as integers and as SizeF.
 */
using uStorage.Data;
using uStorage.ViewModel;
using System.Windows;
using GraphicProcessor;

namespace Calretec.UI.Keywords
{
    public enum KeywordBadgeType
    {
        None,
        Selected,
        Full,
        Partial,
        Empty,
        Excluded
    }

    public class MetadataUI
    {
        public int Order;
        public int Id;
        public string Value;
        public string Name;
        public string Description;
        public int NameWidth;
        public int NameHight;
        public int ValueWidth;
        public int ValueHeight;
        public System.Drawing.SizeF NameSize;
        public System.Drawing.SizeF ValueSize;
    }
}
