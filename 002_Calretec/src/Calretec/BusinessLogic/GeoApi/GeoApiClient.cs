/*
 * Handles geographic lookups: it reverse-geocodes GPS coordinates through the application's own
 * geo service, fetches map settings and a HERE API key from that service, then calls the HERE
 * autosuggest and lookup endpoints directly. Nearly all state is static, including the REST
 * clients, language code, machine and serial, token, settings and availability flags, so every
 * instance shares it. HereToken has to succeed before HereSuggestRequest and LookupPlace can send
 * a key. Looked-up places are read from and written to a cache through GeoEngine.
 */
using System.Linq;
using System.Threading.Tasks;
using uCoreServices.Logger;
using uPhoto;
using RestSharp;
using System;
using System.Net;
using System.Collections.Generic;
using System.Globalization;
using GraphicProcessor;
using Newtonsoft.Json;
using uCommunication.Models;

namespace Calretec.BusinessLogic.GeoApi;

public class GeoApiClient
{
    private static CultureInfo _ci;
    private static string _langCode;
    private static RestClient client;
    private string _url;
    /// <summary>
    /// Each flag is set to true only by a successful HereToken call, and nothing shown here sets it
    /// back to false.
    /// </summary>
    public static bool MapTilesProviderAvailable;
    public static bool GeoLookupProviderAvailable;
    private static RestClient client_token;
    private static RestClient token_search;
    private static RestClient token_place;
    private static string Machine;
    private static string Serial;

    private static AuthCredentials TokenResponse;

    private static MapsSettingsResponseDto _mapsSettings;

    static GeoApiClient()
    {
        client = new RestClient(BasicConstant.GeoService);
        _ci = CultureInfo.InstalledUICulture;
        // The language always starts as "en", whatever _ci holds, and can be changed through
        // LangCode.
        _langCode = "en";

        token_place = new RestClient("https://geocode.search.hereapi.com/v1/");
        token_search = new RestClient("https://discover.search.hereapi.com/v1/discover");
        client_token = new RestClient("https://autosuggest.search.hereapi.com/v1/autosuggest");
    }

    /// <summary>
    /// The constructor writes static fields, so the most recently constructed instance decides the
    /// machine and serial that every instance sends.
    /// </summary>
    public GeoApiClient(string machine, string serial)
    {
        Machine = machine;
        Serial = serial;
    }

    public string Url
    {
        get => _url;
        set => _url = value;
    }

    public static string LangCode
    {
        get => _langCode;
        set => _langCode = value;
    }

    public static MapsSettingsResponseDto MapsSettings => _mapsSettings;

    public bool Ready => !string.IsNullOrEmpty(Machine) && !string.IsNullOrEmpty(Serial);

    /// <summary>
    /// Latitude and longitude are formatted with the invariant culture so they always use a '.'
    /// decimal point. The result holds the HTTP code, plus the JSON on 200 or else the exception
    /// message or response body. A transport failure shows up as code 0.
    /// </summary>
    internal HttpJsonResult QueryCoordinates(GPSDecimal x)
    {
        var response = new HttpJsonResult();

        var bd = new ExtendedRecord();
        bd.SecondExtra = x.Latitude.ToString(CultureInfo.InvariantCulture);
        bd.FirstExtra = x.Longitude.ToString(CultureInfo.InvariantCulture);
        bd.ThirdExtra = _langCode;
        bd.ThirdName = Machine;
        bd.FourthName = Serial;

        var request = new RestRequest(BasicConstant.BingTranslateEndPoint, Method.POST);
        request.RequestFormat = DataFormat.Json;
        request.AddBody(bd);

        var responseItem = client.Execute(request);
        response.HttpCode = (int)responseItem.StatusCode;
        if (responseItem.StatusCode == HttpStatusCode.OK)
        {
            response.Json = responseItem.Content;
        }
        else
        {
            response.Error = responseItem.ErrorException?.Message ?? responseItem.Content;
        }

        return response;
    }

    /// <summary>
    /// Makes two independent requests. If the map-settings request fails, the HERE key request
    /// still runs, and each failure is logged without throwing.
    /// </summary>
    public void HereToken()
    {
        var x = new HereTokenRequest()
        {
            ThirdName = Machine,
            FourthName = Serial
        };

        var request = new RestRequest("/api/token/gettoken", Method.POST) { RequestFormat = DataFormat.Json };
        request.AddHeader("X-My-Header", "Star Track");
        request.AddBody(x);

        IRestResponse response = client.Execute(request);

        if (response.StatusCode == HttpStatusCode.OK)
        {
            _mapsSettings = JsonConvert.DeserializeObject<MapsSettingsResponseDto>(response.Content);

            MapTilesProviderAvailable = true;
        }
        else
        {
            Logger.Instance.Log($"{response.StatusCode} {response.Content}");
        }

        request = new RestRequest("/api/token/gethere", Method.POST) { RequestFormat = DataFormat.Json };
        request.AddHeader("X-My-Header", "Star Track");
        request.AddBody(x);

        response = client.Execute(request);

        if (response.StatusCode == HttpStatusCode.OK)
        {
            TokenResponse = JsonConvert.DeserializeObject<AuthCredentials>(response.Content);
            GeoLookupProviderAvailable = true;
        }
        else
        {
            Logger.Instance.Log($"{response.StatusCode} {response.Content}");
        }
    }

    public List<uCommunication.Models.GeoHerePlaceDto> HereSuggestRequest(string text)
    {
        var result = new List<uCommunication.Models.GeoHerePlaceDto>();

        // Text shorter than 5 characters after trimming returns an empty list after a blocking 300
        // ms wait. A null text throws.
        if (text.Trim().Length < 5)
        {
            Task.Delay(300).Wait();
            return result;
        }

        // The "at" position sent to HERE is always 40,-73 and does not depend on the input text.
        var mx = new decimal(40);
        var my = new decimal(-73);

        var bbd = new BoundsHolder() { Bounds = new Bounds2() { Minimum = mx, Maximum = my } };

        var token = TokenResponse != null ? TokenResponse.ApiToken : String.Empty;
        var request = new RestRequest($"?at={bbd.Bounds.Minimum},{bbd.Bounds.Maximum}&limit=10&q={text}&apiKey={token}", Method.GET);
        // Requests that take longer than 1000 ms fail, are logged by the catch below and return an
        // empty list.
        client_token.ReadWriteTimeout = 1000;
        IRestResponse response = new RestResponse();
        try
        {
            response = client_token.Get(request);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                Logger.Instance.Log($"ERROR {(int)response.StatusCode} {response.ErrorException?.Message}");
                return result;
            }
        }
        catch (Exception ex)
        {
            Logger.Instance.Log($"ERROR " + ex.Message);
            return result;
        }

        // Keeps items that have a vicinity or an address label, caps the list at 10 and copies id
        // into Id for callers. Errors during deserialization here are not caught.
        var completionResult = JsonConvert.DeserializeObject<uCommunication.Models.GeoHereAutosuggestResponseDto>(response.Content);

        return completionResult
            .items
            .Where(x => !(String.IsNullOrEmpty(x.vicinity) && String.IsNullOrEmpty(x.address.label)))
            .ToList()
            .Take(10)
            .ToList()
            .Select(x =>
            {
                x.Id = x.id;
                return x;
            }).ToList();
    }

    /// <summary>
    /// Checks the GeoEngine cache first. On a miss it queries HERE, and only a 200 reply is cached,
    /// as raw JSON, and returned. Other statuses return null and are not cached.
    /// </summary>
    internal uCommunication.Models.GeoHerePlaceDto LookupPlace(string id)
    {
        var cache = GeoEngine.ReadCachedPlace(id);

        if (cache != null)
        {
            return JsonConvert.DeserializeObject<uCommunication.Models.GeoHerePlaceDto>(cache);
        }

        var token = TokenResponse != null ? TokenResponse.ApiToken : String.Empty;

        token_place.ReadWriteTimeout = 1000;

        var request = new RestRequest("lookup?id=" + id + "&apiKey=" + token, Method.GET);
        var response = token_place.Get(request);
        if (response.StatusCode == HttpStatusCode.OK)
        {
            var obj = JsonConvert.DeserializeObject<uCommunication.Models.GeoHerePlaceDto>(response.Content);

            GeoEngine.WriteCachedPlace(obj, response.Content);

            return obj;
        }
        return null;
    }
}
