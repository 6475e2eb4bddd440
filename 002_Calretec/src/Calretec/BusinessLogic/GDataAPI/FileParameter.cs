/*
 * Holds one file for a multipart form post: its bytes, its file name and its content type. The
 * constructor or the properties set them, and nothing is validated.
 */
namespace Calretec.BusinessLogic.GDataAPI
{
    public class FileParameter
    {
        byte[] _file;
        string _filename;
        string _contentType;

        /// <summary>
        /// Assigns through the properties, so a null argument is stored as null and no check is
        /// made here.
        /// </summary>
        public FileParameter(byte[] file, string filename, string contenttype)
        {
            File = file;
            FileName = filename;
            ContentType = contenttype;
        }

        public byte[] File
        {
            get => _file;
            set => _file = value;
        }

        public string FileName
        {
            get => _filename;
            set => _filename = value;
        }

        public string ContentType
        {
            get => _contentType;
            set => _contentType = value;
        }
    }
    }
