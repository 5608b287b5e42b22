// Stand-in for the Mrx CAD system: an in-memory drawing, id to entity, with only the members the plug-in calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
{
    public class Point
    {
        public double X, Y, Z;
        public Point() { }
        public Point(double x, double y, double z) { X = x; Y = y; Z = z; }
        public override string ToString() => $"({X:0.###}, {Y:0.###}, {Z:0.###})";
    }

    public class Entity
    {
        public string Kind;
        public List<List<Point>> Sections = new List<List<Point>>();
        public List<double> Bulges = new List<double>();
        public bool IsClosed;
        public Point Normal;
        public int[] Color;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
    }

    public static class Drawing
    {
        public static readonly SortedDictionary<ulong, Entity> Entities = new SortedDictionary<ulong, Entity>();
        static ulong lastId;

        internal static ulong Add(Entity entity)
        {
            Entities.Add(++lastId, entity);
            return lastId;
        }
    }

    public class Polyline
    {
        readonly Entity entity = new Entity { Kind = "Polyline", Sections = { new List<Point>() } };
        ulong id;

        public void AddVertex(Point p, double bulge)
        {
            entity.Sections[0].Add(new Point(p.X, p.Y, p.Z));
            entity.Bulges.Add(bulge);
        }

        public void SetIsClosed(bool closed) => entity.IsClosed = closed;

        public ulong AddPline() => id = Drawing.Add(entity);

        public void SetNormal(Point normal) => Drawing.Entities[id].Normal = normal;
    }

    public static class CCreateObject
    {
        static IEnumerable<Point> Vertices(ulong id) => Drawing.Entities[id].Sections.SelectMany(s => s);

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            foreach (var p in Vertices(id))
                (p.X, p.Y) = (p.X * cos - p.Y * sin, p.X * sin + p.Y * cos);
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            foreach (var p in Vertices(id))
            {
                p.X += to.X - from.X;
                p.Y += to.Y - from.Y;
                p.Z += to.Z - from.Z;
            }
        }

        public static unsafe ulong LoftSolid(ref ulong first, int count)
        {
            var solid = new Entity { Kind = "Solid" };
            fixed (ulong* ids = &first)
                for (var i = 0; i < count; i++)
                    solid.Sections.Add(Vertices(ids[i]).Select(p => new Point(p.X, p.Y, p.Z)).ToList());
            return Drawing.Add(solid);
        }

        public static void ObjectDelete(ulong id) => Drawing.Entities.Remove(id);
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value) => Drawing.Entities[id].XData[key] = value;

        public static void SetObjectColor(ulong id, int r, int g, int b) => Drawing.Entities[id].Color = new[] { r, g, b };
    }
}
