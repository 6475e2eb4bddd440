/*
 * Checks the Amplitude client's wire format and its error handling against a real HTTP listener on
 * the loopback address. Listen picks a free port and opens a listener on it. ServeOnce is started
 * before the client call, so the listener is already waiting when the request arrives. It answers
 * one request with a chosen status and text, and hands back the body it received, which the tests
 * then parse as JSON.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;
using Calretec.BusinessLogic.Amplitude;
using Xunit;

namespace uPhoto.Tests.Sharing
{
	public class AmplitudeTests
	{
		/// <summary>
		/// Serves one request on a loopback port and answers it with the given status and text.
		/// </summary>
		private static async Task<string> ServeOnce(HttpListener listener, int status, string reply)
		{
			HttpListenerContext ctx = await listener.GetContextAsync();
			string body;
			using (var reader = new StreamReader(ctx.Request.InputStream))
				body = await reader.ReadToEndAsync();
			ctx.Response.StatusCode = status;
			using (var writer = new StreamWriter(ctx.Response.OutputStream))
				await writer.WriteAsync(reply);
			// Closing the response sends the reply; until then the client's await does not finish.
			ctx.Response.Close();
			return body;
		}

		/// <summary>
		/// Binding a TcpListener to port 0 lets the system choose a free port. The probe is stopped
		/// so HttpListener can take that port with a prefix ending in a slash, as HttpListener
		/// requires. FileDownloaderTests reuses this helper.
		/// </summary>
		internal static HttpListener Listen(out string url)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = $"http://127.0.0.1:{port}/";
			var listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			return listener;
		}

		[Fact]
		public async Task BuiltEventIsSentWithTheKeyInSnakeCaseWithoutUnsetFields()
		{
			AmplitudeEvent evt = new EventBuilder("share")
				.ForUser("u1")
				.OnPlatform("ignored")
				.WithOsInfo()
				.At(DateTimeOffset.FromUnixTimeMilliseconds(1700000000123))
				.WithProperty("count", 1)
				.WithProperty("count", 2)
				.Build();
			// WithOsInfo overwrites the platform set before it.
			Assert.Equal(evt.OsName, evt.Platform);

			using HttpListener listener = Listen(out string url);
			using var client = new AmplitudeClient("key1", new AmplitudeClientOptions { BatchEndpoint = url });
			Task<string> served = ServeOnce(listener, 200, "success");
			AmplitudeResponse response = await client.TrackAsync(evt);
			string body = await served;

			Assert.Equal(200, response.Code);
			using JsonDocument doc = JsonDocument.Parse(body);
			Assert.Equal("key1", doc.RootElement.GetProperty("api_key").GetString());
			JsonElement sent = doc.RootElement.GetProperty("events")[0];
			Assert.Equal("share", sent.GetProperty("event_type").GetString());
			Assert.Equal("u1", sent.GetProperty("user_id").GetString());
			Assert.Equal(1700000000123, sent.GetProperty("time").GetInt64());
			// The two WithProperty calls with the same key leave only the later value, 2.
			Assert.Equal(2, sent.GetProperty("event_properties").GetProperty("count").GetInt32());
			Assert.Equal("$remote", sent.GetProperty("ip").GetString());
			// Fields the builder never set, such as device_id here, are left out of the JSON
			// rather than sent as null.
			Assert.False(sent.TryGetProperty("device_id", out _));
			Assert.False(sent.TryGetProperty("user_properties", out _));
		}

		[Fact]
		public async Task ErrorReplyThrowsWithTheStatusAndTheServiceText()
		{
			using HttpListener listener = Listen(out string url);
			using var client = new AmplitudeClient("key1", new AmplitudeClientOptions { BatchEndpoint = url });
			Task<string> served = ServeOnce(listener, 400, "invalid api_key");

			var ex = await Assert.ThrowsAsync<AmplitudeException>(() => client.TrackAsync(new EventBuilder("e").ForDevice("d").Build()));
			await served;
			Assert.Equal(400, ex.StatusCode);
			// The service's reply text becomes the exception message, not a generic message.
			Assert.Equal("invalid api_key", ex.Message);
		}
	}
}
