using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BackgroundTests : SceneTest
    {
        [Fact]
        public void ParallaxLayerMovesAgainstTheCamera()
        {
            GameObject cam = MainCamera();
            GameObject near = new GameObject("near");
            near.transform.position = new Vector3(0, 0, -2);
            GameObject holder = new GameObject("parallax");
            holder.SetActive(false);
            Parallaxing p = holder.AddComponent<Parallaxing>();
            p.backgrounds = new[] { near.transform };
            p.smoothing = 60;
            holder.SetActive(true);
            Engine.Step(1f / 60f);

            cam.transform.position = new Vector3(1, 0, 0);
            Engine.Step(1f / 60f);

            Assert.Equal(-2f, near.transform.position.x, 3);
        }

        [Fact]
        public void ScrollingBackgroundTilesAndWrapsByItsWidth()
        {
            GameObject player = new GameObject("player");
            Rigidbody2D body = player.AddComponent<Rigidbody2D>();
            body.bodyType = RigidbodyType2D.Kinematic;
            body.velocity = new Vector2(10, 0);
            GameObject bg = new GameObject("bg");
            bg.SetActive(false);
            bg.AddComponent<SpriteRenderer>().sprite = new Sprite { rect = new Rect(0, 0, 200, 100) };
            ScrollBackground scroll = bg.AddComponent<ScrollBackground>();
            scroll.target = body;
            scroll.speed = 1;
            bg.SetActive(true);

            Engine.Run(0.05f);
            Assert.Equal(1, bg.transform.childCount);
            Assert.Null(bg.transform.GetChild(0).GetComponent<ScrollBackground>());
            Assert.Equal(2f, bg.transform.GetChild(0).localPosition.x, 3);

            for (int i = 0; i < 60; i++)
            {
                Engine.Step(1f / 60f);
                Assert.InRange(bg.transform.localPosition.x, -2.2f, 0.01f);
            }
        }

        [Fact]
        public void RepeatingGroundJumpsAheadOfItsPartner()
        {
            GameObject ground = new GameObject("ground");
            ground.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
            ground.AddComponent<RepeatingBackground>();
            ground.transform.localPosition = new Vector3(-10.1f, 0, 0);

            Engine.Step();

            Assert.Equal(9.9f, ground.transform.localPosition.x, 3);
        }
    }
}
