// The activities: a sticker board, a colouring page to save, an album of pages with bullets and arrows, a closet.
using UnityEngine;

public static partial class Scenes
{
    static void Activities()
    {
        Camera camera = Kit.Camera();
        SceneTransitionManager transition = Kit.TransitionManager("MainMenu");
        Kit.Button("BackButton", null, -470, -340, 60, 60, transition, "showMainMenuScene");

        // Stickers: dropped more than 225 from the folder's origin they go, so the buttons lie outside.
        Transform folder = Kit.Go("StickerFolder", null, -270, 130).transform;
        foreach (string name in new[] { "StickerStar", "StickerHeart" })
        {
            GameObject button = Kit.Button(name, null, name == "StickerStar" ? -420 : -320, -160, 80, 80, null, null);
            button.GetComponent<UISprite>().depth = 1;
            Sticker sticker = Kit.Add<Sticker>(button);
            sticker.enabled = false;
            // The copy inherits both: its press no longer creates (its StickerButton is gone) but picks it up again.
            button.GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(Kit.Add<StickerButton>(button, "stickerFolder", folder), "CreateSticker"));
            button.GetComponent<UIEventTrigger>().onPress.Add(new EventDelegate(sticker, "Drag"));
        }

        // Colouring page, saved from the main camera.
        GameObject page = Kit.Go("ColouringPage", null, 270, 200);
        Kit.Add<Renderer>(page, "size", new Vector3(400, 240, 1));
        ScreenShotController shot = camera.gameObject.AddComponent<ScreenShotController>();
        shot.container = page;
        shot.saveBtn = Kit.Button("SaveButton", null, 440, 50, 120, 40, shot, "TakeScreenshot");

        // Album: pages side by side in a centring panel, one bullet each, arrows either side.
        GameObject album = Kit.Go("Album", null, 270, -130);
        GameObject panel = Kit.Go("AlbumPanel", album);
        panel.AddComponent<UICenterOnChild>();
        InteractiveGridsHUDManager hud = panel.AddComponent<InteractiveGridsHUDManager>();
        hud.grids = new UIGrid[3];
        hud.bullets = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject pageGo = Kit.Go("Page" + (i + 1), panel, 400 * i);
            pageGo.AddComponent<UICenterOnClick>();
            GameObject grid = Kit.Go("Grid" + (i + 1), pageGo);
            hud.grids[i] = grid.AddComponent<UIGrid>();
            grid.AddComponent<UIWidget>().alpha = 0;
            GameObject photo = Kit.Sprite("Page" + (i + 1) + "Photo", grid).gameObject;
            photo.SetActive(false);
            Kit.Add<PanelTransition>(grid, "tweenPositionTab", new TweenPosition[0], "tweenScaleTab", new TweenScale[0],
                "tweenAlphaTab", new[] { Kit.Tween<TweenAlpha>(grid, 0.5f, false, "from", 0f, "to", 1f) }, "activatedGameObjectsTab", new[] { photo });
            GameObject bullet = hud.bullets[i] = Kit.Button("Bullet" + (i + 1), album, 40 * i - 40, -110, 30, 30, hud, "SwapToBullet");
            bullet.GetComponent<UIEventTrigger>().onClick[0].parameter = bullet;
            Kit.Add<UIImageButton>(bullet, "normalSprite", bullet.name, "pressedSprite", bullet.name + "On");
        }
        hud.arrowLeft = Kit.Button("ArrowLeft", album, -200, 0, 40, 60, hud, "SwapPrevCollection").GetComponent<UISprite>();
        hud.arrowRight = Kit.Button("ArrowRight", album, 200, 0, 40, 60, hud, "SwapToNextCollection").GetComponent<UISprite>();

        // Closet: its button opens the door; the A key does too.
        Animator door = Kit.Sprite("ClosetDoor", null, -300, -300).gameObject.AddComponent<Animator>();
        Kit.Button("ClosetButton", null, -150, -300, 100, 60, Kit.Add<ClosetAnim>(Kit.Go("Closet"), "doorAnim", door), "playOpen");
        Kit.Add<TestAnim>(door.gameObject, "anim", door);
    }
}
