using uStorage;

namespace Calretec.BusinessLogic
{
    /// <summary>
    /// Event carrying the search object the user selected.
    /// </summary>
    public record SearchObjectSubmitted(SearchObject SearchObject)
    {
    }

    /// <summary>
    /// Event carrying the search text the user submitted.
    /// </summary>
    public record SearchTextSubmitted(string Text)
    {
    }

    /// <summary>
    /// Event carrying the search text as the user types it.
    /// </summary>
    public record SearchTextUpdated(string Text)
    {
    }
}
