// The start's scenes: a builder for each scene name the scripts load, and the sample prefabs and pictures.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>True for the free-paint version (`classic`), false for paint by number.</summary>
    public static bool Classic { get; private set; }

    public static void Register(bool classic)
    {
        Classic = classic;
        SamplePrefabs.Register();
        SamplePictures.Register(classic);
        Add("HomeScene", HomeSceneBuilder.Build);
        Add("Gallery", classic ? GalleryClassicBuilder.Build : GalleryBuilder.Build);
        Add("PaintScene", classic ? PaintSceneClassicBuilder.Build : PaintSceneBuilder.Build);
    }

    // A new scene brings its own pointer hooks.
    static void Add(string name, Action build)
    {
        Host.RegisterScene(name, () =>
        {
            Commands.PressHooks.Clear();
            build();
        });
    }
}
