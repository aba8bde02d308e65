// Stand-in for the game engine (Unity): a field the engine saves and the inspector shows.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
