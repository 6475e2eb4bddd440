using System;
using uStorage.Data;

namespace Calretec.BusinessLogic.FaceEngine
{
    /// <summary>
    /// Vector and face arithmetic of the faces pipeline. Face vectors are compared by cosine, as the
    /// library's face index does (1 − cosine is the distance).
    /// </summary>
    public static class MathmaticsCommon
    {
        /// <summary>
        /// How much a face is worth as a sample of its person: a detection that is both sure and
        /// sharp weighs most.
        /// </summary>
        public static double GetFaceWeight(Face face) => (double)face.Confidence * face.Sharpness;

        /// <summary>
        /// The vector scaled to length 1; a zero vector stays zero.
        /// </summary>
        public static double[] Normalize(float[] vector)
        {
            double length = 0d;
            foreach (var v in vector)
                length += (double)v * v;
            length = Math.Sqrt(length);
            var result = new double[vector.Length];
            if (length > 0d)
                for (int i = 0; i < vector.Length; i++)
                    result[i] = vector[i] / length;
            return result;
        }

        public static double Dot(double[] a, double[] b)
        {
            double sum = 0d;
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
                sum += a[i] * b[i];
            return sum;
        }
    }
}
