/*
 * Covers route building and the schema exchange endpoints. The route tests expect one segment for
 * each pair of consecutive waypoints, with great-circle distances, through both the typed call and
 * its JSON path form. The schema tests build a zip in memory with code page 1251 entry names and
 * post it to Api/SchemaUpload. They then find the schema through Api/SchemaEnum, fetch it back
 * with Api/SchemaDownload, and check that an entry aiming outside its folder is refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using AGInterfaces.Classes;
using AutoGRAPHService;
using Ionic.Zip;
using Xunit;
using F = Backend.Tests.ServiceFixture;

namespace Backend.Tests
{
    [Collection("service")]
    public class ExchangeTests
    {
        private readonly ServiceFixture svc;
        public ExchangeTests(ServiceFixture svc) { this.svc = svc; }

        [Fact]
        public void RouteRunsThroughTheWaypoints()
        {
            var points = new[] { new RPoint(55.75, 37.6), new RPoint(55.8, 37.7), new RPoint(55.7, 37.5) };
            var route = svc.Call(c => c.GetRoute(RouterType.Google, points));
            // Three waypoints give two segments.
            Assert.Equal(2, route.Length);
            Assert.Equal(new[] { 55.8, 55.7 }, route[1].Points.Select(p => p.Lat));
            // The first leg runs about 5.56 km north and 6.26 km east, which makes a great-circle
            // distance of about 8.37 km.
            Assert.InRange(route[0].Distance, 8300, 8450);
            // The path gives a router number, then lat,lng pairs separated by semicolons. The
            // total must match the typed call to three decimal places.
            var json = svc.Get<RRouteSegment[]>("GetRoute/1/55.75,37.6;55.8,37.7;55.7,37.5");
            Assert.Equal(route.Sum(r => r.Distance), json.Sum(r => r.Distance), 3);
            // A single waypoint still gives one segment, holding just that point.
            Assert.Equal(37.6, svc.Get<RRouteSegment[]>("GetRoute/0/55.75,37.6").Single().Points.Single().Lng);
            Assert.Empty(svc.Call(c => c.GetRoute(RouterType.Progorod, new RPoint[0])));
        }

        private static byte[] Zip(params Tuple<string, string>[] entries)
        {
            var zip = new ZipFile(Encoding.GetEncoding(1251));
            // Entry contents are UTF-8, while the entry names use code page 1251 so the Cyrillic
            // names can be stored.
            foreach (var e in entries) zip.AddEntry(e.Item1, Encoding.UTF8.GetBytes(e.Item2));
            using (var ms = new MemoryStream())
            {
                zip.Save(ms);
                return ms.ToArray();
            }
        }

        private SchemaOperationResult Upload(byte[] zip)
        {
            var answer = svc.Http("POST", "Api/SchemaUpload", zip, "application/octet-stream");
            Assert.Equal(HttpStatusCode.OK, answer.Item1);
            // The endpoint answers with JSON, which is parsed into the operation result.
            return F.Parse<SchemaOperationResult>(answer.Item2);
        }

        [Fact]
        public void AnUploadedSchemaIsListedAndDownloaded()
        {
            var guid = Guid.NewGuid();
            var result = Upload(Zip(Tuple.Create("Парк.amr", "<Scheme GUID=\"" + guid + "\" Modified=\"2026-12-10T08:00:00Z\" />"),
                Tuple.Create("Парк.bmp", "BM")));
            Assert.True(result.ok, result.msg);
            // The bitmap goes under schemas/cards/yellow in the fixture root, apart from the .amr
            // file.
            Assert.True(File.Exists(Path.Combine(svc.Root, "schemas", "cards", "yellow", "Парк.bmp")));

            var enumAnswer = F.Parse<ServerSchemaEnumResult>(svc.Http("POST", "Api/SchemaEnum", Encoding.UTF8.GetBytes("{}")).Item2);
            var item = enumAnswer.Schemas.Single(s => s.UID == guid);
            Assert.Equal("Парк", item.Name);
            // DateTime equality ignores Kind, so the expected value with no Kind matches the UTC
            // value.
            Assert.Equal(new DateTime(2026, 12, 10, 8, 0, 0), item.Updated.ToUniversalTime());

            // The schema id travels in the Accept header, while the body is an empty JSON object.
            var download = svc.Http("POST", "Api/SchemaDownload", Encoding.UTF8.GetBytes("{}"), "application/json", "Accept", guid.ToString());
            // The body is a JSON byte array, read back as a zip with the same code page.
            using (var zip = ZipFile.Read(new MemoryStream(F.Parse<byte[]>(download.Item2)), new ReadOptions { Encoding = Encoding.GetEncoding(1251) }))
                Assert.Equal(new[] { "cards/yellow/Парк.bmp", "schemas/Парк.amr" }, zip.Entries.Select(e => e.FileName).OrderBy(n => n));
        }

        [Fact]
        public void AnEntryOutsideItsFolderIsRefused()
        {
            // An entry whose path climbs out of the target folder fails the whole upload.
            var result = Upload(Zip(Tuple.Create("../../evil.amr", "<Scheme />")));
            Assert.False(result.ok);
            Assert.Contains("outside the target folder", result.msg);
            // The refusal is checked on disk too: no file was written at the fixture root.
            Assert.False(File.Exists(Path.Combine(svc.Root, "evil.amr")));
        }
    }
}
