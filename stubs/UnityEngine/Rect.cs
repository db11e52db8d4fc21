// Stand-in for Unity's Rect (engine not in the repo): an x/y/width/height rectangle with min/max edges.
using System;
namespace UnityEngine
{
    public struct Rect : IEquatable<Rect>
    {
        float mx, my, mw, mh;
        public Rect(float x, float y, float width, float height) { mx = x; my = y; mw = width; mh = height; }
        public float x { get => mx; set => mx = value; }
        public float y { get => my; set => my = value; }
        public float width { get => mw; set => mw = value; }
        public float height { get => mh; set => mh = value; }
        public float xMin { get => mx; set { float r = xMax; mx = value; mw = r - mx; } }
        public float yMin { get => my; set { float t = yMax; my = value; mh = t - my; } }
        public float xMax { get => mx + mw; set => mw = value - mx; }
        public float yMax { get => my + mh; set => mh = value - my; }
        public static bool operator ==(Rect a, Rect b) => a.mx == b.mx && a.my == b.my && a.mw == b.mw && a.mh == b.mh;
        public static bool operator !=(Rect a, Rect b) => !(a == b);
        public bool Equals(Rect o) => this == o;
        public override bool Equals(object o) => o is Rect r && this == r;
        public override int GetHashCode() => mx.GetHashCode() ^ (mw.GetHashCode() << 2) ^ (my.GetHashCode() >> 2) ^ (mh.GetHashCode() >> 1);
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", mx, my, mw, mh);
    }
}
