/*
 * Loads the Placemark elements of a KML document into polygon and point objects, matching elements
 * by local name whatever their XML namespace. The constructor hands each Placemark to Read and
 * drops those without a Polygon or Point. The other constructor takes ready-made items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace KML
{
    /// <summary>
    /// A KML Placemark: its id and name.
    /// </summary>
    public abstract class KMLBaseObject
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }

    public class KMLCoordinate
    {
        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    /// <summary>
    /// A Placemark's Polygon: the points of its outer ring.
    /// </summary>
    public class KMLPolygon : KMLBaseObject
    {
        public List<KMLCoordinate> Points { get; set; }
    }

    /// <summary>
    /// A Placemark's Point, with the radius (metres) of the circle around it.
    /// </summary>
    public class KMLPoint : KMLBaseObject
    {
        public double Lat { get; set; }
        public double Lng { get; set; }
        public double Radius { get; set; }
    }

    /// <summary>
    /// The Placemarks of a KML file. A Point's radius is its ExtendedData "radius" value, else the
    /// default radius.
    /// </summary>
    public class KMLFile
    {
        public string FileName { get; private set; }
        public KMLBaseObject[] Items { get; private set; }

        public KMLFile(string fileName, KMLBaseObject[] items)
        {
            FileName = fileName;
            Items = items;
        }

        public KMLFile(string fileName, double defaultRadius)
        {
            FileName = fileName;
            // Descendants finds Placemarks at any depth, including those nested in Document or
            // Folder elements.
            Items = XDocument.Load(fileName).Descendants().Where(e => e.Name.LocalName == "Placemark")
                .Select(p => Read(p, defaultRadius)).Where(o => o != null).ToArray();
        }

        private static KMLBaseObject Read(XElement placemark, double defaultRadius)
        {
            // Looks at all descendants, not only direct children. A null element gives null, so
            // lookups can be chained without checks.
            Func<XElement, string, XElement> child = (e, name) => e == null ? null : e.Descendants().FirstOrDefault(d => d.Name.LocalName == name);
            // KML lists whitespace-separated tuples of the form "lng,lat[,alt]", longitude first,
            // and any altitude is ignored. For example, "30.5,59.9,0" gives Lng 30.5 and Lat 59.9.
            // Parsing uses the invariant culture, and a missing element gives an empty list.
            var coords = new Func<XElement, List<KMLCoordinate>>(e => e == null ? new List<KMLCoordinate>() :
                e.Value.Split(new[] { ' ', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Split(','))
                    .Select(c => new KMLCoordinate { Lng = double.Parse(c[0], CultureInfo.InvariantCulture), Lat = double.Parse(c[1], CultureInfo.InvariantCulture) }).ToList());
            KMLBaseObject result;
            var polygon = child(placemark, "Polygon");
            var point = child(placemark, "Point");
            // Polygon is tested before Point, so a Placemark holding both becomes a polygon, and
            // only its outer ring is read.
            if (polygon != null)
                result = new KMLPolygon { Points = coords(child(child(polygon, "outerBoundaryIs"), "coordinates")) };
            else if (point != null)
            {
                // Single throws unless the Point holds exactly one coordinate tuple.
                var c = coords(child(point, "coordinates")).Single();
                // The radius comes from a Data element whose name attribute is "radius", read from
                // its value child with the invariant culture.
                var radius = placemark.Descendants().FirstOrDefault(d => d.Name.LocalName == "Data" && (string)d.Attribute("name") == "radius");
                result = new KMLPoint { Lat = c.Lat, Lng = c.Lng,
                    Radius = radius == null ? defaultRadius : double.Parse(child(radius, "value").Value, CultureInfo.InvariantCulture) };
            }
            else return null;
            // A missing id attribute gives a null ID.
            result.ID = (string)placemark.Attribute("id");
            var name = child(placemark, "name");
            result.Name = name == null ? null : name.Value.Trim();
            return result;
        }
    }
}
