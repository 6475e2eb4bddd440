using System.Collections.Generic;
using uStorage.Data;

namespace Calretec.BusinessLogic.FaceEngine
{
    public partial class Matching
    {
        /// <summary>
        /// A group of persons merged by MergeFaceClusters. The node keeps the sum of its faces' unit
        /// vectors, so cosine distances between whole groups come from the sums alone: over the
        /// pairs of two groups, Σ(1 − a·b) = |A|·|B| − ΣA·ΣB.
        /// </summary>
        private sealed partial class ClusterNode
        {
            public List<Person> Persons() => persons;
            public List<int> FaceIds() => faceIds;
            public HashSet<int> FaceSet() => faceSet;
            public HashSet<int> RejectedFaces() => rejectedFaces;

            /// <summary>
            /// Faces with a vector; only they count in the distances.
            /// </summary>
            public int Size() => embeddingCount;

            public void AddEmbedding(float[] embedding)
            {
                var unit = MathmaticsCommon.Normalize(embedding);
                embeddingSum ??= new double[unit.Length];
                for (int i = 0; i < unit.Length && i < embeddingSum.Length; i++)
                    embeddingSum[i] += unit[i];
                embeddingCount++;
            }

            /// <summary>
            /// Sum of the distances over every pair of a face here and a face in the other node.
            /// </summary>
            public double DistanceSum(ClusterNode other)
            {
                if (embeddingSum == null || other.embeddingSum == null) return 0d;
                return (double)Size() * other.Size() - MathmaticsCommon.Dot(embeddingSum, other.embeddingSum);
            }

            /// <summary>
            /// Sum of the distances over every pair of faces inside the node: (n² − |ΣA|²) / 2.
            /// </summary>
            public double SimilaritySum()
            {
                if (embeddingSum == null) return 0d;
                return ((double)Size() * Size() - MathmaticsCommon.Dot(embeddingSum, embeddingSum)) / 2d;
            }

            /// <summary>
            /// Two nodes conflict when either holds a face the other has rejected.
            /// </summary>
            public bool ConflictsWith(ClusterNode other) => faceSet.Overlaps(other.rejectedFaces) || other.faceSet.Overlaps(rejectedFaces);

            public void Merge(ClusterNode other)
            {
                persons.AddRange(other.persons);
                faceIds.AddRange(other.faceIds);
                faceSet.UnionWith(other.faceSet);
                rejectedFaces.UnionWith(other.rejectedFaces);
                if (other.embeddingSum != null)
                {
                    embeddingSum ??= new double[other.embeddingSum.Length];
                    for (int i = 0; i < embeddingSum.Length && i < other.embeddingSum.Length; i++)
                        embeddingSum[i] += other.embeddingSum[i];
                }
                embeddingCount += other.embeddingCount;
            }
        }
    }
}
