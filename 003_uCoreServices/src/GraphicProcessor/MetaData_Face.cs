/*
 * Protobuf record of one face region. It stores a float rectangle (X, Y, W, H) together with
 * origin, name, state, type, object id, emotion and a manual-entry flag. Members are written by
 * tag numbers 1–12, so renumbering them breaks stored data. isUnsure has no tag and is lost on a
 * serialization round trip.
 */
using ProtoBuf;

namespace GraphicProcessor;

[ProtoContract]
public sealed class MetaData_Face
{
    private FaceOrigin _origin;

    private float _x;

    private float _y;

    private float _w;

    private float _h;

    private string _name;

    private FaceState _state;

    private int _faceObjectId;

    private FaceType _faceType;

    /// <summary>
    /// Tag 10 is a public field rather than a property, but protobuf-net serializes it the same
    /// way. It sits numerically between tags 9 and 11.
    /// </summary>
    [ProtoMember(10)] public int iOSFaceId;
    private bool _manuallyAdded;

    private byte _emotion;

    [ProtoMember(1)]
    public FaceOrigin Origin
    {
        get => _origin;
        set => _origin = value;
    }

    [ProtoMember(2)]
    public float X
    {
        get => _x;
        set => _x = value;
    }

    [ProtoMember(3)]
    public float Y
    {
        get => _y;
        set => _y = value;
    }

    [ProtoMember(4)]
    public float W
    {
        get => _w;
        set => _w = value;
    }

    [ProtoMember(5)]
    public float H
    {
        get => _h;
        set => _h = value;
    }

    [ProtoMember(6)]
    public string Name
    {
        get => _name;
        set => _name = value;
    }

    [ProtoMember(7)]
    public FaceState State
    {
        get => _state;
        set => _state = value;
    }

    [ProtoMember(8)]
    public int FaceObjectId
    {
        get => _faceObjectId;
        set => _faceObjectId = value;
    }

    [ProtoMember(9)]
    public FaceType FaceType
    {
        get => _faceType;
        set => _faceType = value;
    }

    [ProtoMember(11)]
    public bool ManuallyAdded
    {
        get => _manuallyAdded;
        set => _manuallyAdded = value;
    }

    /// <summary>
    /// Stored as one byte per face, so its values range from 0 to 255.
    /// </summary>
    [ProtoMember(12)]
    public byte Emotion
    {
        get => _emotion;
        set => _emotion = value;
    }

    /// <summary>
    /// Set when the face detector doubts this face (Job_Faces then fails the picture); not stored.
    /// </summary>
    public bool isUnsure;
}
