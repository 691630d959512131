using System;

namespace LitJson
{
    /// <summary>
    /// When a member marked with JsonIgnore is left out: on writing, on reading, or both.
    /// </summary>
    [Flags]
    public enum JsonIgnoreWhen
    {
        Serializing = 1,
        Deserializing = 2
    }
}
