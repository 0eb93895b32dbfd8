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
            DebugRenderer.AddLine(new Vector3(1, 2, 3), new Vector3(1, 2, 7), colour, 1);

            Vector3[] line = Assert.Single(Drawn(colour)).WorldPositions();
            AssertNear(new Vector3(1, 2, 3), line[0]);
            AssertNear(new Vector3(1, 2, 7), line[1]);
        }

        [Fact]
        public void BoneSingleLineRunsAlongTheBonesForward(){
            Color colour = new Color(2, 1, 2);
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
    }
}
