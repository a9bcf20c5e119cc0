// The space game: Chloe steered by tilt, stars to light, air bubbles to pop, walls to avoid and an exit.
using UnityEngine;

public static partial class Scenes
{
    static void ChloeSpace()
    {
        Kit.Camera();
        SceneTransitionManager transition = Kit.TransitionManager("MagicMenu");
        Kit.Button("BackButton", null, -470, 340, 60, 60, transition, "showGameMenuScene");
        GameObject chloe = Kit.Sprite("Chloe", null, -400, 0).gameObject;
        chloe.AddComponent<ChloeSpaceManager>();
        SpaceBody(chloe, 80, 80);
        Kit.Add<ControllerAccelerometer>(chloe, "calibrationTime", 0);
        float[] stars = { -100, 150, 200, -100 }, bubbles = { 0, -150, 300, 150 };
        for (int i = 0; i < 2; i++)
        {
            GameObject star = Kit.Sprite("Star" + (i + 1), null, stars[2 * i], stars[2 * i + 1]).gameObject;
            Kit.Add<TriggerStar>(star, "m_starLit", Kit.Sprite("Star" + (i + 1) + "Lit", star).gameObject);
            SpaceBody(star, 50, 50);
            GameObject bubble = Kit.Sprite("Bubble" + (i + 1), null, bubbles[2 * i], bubbles[2 * i + 1]).gameObject;
            bubble.AddComponent<Animator>();
            bubble.AddComponent<TriggerAirBubble>();
            SpaceBody(bubble, 60, 60);
        }
        foreach (int y in new[] { 360, -360 })
            SpaceBody(Kit.Go(y > 0 ? "WallTop" : "WallBottom", null, 0, y), 1024, 20).gameObject.AddComponent<CollisionWall>();
        SpaceBody(Kit.Go("Exit", null, 460, 0), 60, 200).gameObject.AddComponent<TriggerExit>();
    }

    static BoxCollider2D SpaceBody(GameObject go, float width, float height)
    {
        return Kit.Add<BoxCollider2D>(go, "size", new Vector2(width, height));
    }
}
