/*
 * Location entry that shows either placeholder text with an empty address or, when Placeholder is
 * false, the title and address of HerePlace.
 */
using System;

namespace Calretec.BusinessLogic.Models
{
    public class LocationManual
    {
        public uCommunication.Models.GeoHerePlaceDto HerePlace;
        public bool Placeholder;
        public string PlaceholderText;
        public string title { get => Placeholder ? PlaceholderText : HerePlace.title; }
        public string Address { get => Placeholder ? String.Empty :  HerePlace.Address; }
    }
}
