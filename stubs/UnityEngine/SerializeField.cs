// Stand-in for Unity's SerializeField (engine not in the repo): marks a non-public field as saved with the object, so Instantiate copies it.
using System;
namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
