/*
 * Holds one face detection: an Id, a Score, the detected Rectangle and five landmark Points. Box
 * derives a box form of Rectangle through Rectangles.ToBox on every read.
 */
namespace FaceONNX
{
    using System.Drawing;
    using UMapx.Imaging;

    public class FaceDetectionResult
    {
        private int _id;
        private float _score;
        private Rectangle _rectangle;
        private FivePointShape _face5Landmarks;

        public int Id
        {
            get => _id;
            set => _id = value;
        }

        public float Score
        {
            get => _score;
            set => _score = value;
        }

        public Rectangle Rectangle
        {
            get => _rectangle;
            set => _rectangle = value;
        }

        public Rectangle Box => Rectangles.ToBox(Rectangle);

        public FivePointShape Points
        {
            get => _face5Landmarks;
            set => _face5Landmarks = value;
        }

        /// <summary>
        /// Each access builds a new instance, so changing one Empty result never affects another.
        /// It has Id -1, score 0, an empty rectangle and five default points.
        /// </summary>
        public static FaceDetectionResult Empty => new FaceDetectionResult()
        {
            Rectangle = Rectangle.Empty, 
            Score = 0, 
            Id = -1, 
            Points = new FivePointShape(new Point[5]) 
        };
    }
}
