/*
 * Checks three components by building their objects, running engine time where motion matters, and
 * asserting on the resulting transforms: a finish gate's vertical bob, an image fitted inside a
 * sized parent, and a pet projectile's flight to its target.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TweenJobTests : SceneTest
    {
        [Fact]
        public void FinishGateBobsBetweenItsStartHeightAndOneUnitAbove()
        {
            GameObject gate = new GameObject("gate");
            gate.transform.position = new Vector3(0, 3, 0);
            gate.AddComponent<FinishGateAnimation>();
            float low = 3, high = 3;

            // 120 steps of 1/60 s cover two seconds; low and high both start at 3, so the gate
            // must reach 4 and never drop below its start height.
            for (int i = 0; i < 120; i++)
            {
                Engine.Step(1f / 60f);
                low = Mathf.Min(low, gate.transform.position.y);
                high = Mathf.Max(high, gate.transform.position.y);
            }

            Assert.Equal(3f, low, 2);
            Assert.Equal(4f, high, 2);
        }

        [Fact]
        public void ImageFitsInsideItsParentKeepingItsRatio()
        {
            GameObject parent = new GameObject("frame");
            ((RectTransform)parent.transform).sizeDelta = new Vector2(400, 300);
            GameObject child = new GameObject("icon");
            // The child stays inactive until the sprite and FitSizeTool are in place, because the
            // first assert shows that the fit runs when the child is activated.
            child.SetActive(false);
            child.transform.SetParent(parent.transform);
            child.AddComponent<Image>().sprite = new Sprite { rect = new Rect(0, 0, 200, 100) };
            child.AddComponent<FitSizeTool>();

            child.SetActive(true);
            // 200x100 inside 400x300 is limited by width: a scale of 2 gives 400x200, and 100x200
            // below is limited by height: a scale of 1.5 gives 150x300.
            Assert.Equal(new Vector2(400, 200), ((RectTransform)child.transform).sizeDelta);

            child.GetComponent<Image>().sprite = new Sprite { rect = new Rect(0, 0, 100, 200) };
            child.GetComponent<FitSizeTool>().OnFitSize();
            Assert.Equal(new Vector2(150, 300), ((RectTransform)child.transform).sizeDelta);

            ((RectTransform)parent.transform).sizeDelta = new Vector2(100, 400);
            child.GetComponent<Image>().sprite = new Sprite { rect = new Rect(0, 0, 30, 40) };
            child.GetComponent<FitSizeTool>().OnFitSizeDiagonal();
            // 30x40 scaled by 2 gives 60x80, whose diagonal of 100 equals the parent's width.
            Assert.Equal(new Vector2(60, 80), ((RectTransform)child.transform).sizeDelta);
        }

        [Fact]
        public void PetProjectileReachesItsTargetThenCallsBackAndHides()
        {
            GameObject target = new GameObject("target");
            target.transform.position = new Vector3(5, 2, 0);
            GameObject bullet = new GameObject("bullet");
            Bullet2Pet b = bullet.AddComponent<Bullet2Pet>();
            int hits = 0;

            b.SetupData(target.transform, true, 0.5f, () => hits++);
            // This covers half of the 0.5 s flight, so there is no hit yet.
            Engine.Run(0.25f);
            Assert.Equal(0, hits);
            Assert.InRange(bullet.transform.position.x, 1f, 4f);

            // Running past the end must land exactly on the target, call back once and deactivate
            // the bullet.
            Engine.Run(0.5f);
            Assert.Equal(1, hits);
            Assert.Equal(new Vector3(5, 2, 0), bullet.transform.position);
            Assert.False(bullet.activeSelf);
        }
    }
}
