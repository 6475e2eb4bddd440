/*
 * Holds the data for one detected face: a bounding Rectangle, two float arrays, and integer
 * Emotion and FileId fields. Callers can set every member.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
namespace Calretec.BusinessLogic.FaceEngine;
public class DnnFace {
    Rectangle _rect;
    float[] _points5;
    float[] _embeddings;

    public Rectangle Rect { get => _rect; set => _rect = value; }
    public float[] Points5 { get => _points5; set => _points5 = value; }
    public float[] Embeddings { get => _embeddings; set => _embeddings = value; }
    public int Emotion;
    public int FileId;
    }
