/*
 * Turns raw class scores into softmax probabilities and lazily yields the topK highest as
 * SceneResult class ids with their scores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uStorage.Data;

internal sealed partial class OnnxDetector
{
    public IEnumerable<SceneResult> ClassifyTopK(float[] dataCopy, int topK)
    {
        // 2. Softmax
        var max = UMapx.Core.Matrice.Max(dataCopy);

        var probs = new float[dataCopy.Length];
        float sum = 0;

        for (int i = 0; i < dataCopy.Length; i++)
        {
            // Subtracting the maximum keeps Math.Exp from overflowing without changing the result:
            // scores 2, 1, 0 give exps 1, 0.368, 0.135, sum 1.503, and probabilities 0.665, 0.245,
            // 0.090.
            probs[i] = (float)Math.Exp(dataCopy[i] - max);
            sum += probs[i];
        }

        for (int i = 0; i < probs.Length; i++)
            probs[i] /= sum;

        // 3. Top-K
        var best = probs
            .Select((score, index) => (score, index))
            .OrderByDescending(x => x.score)
            .Take(topK);

        foreach (var (score, index) in best)
          yield return new SceneResult()
          {
              ClassId = index,
              Score = score
          };
    }
}
