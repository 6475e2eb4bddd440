/*
 * Holds one metadata entry as an id, field name, description and display value. ExifTagCollection
 * fills in or replaces the value through the Value setter.
 */
namespace GraphicProcessor.Exif
{
    public sealed class ExifTag
    {
        int id;
        string description;
        string fieldName;
        string value;


        public ExifTag(int id, string fieldName, string description)
        {
            this.id = id;
            this.description = description;
            this.fieldName = fieldName;
        }

        public ExifTag(int id, string fieldName, string description, string value)
        {
            this.id = id;
            this.description = description;
            this.fieldName = fieldName;
            this.value = value;
        }

        /// <summary>
        /// Turns the raw short into text by looking up this id and value in the TagsDescriptions
        /// instance shared by ExifTagCollection.
        /// </summary>
        public ExifTag(int id, string fieldName, string description, ushort value)
        {
            this.id = id;
            this.description = description;
            this.fieldName = fieldName;
            this.value = ExifTagCollection.Descriptions.Get(id, value);
        }


        public int Id => this.id;
        public string Description => this.description;
        public string FieldName => this.fieldName;
        public string Value { get => this.value; set => this.value = value; }


        /// <summary>
        /// Left-aligns description and field name in columns 33 and 35 characters wide, so entries
        /// line up when printed one per line.
        /// </summary>
        public override string ToString() => string.Format("{0,-33} {1,-35} {2}", Description, FieldName, Value);

        /// <summary>
        /// 设置描述
        /// </summary>
        public void SetDescription(string s) => description = s;
    }
}
