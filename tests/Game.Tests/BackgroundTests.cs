/*
 * Starts level 1-1 from the story map in immortal mode, then checks the zone background's layers:
 * how the far and near layers move against the camera, how the wave strip scrolls and wraps within
 * one tile width, and how the two water tiles leapfrog as they flow.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The zone background's own layers in a started level 1-1.</summary>
    public class BackgroundTests : GameTest
    {
        public BackgroundTests() : base(server: false)
        {
            PrefData.ImmortalMode = true;
            game.Start();
            Run("tap Level1-1/mainButton", "tap btnStartBattle", "wait 2");
        }

        private static Transform Layer(string path) => Session.Find(path).transform;

        [Fact]
        public void RunningRightMovesTheFarLayerWithTheCameraAndTheNearOneAgainstIt()
        {
            float camera = Camera.main.transform.position.x;
            float far = Layer("Far").position.x;
            float near = Layer("Near").position.x;

            Run("tap btnRight", "tap btnRight");

            float moved = Camera.main.transform.position.x - camera;
            Assert.True(moved > 1f);
            // The precision 3 counts decimal places. If the camera moved 4, the far layer must sit
            // 2 further right and the near layer 2 further left.
            Assert.Equal(far + moved * 0.5f, Layer("Far").position.x, 3);
            Assert.Equal(near - moved * 0.5f, Layer("Near").position.x, 3);
        }

        [Fact]
        public void WavesTileByTheirWidthAndScrollWithTheFlowWithinIt()
        {
            Transform waves = Layer("River/Waves");
            Assert.Equal(1, waves.childCount);
            Assert.Null(waves.GetChild(0).GetComponent<ScrollBackground>());
            Assert.Equal(1f, waves.GetChild(0).localPosition.x, 3);

            float[] xs = Enumerable.Range(0, 60).Select(_ =>
            {
                Engine.Step(Session.Frame);
                return waves.localPosition.x;
            }).ToArray();
            // Over 60 frames the strip's x stays within [-1, 0], give or take 0.01. At least one
            // frame-to-frame change must be a drop of more than half a unit, which is the wrap
            // back by a tile width rather than an ordinary scroll step.
            Assert.All(xs, x => Assert.InRange(x, -1.01f, 0.01f));
            Assert.Contains(xs.Zip(xs.Skip(1), (a, b) => b - a), step => step < -0.5f);
        }

        [Fact]
        public void WaterTilesFlowLeftAndTheOneOutOfSightJumpsAheadOfItsPartner()
        {
            Transform first = Layer("River/BG1Ren");
            Transform second = Layer("River/BG2Ren");
            // The first tile starts 24 units left of the second. After 13 seconds of flow it must
            // sit 24 ahead of it, while the second is still in view between -24 and 0.
            Assert.Equal(-24f, first.localPosition.x - second.localPosition.x, 2);

            game.Execute("wait 13");

            Assert.Equal(24f, first.localPosition.x - second.localPosition.x, 2);
            Assert.InRange(second.localPosition.x, -24f, 0f);
        }
    }
}
