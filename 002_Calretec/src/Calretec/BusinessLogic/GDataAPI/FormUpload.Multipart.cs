/*
 * Builds a multipart/form-data request body in memory from named parameters. GetMultipartFormData
 * walks the dictionary in its enumeration order and sends every header and text field through
 * Write, which encodes them with _encoding, while file bytes go into the stream as they are.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Calretec.BusinessLogic.GDataAPI
{
    public static partial class FormUpload
    {
        /// <summary>
        /// Writes each parameter as one part: a FileParameter as a file part with its name and
        /// MIME type, any other value as a text field. Parts are separated by CRLF and the body
        /// ends with the closing boundary.
        /// </summary>
        private static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
        {
            using (var formDataStream = new MemoryStream())
            {
                // The separating CRLF goes before every part except the first, so the body opens
                // directly with a boundary line.
                bool needsCrlf = false;

                foreach (var param in postParameters)
                {
                    if (needsCrlf)
                    {
                        Write(formDataStream, "\r\n");
                    }
                    needsCrlf = true;

                    if (param.Value is FileParameter fileToUpload)
                    {
                        // A missing file name falls back to the parameter key and a missing type
                        // to application/octet-stream, so the header always has both fields.
                        string header = string.Format(
                            "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
                            boundary,
                            param.Key,
                            fileToUpload.FileName ?? param.Key,
                            fileToUpload.ContentType ?? "application/octet-stream");
                        Write(formDataStream, header);
                        // A null File still writes its header, which gives an empty part.
                        if (fileToUpload.File != null)
                        {
                            formDataStream.Write(fileToUpload.File, 0, fileToUpload.File.Length);
                        }
                    }
                    else
                    {
                        string postData = string.Format(
                            "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
                            boundary,
                            param.Key,
                            param.Value);
                        Write(formDataStream, postData);
                    }
                }

                // With boundary "xyz", the body ends "\r\n--xyz--\r\n" after the last part.
                Write(formDataStream, "\r\n--" + boundary + "--\r\n");
                return formDataStream.ToArray();
            }
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = _encoding.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
