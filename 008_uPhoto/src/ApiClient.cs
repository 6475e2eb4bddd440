/*
 * Holds shared API state: a static HttpClient whose base address is WebApi, a static Token, a
 * default count of 16 and a default name read through StringLookup. The nested TwoPartKey record
 * pairs a data string with a key and builds its own text form.
 */
using System;
using System.Text;
using static uPhoto.BasicConstant;

internal sealed partial class ApiClient
{
    private sealed record TwoPartKey
    {
        public TwoPartKey(string data, string key)
        {
            Data = data;
            Key = key;
        }

        public string Data { get; init; }

        public string Key { get; init; }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder(StringLookup.Get(1614653395));
            stringBuilder.Append(StringLookup.Get(1614653413));

            // PrintMembers returns true only when it appended at least one member, so a space is
            // added before the closing brace only then.
            if (PrintMembers(stringBuilder))
            {
                stringBuilder.Append(' ');
            }

            stringBuilder.Append('}');
            return stringBuilder.ToString();
        }
    }

    public static string Token;

    internal static System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient
    {
        BaseAddress = new Uri(WebApi)
    };

    private static int defaultCount = 16;


    internal static readonly string defaultName = StringLookup.Get(1614653340);
}
