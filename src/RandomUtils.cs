/*
 * Picks an item at random, with each item's chance proportional to its weight.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class RandomUtils
{

    /// <summary>
    /// Copies keys and their weights into parallel arrays, in the dictionary's enumeration order.
    /// </summary>
    public static T WeightedRandom<T>(Dictionary<T, float> input)
    {
        T[] _objects = new T[input.Keys.Count];
        float[] _weights = new float[input.Values.Count];
        int j = 0;
        foreach (T i in input.Keys)
        {
            _objects[j] = i;
            _weights[j] = input[i];
            j++;
        }
        return WeightedRandom(_objects, _weights);
    }

    public static T WeightedRandom<T>(T[] _objects, float[] _weights)
    {
        // Running totals: weights {1, 3} give {1, 4}. A draw in 0 to 4 below 1 picks the first
        // item; otherwise it picks the second.
        float[] sum = new float[_weights.Length];
        float totalsum = 0;
        float randomval = 0;
        for (int i = 0; i < sum.Length; i++)
        {
            totalsum += _weights[i];
            sum[i] = totalsum;
        }
        randomval = UnityEngine.Random.Range(0, totalsum);
        for (int i = 0; i < sum.Length; i++)
        {
            if (randomval < sum[i])
            {
                return _objects[i];
            }
        }
        // Reached when no running total exceeds the draw, as with empty input or all-zero weights.
        return default(T);
    }
}
