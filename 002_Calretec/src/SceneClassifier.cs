/*
 * Turns raw model scores into softmax probabilities and lazily yields the highest-scoring class
 * indices, so no work runs until the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UMapx.Core;
using uStorage.Data;

internal sealed class SceneClassifier
{
    /// <summary>
    /// Returns the top K most probable scenes for the given model output.
    /// </summary>
    public IEnumerable<SceneResult> GetTopPlaces(float[] output, int top = 5)
    {
        float max = Matrice.Max(output);
        float[] expValues = new float[output.Length];
        float sum = 0f;

        for (int i = 0; i < output.Length; i++)
        {
            // Subtracting the maximum keeps Math.Exp from overflowing; scores [2, 1] give [1,
            // 0.37], which normalise to about [0.73, 0.27].
            expValues[i] = (float)Math.Exp(output[i] - max);
            sum += expValues[i];
        }

        for (int i = 0; i < expValues.Length; i++)
            expValues[i] /= sum;

        // OrderByDescending is stable, so equal scores keep index order, and asking for more than
        // the class count yields every class.
        var ranked = expValues
            .Select((score, index) => new { score, index })
            .OrderByDescending(x => x.score)
            .Take(top);

        foreach (var item in ranked)
        {
            yield return new SceneResult
            {
                ClassId = item.index,
                Score = item.score
            };
        }
    }
}
