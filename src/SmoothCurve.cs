using System.Collections.Generic;
using UnityEngine;
public class SmoothCurve
{

    /// <summary>
    /// Makes a curved Vector3 array using given array of points
    /// </summary>
    /// <param name="arrayToCurve">The array of Vector3's that will be used to create curved Vector3 array</param>
    /// <param name="smoothness">The amount of smoothness from 1 to x</param>
    /// <returns></returns>
    public static List<Vector3> MakeSmoothCurve(List<Vector3> arrayToCurve, float smoothness)
    {
        List<Vector3> points, curvedPoints;
        int pointsLength = 0;
        int curvedLength = 0;

        if (smoothness < 1.0f) smoothness = 1.0f;
        
        pointsLength = arrayToCurve.Count;       
        curvedLength = (pointsLength * Mathf.RoundToInt(smoothness)) - 1;
        curvedPoints = new List<Vector3>(curvedLength);

        float t = 0.0f;
        for (int pointInTimeOnCurve = 0; pointInTimeOnCurve < curvedLength + 1; pointInTimeOnCurve++)
        {
            t = Mathf.InverseLerp(0, curvedLength, pointInTimeOnCurve);

            // A fresh copy per sample, because the reduction below overwrites the list.
            points = new List<Vector3>(arrayToCurve);

            for (int j = pointsLength - 1; j > 0; j--)
            {
                for (int i = 0; i < j; i++)
                {
                    points[i] = (1 - t) * points[i] + t * points[i + 1];
                }
            }
            curvedPoints.Add(points[0]);
        }
       
        return curvedPoints;
    }
}
