/*
 * Tests ProfileIntersectionProvider on a pentagon gable profile lying in the XZ plane, with the
 * frame plane at y = 0. ProvideIntersection takes a point and the Z direction and returns where a
 * stud through that point meets the profile's bottom and top. Both ends lie on the frame plane. A
 * point outside the profile gets null for both.
 */
using Autodesk.Revit.DB;
using EvmeVik.Revit.FramingExtensions4D.Classes.Intersect;
using EvmeVik.Revit.FramingExtensions4D.Classes.Profile;
using Xunit;

namespace EvmeVik.Tests.Framing
{
    /// <summary>
    /// Where a stud standing at a point of a gable wall's elevation (10 ft long, 3 ft eaves, apex
    /// 5 ft high at the middle) starts and ends.
    /// </summary>
    public class ProfileIntersectionProviderTests
    {
        private static ProfileIntersectionProvider GableWall()
        {
            // The corners trace the bottom from x 0 to 10, the eaves at z 3 and the apex (5, 0,
            // 5); the modulo step closes the outline back to the first corner.
            XYZ[] corners = { new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(10, 0, 3), new XYZ(5, 0, 5), new XYZ(0, 0, 3) };
            var profile = new CurveArray();
            for (int i = 0; i < corners.Length; i++)
                profile.Append(Line.CreateBound(corners[i], corners[(i + 1) % corners.Length]));
            // The frame plane's normal is Y through the origin, the same plane the profile lies
            // in.
            return new ProfileIntersectionProvider(profile, new FrameDatumPlane(Plane.CreateByNormalAndOrigin(XYZ.BasisY, XYZ.Zero)));
        }

        [Theory]
        [InlineData(2, 3.8)]
        [InlineData(5, 5)]
        public void AStudRunsFromTheBottomToTheTopOfTheProfileOnTheFramePlane(double x, double top)
        {
            XYZ start, end;
            // The point is given at y 0.3, off the frame plane; the asserts expect both ends at y
            // 0.
            GableWall().ProvideIntersection(null, new XYZ(x, 0.3, 1), XYZ.BasisZ, out start, out end);

            Assert.True(start.IsAlmostEqualTo(new XYZ(x, 0, 0)));
            Assert.True(end.IsAlmostEqualTo(new XYZ(x, 0, top)));
        }

        [Fact]
        public void AStudOutsideTheProfileGetsNoEnds()
        {
            XYZ start, end;
            // x = 12 is past the wall's right edge at x 10, so the vertical line through it never
            // meets the profile.
            GableWall().ProvideIntersection(null, new XYZ(12, 0, 1), XYZ.BasisZ, out start, out end);

            Assert.Null(start);
            Assert.Null(end);
        }
    }
}
