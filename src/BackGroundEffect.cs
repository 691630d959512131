/*
 * Endlessly fades colour entry 0, 1 or 2 of the attached GradationUI toward a random opaque colour
 * over five seconds, calling UpdateColors each frame, then starts again with a new entry and
 * target.
 */
using System.Collections;
using UnityEngine;
using uCPf;
using System;

[RequireComponent(typeof(GradationUI))]
public class BackGroundEffect : MonoBehaviour
{
    GradationUI gradationUI;
    void Start()
    {
        gradationUI = GetComponent<GradationUI>();
        StartCoroutine(ColorChanger());
    }

    IEnumerator ColorChanger()
    {
        while (true)
        {
            int vertex = UnityEngine.Random.Range(0, 3);
            Color fromColor = gradationUI.colors[vertex];
            Color toColor = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value);
            float lerpTime = 0.0f;
            // Color.Lerp clamps at 1, so after five seconds the colour equals toColor exactly and
            // this loop ends.
            while (gradationUI.colors[vertex] != toColor)
            {
                gradationUI.colors[vertex] = Color.Lerp(fromColor, toColor, lerpTime / 5.0f);
                lerpTime += Time.deltaTime;
                gradationUI.UpdateColors();
                yield return null;
            }
            yield return null;
        }
    }


}
