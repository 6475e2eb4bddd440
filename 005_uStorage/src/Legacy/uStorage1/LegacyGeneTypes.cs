namespace uStorage.Legacy.uStorage1
{
    // Types of the old library format that the current one no longer has; read only.

    public enum EventType
    {
    }

    public enum EventTypeGedcom
    {
    }

    public enum EventTypeFamily
    {
    }

    public enum ArmedForceType
    {
    }

    public class DateGene
    {
    }

    public enum FaceClusterOrigin
    {
        DnnRecognition
    }
}
