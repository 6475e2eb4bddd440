/*
 * Holds a search object's id, type, image and name; its text form is just the name.
 */
using System;
using System.Drawing;

namespace uPhoto.Controls
{
    public class SearchObjectUI
    {
        public int Id;
        public int Type;
        Bitmap img;
        string name;
        public Bitmap Img { get => img; set => img = value; }
        public string Name { get => name; set => name = value; }

        /// <summary>
        /// Returns Name as it is, so null when no name was set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

    }
}
