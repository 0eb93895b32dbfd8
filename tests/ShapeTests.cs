/*
 * Checks each shape's geometry by queuing it in its own colour, drawing it once through Drawn and
 * reading the recorded vertices back through that draw's World matrix. View and projection are
 * identity in Drawn, so every position checked is in world space. Line counts pin down the size of
 * each shared geometry (vertices / 2). Vertex order also matters: vertex 0 is a line's or arrow's
 * start and vertex 1 its end. Bounds confirm a shape's size and placement; most tests pass a size
 * of 2 and expect a span of 2, that is, a radius of 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeLin;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace LanmeLin.Tests{
    public class LineTests : RendererTest{
        public LineTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void LineRunsFromStartToEnd(){
            Color colour = new Color(2, 1, 1);
            // The start goes to vertex 0 and the end to vertex 1, so the unit geometry is mapped
            // onto the segment, here 4 units along +Z.
            DebugRenderer.AddLine(new Vector3(1, 2, 3), new Vector3(1, 2, 7), colour, 1);

            Vector3[] line = Assert.Single(Drawn(colour)).WorldPositions();
            AssertNear(new Vector3(1, 2, 3), line[0]);
            AssertNear(new Vector3(1, 2, 7), line[1]);
        }

        [Fact]
        public void BoneSingleLineRunsAlongTheBonesForward(){
            Color colour = new Color(2, 1, 2);
            // A bone runs along its matrix's Forward, which is -Z: translated to (1,0,0) with
            // length 2, it ends at (1,0,-2).
            DebugRenderer.AddBoneSingleLine(Matrix.CreateTranslation(new Vector3(1, 0, 0)), 2, colour);

            Vector3[] line = Assert.Single(Drawn(colour)).WorldPositions();
            AssertNear(new Vector3(1, 0, 0), line[0]);
            AssertNear(new Vector3(1, 0, -2), line[1]);
        }

        [Fact]
        public void LineFromOriginToOneOneOneEndsThere(){
            Color colour = new Color(2, 1, 3);
            DebugRenderer.AddLine(new Vector3(0, 0, 0), new Vector3(1, 1, 1), colour);

            AssertNear(new Vector3(1, 1, 1), Assert.Single(Drawn(colour)).WorldPositions()[1]);
        }

        [Fact]
        public void CoincidentEndPointsCollapseToAPointInsteadOfNaN(){
            Color colour = new Color(2, 1, 4);
            // A zero-length segment has no direction to normalise; System.Numerics gives NaN for a
            // zero vector. The test therefore requires finite ends that coincide.
            DebugRenderer.AddLine(new Vector3(3, 3, 3), new Vector3(3, 3, 3), colour);

            Vector3[] line = Assert.Single(Drawn(colour)).WorldPositions();
            Assert.False(float.IsNaN(line[0].X) || float.IsNaN(line[0].Y) || float.IsNaN(line[0].Z));
            AssertNear(line[0], line[1]);
        }
    }

    public class ArrowTests : RendererTest{
        public ArrowTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void ArrowRunsToItsEndPoint(){
            Color colour = new Color(3, 1, 1);
            DebugRenderer.AddArrow(new Vector3(0, 0, 0), new Vector3(0, 3, 0), colour);

            RecordedDraw arrow = Assert.Single(Drawn(colour));
            // 106 vertices make 53 lines; the first line's two vertices are the start and the tip.
            Assert.Equal(53*2, arrow.Vertices.Length);
            AssertNear(new Vector3(0, 0, 0), arrow.WorldPositions()[0]);
            AssertNear(new Vector3(0, 3, 0), arrow.WorldPositions()[1]);
        }

        [Fact]
        public void ArrowByRotationIsTurnedAboutY(){
            Color colour = new Color(3, 1, 2);
            // Rotating a quarter turn about Y puts the tip 1 unit from the start along +X, at
            // (2,0,0).
            DebugRenderer.AddArrow(new Vector3(1, 0, 0), MathHelper.PiOver2, colour);

            RecordedDraw arrow = Assert.Single(Drawn(colour));
            AssertNear(new Vector3(1, 0, 0), arrow.WorldPositions()[0]);
            AssertNear(new Vector3(2, 0, 0), arrow.WorldPositions()[1]);
        }
    }

    public class BoneTests : RendererTest{
        public BoneTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void BoneRunsAlongItsMatrixForwardScaledByLength(){
            Color colour = new Color(4, 1, 1);
            DebugRenderer.AddBone(Matrix.CreateTranslation(new Vector3(0, 1, 0)), 2, colour);

            RecordedDraw bone = Assert.Single(Drawn(colour));
            Assert.Equal(12*2, bone.Vertices.Length);
            // Twelve lines; the head stays within 0.08 of the bone's axis, so x and y span 0.16
            // around (0,1), while z runs over the length 2 along -Z, from 0 to -2.
            AssertBounds(new Vector3(-0.08f, 0.92f, -2), new Vector3(0.08f, 1.08f, 0), bone);
        }
    }

    public class SphereTests : RendererTest{
        public SphereTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void SphereSpansItsDiameterAroundItsCentre(){
            Color colour = new Color(5, 1, 1);
            DebugRenderer.AddSphere(new Vector3(5, 0, 0), 2, colour);

            RecordedDraw sphere = Assert.Single(Drawn(colour));
            // 252 lines; a size of 2 gives radius 1, so centre x 5 spans 4 to 6.
            Assert.Equal(252*2, sphere.Vertices.Length);
            AssertBounds(new Vector3(4, -1, -1), new Vector3(6, 1, 1), sphere);
        }

        [Fact]
        public void PermanentSphereByXAndZIsSmallWhiteAndOnTheGround(){
            // The two arguments are x and z; the sphere is white, centred at y 0, and has a
            // diameter of 0.3, giving 6.85 to 7.15 and 8.85 to 9.15. The two Updates show that it
            // is permanent.
            DebugRenderer.AddSpherePermanently(7, 9);
            DebugRenderer.Update();
            DebugRenderer.Update();

            AssertBounds(new Vector3(6.85f, -0.15f, 8.85f), new Vector3(7.15f, 0.15f, 9.15f),
                Assert.Single(Drawn(Color.White)));
        }
    }

    public class CapsuleTests : RendererTest{
        public CapsuleTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void CapsuleIsASphereAtEachEndAndATubeBetween(){
            Color colour = new Color(6, 1, 1);
            // A size of 2 is the diameter: both end spheres have radius 1, centred at z 0 and z 4,
            // and come first and second, in that order.
            DebugRenderer.AddCapsule(new Vector3(0, 0, 0), new Vector3(0, 0, 4), 2, colour);

            List<RecordedDraw> capsule = Drawn(colour);
            Assert.Equal(3, capsule.Count);
            AssertBounds(new Vector3(-1, -1, -1), new Vector3(1, 1, 1), capsule[0]);
            AssertBounds(new Vector3(-1, -1, 3), new Vector3(1, 1, 5), capsule[1]);
            Assert.Equal(14*2, capsule[2].Vertices.Length);
            // The tube is 14 lines whose vertices all sit at distance 1 from the Z axis and at one
            // of the two ends, z 0 or z 4.
            foreach (Vector3 v in capsule[2].WorldPositions()){
                Assert.Equal(1, Math.Sqrt(v.X*v.X + v.Y*v.Y), 3);
                Assert.True(Math.Abs(v.Z) < 0.001 || Math.Abs(v.Z - 4) < 0.001);
            }
        }
    }

    public class CircleTests : RendererTest{
        public CircleTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void CircleLiesFlatAroundItsCentre(){
            Color colour = new Color(7, 1, 1);
            DebugRenderer.AddCircle(new Vector3(0, 2, 0), 2, colour);

            RecordedDraw circle = Assert.Single(Drawn(colour));
            // 26 lines in the XZ plane at the centre's height y 2, each vertex at radius 1 (half
            // the size 2).
            Assert.Equal(26*2, circle.Vertices.Length);
            foreach (Vector3 v in circle.WorldPositions()){
                Assert.Equal(2, v.Y, 3);
                Assert.Equal(1, Math.Sqrt(v.X*v.X + v.Z*v.Z), 3);
            }
        }
    }

    public class PlaneTests : RendererTest{
        public PlaneTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void OrientedPlaneIsTurnedByItsMatrixAndPlacedAtItsCentre(){
            Color colour = new Color(8, 1, 1);
            Matrix orientation = Matrix.CreateRotationZ(MathHelper.PiOver2);
            // The orientation's own translation of (9,9,9) has no effect: the bounds depend only
            // on the centre argument.
            orientation.Translation = new Vector3(9, 9, 9);
            DebugRenderer.AddPlane(new Vector3(0, 0, -5), orientation, 4, colour);

            RecordedDraw plane = Assert.Single(Drawn(colour));
            Assert.Equal(42*2, plane.Vertices.Length);
            // 42 lines. An unturned plane lies in XZ; a quarter turn about Z sends x to y, so the
            // size 4 spans y -2 to 2 and z -7 to -3 around z -5, with x flat at 0.
            AssertBounds(new Vector3(0, -2, -7), new Vector3(0, 2, -3), plane);
        }

        [Fact]
        public void AxisPlanesLieInTheirNamedAxes(){
            Color xz = new Color(8, 1, 2), xy = new Color(8, 1, 3), zy = new Color(8, 1, 4);
            DebugRenderer.AddPlaneXZ(new Vector3(0, -1, 0), 10, xz);
            DebugRenderer.AddPlaneXY(new Vector3(0, 0, -10), 10, xy);
            DebugRenderer.AddPlaneZY(new Vector3(-5, 0, 0), 10, zy);

            // Each axis plane has size 10, so it spans ±5 in its two named axes and is flat at the
            // centre in the third, for example y -1 for XZ.
            AssertBounds(new Vector3(-5, -1, -5), new Vector3(5, -1, 5), Assert.Single(Drawn(xz)));
            AssertBounds(new Vector3(-5, -5, -10), new Vector3(5, 5, -10), Assert.Single(Drawn(xy)));
            AssertBounds(new Vector3(-5, -5, -5), new Vector3(-5, 5, 5), Assert.Single(Drawn(zy)));
        }
    }

    public class BoxTests : RendererTest{
        public BoxTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void BoxIsSizedAlongItsOwnAxesThenTurned(){
            Color colour = new Color(9, 1, 1);
            DebugRenderer.AddBox(new Vector3(3, 0, 0), Matrix.CreateRotationY(MathHelper.PiOver2), new Vector3(2, 4, 6),
                colour);

            RecordedDraw box = Assert.Single(Drawn(colour));
            Assert.Equal(12*2, box.Vertices.Length);
            // Sizes apply along the box's own axes before the turn: a quarter turn about Y sends
            // the z extent ±3 to x, giving 0 to 6 around x 3. The x extent ±1 goes to z, giving -1
            // to 1, and y stays at ±2.
            AssertBounds(new Vector3(0, -2, -1), new Vector3(6, 2, 1), box);
        }

        [Fact]
        public void AxisAlignedBoxSpansItsDimensionsAroundItsCentre(){
            Color colour = new Color(9, 1, 2);
            DebugRenderer.AddBoxAxisAligned(new Vector3(1, 2, 3), new Vector3(2, 2, 2), colour, 1);

            // Dimensions are full widths: 2 around the centre (1,2,3) gives 0 to 2, 1 to 3 and 2
            // to 4.
            AssertBounds(new Vector3(0, 1, 2), new Vector3(2, 3, 4), Assert.Single(Drawn(colour)));
        }
    }

    public class AxesTests : RendererTest{
        public AxesTests(RendererFixture fixture) : base(fixture){
        }

        [Fact]
        public void AxesAreRedGreenBlueArrowsAlongXYZ(){
            DebugRenderer.AddAxes(Matrix.CreateTranslation(new Vector3(-2, 0, 0)), new Vector3(1, 2, 3));

            // Without a colour, the axes are a red arrow along X, a green one along Y and a blue
            // one along Z, each scaled by the matching component and moved by the matrix's
            // translation of -2 in x.
            AssertNear(new Vector3(-1, 0, 0), Assert.Single(Drawn(Color.Red)).WorldPositions()[1]);
            AssertNear(new Vector3(-2, 2, 0), Assert.Single(Drawn(Color.Green)).WorldPositions()[1]);
            AssertNear(new Vector3(-2, 0, 3), Assert.Single(Drawn(Color.Blue)).WorldPositions()[1]);
        }

        [Fact]
        public void AxesInOneColourAreThreeArrowsInIt(){
            Color colour = new Color(10, 1, 1);
            DebugRenderer.AddAxes(Matrix.CreateTranslation(new Vector3(-2, 0, 0)), new Vector3(1, 2, 3), colour);

            // With one colour given, the three arrows are drawn in X, Y, Z order, so their tips
            // are compared by position.
            Vector3[] tips = Drawn(colour).Select(d => d.WorldPositions()[1]).ToArray();
            Assert.Equal(3, tips.Length);
            AssertNear(new Vector3(-1, 0, 0), tips[0]);
            AssertNear(new Vector3(-2, 2, 0), tips[1]);
            AssertNear(new Vector3(-2, 0, 3), tips[2]);
        }
    }

    public class FrustumTests : RendererTest{
        public FrustumTests(RendererFixture fixture) : base(fixture){
        }

        /// <summary>
        /// Near corners at z = -1 and far ones at z = -3, a quarter turn wide: each line must join
        /// two corners that differ in one thing only (left/right, top/bottom or near/far).
        /// </summary>
        [Fact]
        public void FrustumIsTheTwelveEdgesBetweenItsCorners(){
            Color colour = new Color(11, 1, 1);
            // A field of view of π/2 and an aspect of 1 make the half-width at any depth equal to
            // that depth: corners (±1,±1,-1) near and (±3,±3,-3) far.
            DebugRenderer.AddFrustum(Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver2, 1, 1, 3), colour);

            List<RecordedDraw> lines = Drawn(colour);
            Assert.Equal(12, lines.Count);
            HashSet<string> edges = new HashSet<string>();
            foreach (RecordedDraw line in lines){
                int[][] corners = line.WorldPositions().Select(p => {
                    // z -2 lies between the near depth 1 and the far depth 3, so it separates the
                    // two corner sets.
                    float depth = p.Z < -2 ? 3 : 1;
                    AssertNear(new Vector3(Math.Sign(p.X)*depth, Math.Sign(p.Y)*depth, -depth), p);
                    return new[]{Math.Sign(p.X), Math.Sign(p.Y), (int) depth};
                }).ToArray();
                Assert.Equal(1, Enumerable.Range(0, 3).Count(i => corners[0][i] != corners[1][i]));
                // Sorting the two corner keys makes an edge's key independent of its direction, so
                // 12 distinct keys mean that no edge is drawn twice.
                edges.Add(string.Join(",", corners.Select(c => string.Join(" ", c)).OrderBy(c => c)));
            }
            Assert.Equal(12, edges.Count);
        }
    }
}
