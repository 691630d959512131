using System;
using System.Collections.Generic;

namespace LitJson
{
    /// <summary>
    /// Specifies a property to be ignored when being serialized and
    /// and/or deserialized
    /// If this attribute is defined over a property and ignore does not 
    /// specify the usage, the attribute is applied for both serialization and deserialization.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonIgnore : System.Attribute
    {
        public JsonIgnore()
        {
            // Without an argument, the member is ignored both when serializing and when
            // deserializing.
            Usage = JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing;
        }
        public JsonIgnore(JsonIgnoreWhen usage)
        {
            Usage = usage;
        }
        /// <summary>
        /// The value is fixed at construction because the setter is private.
        /// </summary>
        public JsonIgnoreWhen Usage { get; private set; }
    }
    /// <summary>
    /// Specifies a class with property/field(s) to be ignored when serializing or deserializing.
    /// If it's applied for both serializing and deserializing can be specified in IgnoreMembers
    /// constructor( default is both).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class JsonIgnoreMember : System.Attribute
    {
        /// <summary>
        /// The cast routes the params array to the collection constructor. Calling it with no names
        /// gives an empty set.
        /// </summary>
        public JsonIgnoreMember(params string[] members) : this((System.Collections.Generic.ICollection<string>)members)
        {
        }
        public JsonIgnoreMember(System.Collections.Generic.ICollection<string> members)
        {
            // The HashSet drops duplicate names. A null collection makes the HashSet constructor
            // throw ArgumentNullException.
            Members = new HashSet<string>(members);
        }
        /// <summary>
        /// The attribute may appear several times on one type, and each instance keeps its own set.
        /// </summary>
        public HashSet<string> Members { get; private set; }
    }
    /// <summary>
    /// Specifies a property to always considered for serialization or deserialization no matter what
    /// type it is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonInclude : System.Attribute
    {
        /// <summary>
        /// The attribute has no settings; only its presence on a member counts.
        /// </summary>
        public JsonInclude()
        {
        }
    }
    /// <summary>
    /// Specifies a property to be alias when being serialized and
    /// and/or deserialized, if it's defined for deserialization the defined property name will be
    /// replace an alias when mapping, otherwise it replaced in serializer.
    /// If it's used for deserialization you can also instruct the library to accept the origianl name
    /// as a valid name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonAlias  : System.Attribute
    {
        /// <summary>
        /// acceptOriginalName defaults to false, so only the alias is recorded as accepted unless
        /// the caller passes true.
        /// </summary>
        public JsonAlias(string aliasName, bool acceptOriginalName = false)
        {
            Alias = aliasName;
            AcceptOriginal = acceptOriginalName;
        }
        public string Alias { get; private set; }
        public bool AcceptOriginal { get; private set; }
    }
}
