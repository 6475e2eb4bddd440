/*
 * Checks the exact multipart/form-data body FormUpload builds. The boundary is read back from the
 * returned content type. Each plain field and each FileParameter sits between boundary lines, and
 * only the file part carries a filename and a Content-Type.
 */
using System.Collections.Generic;
using System.Text;
using Calretec.BusinessLogic.GDataAPI;
using Xunit;

namespace uPhoto.Tests.Sharing
{
	public class FormUploadTests
	{
		[Fact]
		public void MultipartBodyHoldsEachFieldAndFileBetweenTheBoundaries()
		{
			var parameters = new Dictionary<string, object>
			{
				{ "title", "Summer" },
				{ "photo", new FileParameter(new byte[] { 0x41, 0x42 }, "a.jpg", "image/jpeg") },
			};

			byte[] body = FormUpload.MultipartFormDataPost("http://127.0.0.1/", "agent", parameters, out string contentType);

			Assert.StartsWith("multipart/form-data; boundary=", contentType);
			string boundary = contentType.Substring("multipart/form-data; boundary=".Length);
			Assert.Equal(
				"--" + boundary + "\r\nContent-Disposition: form-data; name=\"title\"\r\n\r\nSummer" +
				"\r\n--" + boundary + "\r\nContent-Disposition: form-data; name=\"photo\"; filename=\"a.jpg\"\r\nContent-Type: image/jpeg\r\n\r\nAB" +
				"\r\n--" + boundary + "--\r\n",
				Encoding.UTF8.GetString(body));
		}
	}
}
