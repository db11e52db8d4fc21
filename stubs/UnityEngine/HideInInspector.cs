// Stand-in for Unity's HideInInspector (engine not in the repo): an editor-only marker; the field is still saved and copied.
using System;
namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
