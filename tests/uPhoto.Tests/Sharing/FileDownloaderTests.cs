using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using uCoreServices.Server;
using Xunit;

namespace uPhoto.Tests.Sharing
{
	/// <summary>
	/// The downloader that fetches a photo's original (FlickrTaskPerformer.DownloadPhoto) on a
	/// loopback server.
	/// </summary>
	public class FileDownloaderTests
	{
		[Fact]
		public async Task SynchronousDownloadWritesTheFileAndReportsItsEnd()
		{
			byte[] photo = Encoding.ASCII.GetBytes("photo bytes");
			using HttpListener listener = AmplitudeTests.Listen(out string url);
			// The downloader asks for the length first and then reads the file.
			Task served = Task.Run(async () =>
			{
				for (int i = 0; i < 2; i++)
				{
					HttpListenerContext ctx = await listener.GetContextAsync();
					ctx.Response.ContentLength64 = photo.Length;
					await ctx.Response.OutputStream.WriteAsync(photo);
					ctx.Response.Close();
				}
			});

			var target = new MemoryStream();
			bool completed = false;
			new FileDownloader().DownloadSync(url, target, null, (sender, e) => completed = true);
			await served;

			Assert.Equal(photo, target.ToArray());
			Assert.True(completed);
		}
	}
}
