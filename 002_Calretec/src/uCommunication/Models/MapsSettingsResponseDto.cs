/*
 * Response holding map URLs for the light and dark themes.
 */
namespace uCommunication.Models
{
    public class MapsSettingsResponseDto
    {
        public string MapUrlLight;
        public string MapUrlDark;
    }
}
